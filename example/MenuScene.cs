// Scene "menu": the training menu. Its panel chooses the game (TrainingMenu) and saves the player's
// progress whenever it is shown; the trainer carousel (dfCoverflow) shows the trainer under its
// index by name and powers once unlocked (TrainerNameHandler). The word `standalone` sets
// Globals.standAlone; name, gender (0 boy, 1 girl) and stoptaskplayed set those Globals first.
using UnityEngine;

/// <summary>
/// Builds the menu scene from code: three panels under one PanelHandler with only menu visible, a
/// TrainingMenu on the menu panel that can move to next or to gender, a TrainerHandler holding
/// three trainers and two planets, and a carousel whose index TrainerNameHandler turns into the
/// name and powers labels. Settings values reach Globals in build before any of these objects is
/// made, so the first frame already sees them. Commands act on these objects directly. frame prints
/// each change of panel or label once, by comparing it with the last value it printed.
/// </summary>
public class MenuScene : Scene
{
    public class Settings
    {
        public string name;
        /// <summary>
        /// Here -1, like a null name, means not given, so build keeps the value Globals read from
        /// PlayerPrefs.
        /// </summary>
        public int gender = -1;
        public int stoptaskplayed = -1;
    }

    public Settings values = new Settings();
    public PanelHandler handler;
    public dfPanel menu;
    public dfPanel next;
    public dfPanel gender;
    public TrainingMenu training;
    public TrainerHandler trainers;
    public dfCoverflow flow;
    public TrainerSelectItemHandler selectItem;
    public dfLabel nameLabel;
    public dfLabel powersLabel;
    /// <summary>
    /// begun makes frame print its summary only on the first frame; the three shown fields hold the
    /// values frame last printed.
    /// </summary>
    bool begun;
    dfPanel shownPanel;
    string shownName;
    string shownPowers;

    public override object settings()
    {
        return values;
    }

    public override void build(string[] words)
    {
        Globals.standAlone = has(words, "standalone");
        if (values.name != null)
        {
            Globals.name = values.name;
        }
        if (values.gender >= 0)
        {
            // gender=1 gives girl (true), 0 gives boy, and -1 leaves Globals alone.
            Globals.gender = values.gender == 1;
        }
        if (values.stoptaskplayed >= 0)
        {
            Globals.stoptaskplayed = values.stoptaskplayed;
        }

        handler = new GameObject("panels").AddComponent<PanelHandler>();
        menu = new GameObject("menu").AddComponent<dfPanel>();
        next = new GameObject("next").AddComponent<dfPanel>();
        gender = new GameObject("gender").AddComponent<dfPanel>();
        // Only menu stays visible and the handler starts with it as current, so the first
        // loadPanel hides menu before it shows the new panel.
        next.IsVisible = false;
        gender.IsVisible = false;
        handler.currentPanel = menu;
        training = menu.gameObject.AddComponent<TrainingMenu>();
        training.handler = handler;
        training.panelToLoad = next;
        training.genderPanel = gender;

        trainers = new GameObject("trainers").AddComponent<TrainerHandler>();
        trainers.trainers = new TrainerData[]
        {
            trainer(1, "Zap", "Vega", false, new string[] { "Shield when hurt" }, "Slower stars"),
            trainer(2, "Bolt", "Orion", false, new string[] { "Extra points", "Magnet on gems" }, "More time"),
            trainer(3, "Nova", "Lyra", true, new string[] { "Boost at start" }, "Second chance")
        };
        trainers.planets = new TrainerData[] { planet("Mars", 7), planet("Venus", 3) };

        flow = new GameObject("carousel").AddComponent<dfCoverflow>();
        selectItem = flow.gameObject.AddComponent<TrainerSelectItemHandler>();
        nameLabel = new GameObject("trainer name").AddComponent<dfLabel>();
        powersLabel = new GameObject("trainer powers").AddComponent<dfLabel>();
        TrainerNameHandler names = nameLabel.gameObject.AddComponent<TrainerNameHandler>();
        names.scroller = flow;
        names.handler = trainers;
        names.powerDescriptionLabel = powersLabel;
    }

