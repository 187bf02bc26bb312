/*
 * Steps through the stop-task tutorial from the first jump to the menu and checks that a wrong
 * answer repeats its step. The helpers advance by waiting for a tutorialStep value or for a
 * dfPanel to become visible. They send next to leave each panel and a key to answer each symbol.
 */
using System;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
    /// <summary>
    /// Xunit creates a new instance for each test, so each test gets its own freshly started
    /// tutorial scene.
    /// </summary>
    TutorialScene scene = (TutorialScene)Scene.start("tutorial");

    /// <summary>
    /// The full walk-through sets Globals.pause and Globals.loadMenu, so both are cleared here.
    /// </summary>
    public void Dispose()
    {
        EngineLoop.Quit();
        Globals.pause = false;
        Globals.loadMenu = false;
    }

    void playUntil(Func<bool> done)
    {
        // Fails the test when the condition still does not hold after scene.playUntil gives up,
        // instead of going on from the wrong step.
        scene.playUntil(done, 10);
        Assert.True(done());
    }

    bool symbolShown()
    {
        return scene.sees.StartsWith("blue") || scene.sees.StartsWith("red");
    }

    string wanted()
    {
        return scene.sees.StartsWith("blue") ? "z" : "x";
    }

    /// <summary>
    /// Jumps, then goes past the fixation panel to the first symbol's panel.
    /// </summary>
    void toFirstSymbol()
    {
        scene.play(0.1);
        scene.command("jump");
        playUntil(delegate() { return scene.tutorialStep == StopTaskTutorial.TutorialState.ToFixate; });
        scene.command("next");
        playUntil(delegate() { return scene.tutorial.left.IsVisible; });
    }

    /// <summary>
    /// Answers each symbol as it asks, withholding after a stop signal, until the panel shows.
    /// </summary>
    void practiceUntil(dfPanel panel)
    {
        while (!panel.IsVisible)
        {
            // Each wait also stops when the panel shows, because the panel can appear at the end
            // of a trial and no further symbol would come.
            playUntil(delegate() { return symbolShown() || panel.IsVisible; });
            scene.play(0.4);
            if (symbolShown() && !scene.sees.Contains("stop"))
            {
                scene.command(wanted());
            }
            playUntil(delegate() { return !symbolShown() || panel.IsVisible; });
        }
    }

    [Fact]
    public void tutorialWalksFromTheFirstJumpToTheMenu()
    {
        toFirstSymbol();
        scene.command("next");
        scene.command("z");
        playUntil(delegate() { return scene.tutorial.right.IsVisible; });
        scene.command("next");
        scene.command("x");
        playUntil(delegate() { return scene.tutorialStep == StopTaskTutorial.TutorialState.PracticeSymbols; });

        practiceUntil(scene.tutorial.stop);
        Assert.Equal(StopTaskTutorial.TutorialState.ToStop, scene.tutorialStep);
        // The stop panel is shown with the game paused. The final next must clear Globals.pause
        // and set Globals.loadMenu.
        Assert.True(Globals.pause);

        scene.command("next");
        practiceUntil(scene.tutorial.all);
        Assert.Equal(StopTaskTutorial.TutorialState.PracticeAll, scene.tutorialStep);

        scene.command("next");
        Assert.True(scene.ended);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.False(Globals.pause);
        Assert.True(Globals.loadMenu);
    }

    [Fact]
    public void aWrongAnswerRepeatsTheLeftAndTheRightStep()
    {
        toFirstSymbol();
        scene.command("next");
        // The left step wants z, as the walk-through shows, so x is wrong and the tutorial returns
        // to ToLeft once the record is stored.
        scene.command("x");
        playUntil(delegate() { return ApplicationModel.data.stopData.Count == 1; });
        scene.play(0.1);
        Assert.Equal(StopTaskTutorial.TutorialState.ToLeft, scene.tutorialStep);

        playUntil(delegate() { return scene.tutorial.left.IsVisible; });
        scene.command("next");
        scene.command("z");
        playUntil(delegate() { return scene.tutorial.right.IsVisible; });
        scene.command("next");
        scene.command("z");
        // After a correct left answer, z on the right step is wrong, making three records and
        // returning to ToRight.
        playUntil(delegate() { return ApplicationModel.data.stopData.Count == 3; });
        scene.play(0.1);
        Assert.Equal(StopTaskTutorial.TutorialState.ToRight, scene.tutorialStep);
    }
}
