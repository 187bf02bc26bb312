/*
 * Drives the menu scene through Scene.start and text commands, then checks which panel is current
 * and visible, when PlayerPrefs.txt gets written, and which trainer names and powers the labels
 * show. TrainerData is also tested directly for its power strings and unlock rules. Every test
 * starts and ends with clean. Dispose also puts back each Globals field the tests change, since
 * that state is static and outlives a test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : IDisposable
{
    /// <summary>
    /// Exposes nBackEffect's player field so a test can see whether initPowers handed the effect a
    /// launcher.
    /// </summary>
    class SeenEffect : nBackEffect
    {
        public PlayerLauncher launcher()
        {
            return player;
        }
    }

    public MenuTests()
    {
        clean();
    }

    public void Dispose()
    {
        clean();
        Globals.standAlone = false;
        Globals.unlockAll = false;
        Globals.trainer = null;
        Globals.gameSelect = Globals.GAMETYPE.DASH;
        Globals.stoptaskplayed = 0;
        Globals.nbackplayed = 0;
    }

    static void clean()
    {
        EngineLoop.Quit();
        File.Delete("PlayerPrefs.txt");
    }

    /// <summary>
    /// One step after start runs the scene's first frame, so its panels are set up before the test
    /// reads them.
    /// </summary>
    static MenuScene open(params string[] args)
    {
        MenuScene scene = (MenuScene)Scene.start("menu", args);
        scene.step();
        return scene;
    }

    [Fact]
    public void dashLoadsTheNextPanelAndShowingTheMenuSavesAndAnUnlockedTrainerShowsItsPowers()
    {
        Globals.gameSelect = Globals.GAMETYPE.JUMP;
        MenuScene scene = open();
        // Showing the menu on opening writes the saved values to disk.
        Assert.True(File.Exists("PlayerPrefs.txt"));

        scene.command("dash");
        scene.step();
        Assert.Same(scene.next, scene.handler.currentPanel);
        Assert.True(scene.next.IsVisible);
        Assert.False(scene.menu.IsVisible);
        // The file is removed here, so its reappearance shows that back saves at once, before any
        // step.
        File.Delete("PlayerPrefs.txt");
        scene.command("back");
        Assert.True(File.Exists("PlayerPrefs.txt"));

        scene.command("next");
        scene.step();
        // A locked trainer shows "?" and a hint about where to rescue it. After unlock, the labels
        // show its name and its powers, one per line.
        Assert.Equal("?", scene.nameLabel.Text);
        Assert.Equal("Rescue this hero from planet Orion in Mission Control.", scene.powersLabel.Text);
        scene.command("unlock");
        scene.step();
        Assert.Equal("Bolt", scene.nameLabel.Text);
        Assert.Equal("Extra points\nMagnet on gems\n", scene.powersLabel.Text);
    }

    /// <summary>
    /// Returns whether opening with this argument went to the gender panel. It checks that the menu
    /// shows, and the file is saved, exactly when it did not. It cleans up after itself, so one
    /// test can call it several times.
    /// </summary>
    static bool opensGenderPanel(string word, Globals.GAMETYPE game, int stoptaskplayed, int nbackplayed)
    {
        Globals.gameSelect = game;
        Globals.stoptaskplayed = stoptaskplayed;
        Globals.nbackplayed = nbackplayed;
        MenuScene scene = open(word);
        bool opened = scene.handler.currentPanel == scene.gender;
        Assert.Equal(opened, scene.gender.IsVisible);
        Assert.Equal(!opened, scene.menu.IsVisible);
        Assert.Equal(!opened, File.Exists("PlayerPrefs.txt"));
        clean();
        return opened;
    }

    [Fact]
    public void standaloneFirstPlayOfTheChosenGameOpensTheGenderPanelInsteadOfSaving()
    {
        // DASH opens the gender panel only while stoptaskplayed is 0, and JUMP only while
        // nbackplayed is 0. Without the standalone argument, even two zero counts leave the menu
        // showing.
        Assert.True(opensGenderPanel("standalone", Globals.GAMETYPE.DASH, 0, 1));
        Assert.False(opensGenderPanel("standalone", Globals.GAMETYPE.DASH, 1, 0));
        Assert.True(opensGenderPanel("standalone", Globals.GAMETYPE.JUMP, 1, 0));
        Assert.False(opensGenderPanel("standalone", Globals.GAMETYPE.JUMP, 0, 1));
        Assert.False(opensGenderPanel("", Globals.GAMETYPE.DASH, 0, 0));
    }

    [Fact]
    public void jumpListsNbackPowersWhereDashListsPowersAndEmptyListsGiveASpaceOrNothing()
    {
        GameObject g = new GameObject("trainer");
        TrainerData t = g.AddComponent<TrainerData>();
        t.id = 2;
        t.planetName = "Bolt";
        t.heroName = "Orion";
        t.powers = new TrainerBasic[] { g.AddComponent<DoNothing>(), g.AddComponent<PointsIncrease>() };
        t.powers[0].description = "A";
        t.powers[1].description = "B";
        SeenEffect effect = g.AddComponent<SeenEffect>();
        effect.description = "N";
        t.nbackPowers = new nBackEffect[] { effect };
        TrainerData none = g.AddComponent<TrainerData>();
        none.nbackPowers = t.nbackPowers;
        PlayerLauncher launcher = g.AddComponent<PlayerLauncher>();

        // gameSelect is DASH here, as Dispose leaves it, so initPowers gives the launcher to no
        // nBack effect and the strings list powers.
        t.initPowers(launcher);
        Assert.Null(effect.launcher());
        Assert.Equal("A\nB\n", t.powersString);
        Assert.Equal("A,B,", t.powersStringComma);
        Assert.Equal("\"2\",\"Bolt\",\"Orion\",\"10\",\"A~B~\";\n", t.getString());
        // A trainer whose powers are unset gives a single space for the line list and empty text
        // for the other two. Its nbackPowers are not read under DASH.
        Assert.Equal(" ", none.powersString);
        Assert.Equal("", none.powersStringComma);
        Assert.Equal("", none.powersStringTilda);

        Globals.gameSelect = Globals.GAMETYPE.JUMP;
        t.initPowers(launcher);
        // Under JUMP, the effect receives the launcher and the strings list nbackPowers instead.
        Assert.Same(launcher, effect.launcher());
        Assert.Equal("N,", t.powersStringComma);
        Assert.Equal("N~", t.powersStringTilda);
        // The strings follow the array as it is now, without a new initPowers call, and a null
        // entry is skipped.
        t.nbackPowers = new nBackEffect[] { effect, null };
        Assert.Equal("N\n", t.powersString);
        t.nbackPowers = new nBackEffect[0];
        Assert.Equal(" ", t.powersString);
        Assert.Equal("", t.powersStringComma);
        Assert.Equal("", t.powersStringTilda);
    }

    [Fact]
    public void unlockAllAndUnlockOverrideCountAsUnlockedAndRecordNothing()
    {
        TrainerData t = new GameObject("trainer").AddComponent<TrainerData>();
        t.id = 4;
        // An id that was never unlocked reads as locked until unlockOverride or unlockAll is set.
        // In both cases unlock() then records nothing, so isTrainerUnlocked stays false.
        Assert.False(t.isUnlocked);
        t.unlockOverride = true;
        Assert.True(t.isUnlocked);
        t.unlock();
        Assert.False(Globals.isTrainerUnlocked("4"));

        t.unlockOverride = false;
        Globals.unlockAll = true;
        Assert.True(t.isUnlocked);
        t.unlock();
        Assert.False(Globals.isTrainerUnlocked("4"));
    }

    [Fact]
    public void anUnlockIsThereAgainWhenTheSavedValuesAreReadAnew()
    {
        MenuScene scene = open();
        scene.command("unlock");
        // After quitting, opening again shows the first trainer, Zap, as unlocked, from what the
        // earlier unlock stored.
        EngineLoop.Quit();

        scene = open();
        Assert.Equal("Zap", scene.nameLabel.Text);
        Assert.Equal("Shield when hurt\n", scene.powersLabel.Text);
    }

    [Fact]
    public void aTrainerLeftFromAnEarlierRunIsDestroyed()
    {
        TrainerData old = new GameObject("old trainer").AddComponent<TrainerData>();
        Globals.trainer = old;
        open();
        // Opening the menu destroys the leftover trainer's game object, and a destroyed object
        // converts to false.
        Assert.False((bool)old.gameObject);
    }
}