    /// <summary>
    /// Every power of a trainer, and its single n-back power, is a component on the trainer's own
    /// GameObject, which is named after the hero. With powers { "Extra points", "Magnet on gems" },
    /// index 0 gets the shield effect and index 1 the points effect, and each takes its string as
    /// description.
    /// </summary>
    static TrainerData trainer(int id, string hero, string planet, bool unlocked, string[] powers, string nbackPower)
    {
        GameObject g = new GameObject(hero);
        TrainerData t = g.AddComponent<TrainerData>();
        t.id = id;
        t.planetName = planet;
        t.heroName = hero;
        t.unlockOverride = unlocked;
        t.powers = new TrainerBasic[powers.Length];
        for (int i = 0; i < powers.Length; i++)
        {
            // The first power is the plain one with an engine effect; the others add points.
            if (i == 0)
            {
                t.powers[i] = g.AddComponent<DoNothing>();
                t.powers[i].effect = TrainerBasic.Effect.shield;
            }
            else
            {
                t.powers[i] = g.AddComponent<PointsIncrease>();
                t.powers[i].effect = TrainerBasic.Effect.points;
            }
            t.powers[i].description = powers[i];
        }
        t.nbackPowers = new nBackEffect[] { g.AddComponent<nBackEffect>() };
        t.nbackPowers[0].description = nbackPower;
        return t;
    }

    /// <summary>
    /// A planet is a bare TrainerData with only planetName and missionID set; it has no hero and no
    /// powers.
    /// </summary>
    static TrainerData planet(string name, int missionID)
    {
        TrainerData p = new GameObject(name).AddComponent<TrainerData>();
        p.planetName = name;
        p.missionID = missionID;
        return p;
    }

    /// <summary>
    /// selectedIndex is clamped into the trainer array because next and prev move it without
    /// bounds: with three trainers, index 4 gives the trainer at 2 and -1 gives the one at 0.
    /// </summary>
    public TrainerData shown()
    {
        return trainers.trainers[Mathf.Max(0, Mathf.Min(trainers.trainers.Length - 1, flow.selectedIndex))];
    }

    public override void command(string line)
    {
        if (line == "dash")
        {
            training.selectDash();
        }
        else if (line == "jump")
        {
            training.selectJump();
        }
        else if (line == "back")
        {
            handler.loadPanel(menu);
        }
        else if (line == "next" || line == "prev")
        {
            // The index is moved directly, and OnSelectedIndexChanged is then called by hand to
            // pass the change on; the index may go past either end, which shown clamps.
            flow.selectedIndex += line == "next" ? 1 : -1;
            Debug.Log("index " + flow.selectedIndex);
            selectItem.OnSelectedIndexChanged(flow, flow.selectedIndex);
        }
        else if (line == "unlock")
        {
            // unlock acts on the trainer that shown returns for the clamped index.
            shown().unlock();
        }
        else if (line == "row")
        {
            // The row's trailing newline is trimmed so that it fits on one log line.
            Debug.Log("row: " + shown().getString().TrimEnd('\n'));
        }
        else if (line == "leaderboard")
        {
            training.openGameCenter();
        }
        else
        {
            Debug.Log("commands: dash, jump, back, next, prev, unlock, row, leaderboard, quit");
        }
    }

    public override void frame()
    {
        if (!begun)
        {
            begun = true;
            string missions = "missions:";
            foreach (TrainerData p in trainers.planets)
            {
                missions += " " + p.planetName + " " + p.missionID;
            }
            Debug.Log(missions);
            Debug.Log("player: " + (training.IsGirl ? "girl" : "boy") + ", name " + training.playerNsame + ", stop task played " + Globals.stoptaskplayed + ", n-back played " + Globals.nbackplayed);
        }
        // Each check compares with the value printed last, so a panel or label is logged once per
        // change and not on every frame.
        if (handler.currentPanel != shownPanel)
        {
            shownPanel = handler.currentPanel;
            Debug.Log("panel: " + shownPanel.gameObject.name);
        }
        if (nameLabel.Text != shownName)
        {
            shownName = nameLabel.Text;
            Debug.Log("name: " + shownName);
        }
        if (powersLabel.Text != shownPowers)
        {
            shownPowers = powersLabel.Text;
            // The lines of the powers text are joined with "; ", so "A\nB\n" prints as "A; B".
            Debug.Log("powers: " + shownPowers.TrimEnd('\n').Replace("\n", "; "));
        }
    }
}
