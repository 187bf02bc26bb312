// Scene "stoptask": the stop-signal task as the game plays it, with its help screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public class StopTaskScene : Scene
{
    /// <summary>
    /// The task built by wire. In build, its BlockEnd and GameOver events feed printAnswers,
    /// blockEnds and gameOver.
    /// </summary>
    public StopTaskSimpleGame task;
    public StopTaskHelpScreenHandler helpScreen;
    public GameObject red, blue, focus, stop;
    /// <summary>
    /// The last printed list of visible cubes. It starts empty, and frame never produces an empty
    /// list (at least "nothing"), so the first frame always prints a "sees" line.
    /// </summary>
    public string sees = "";
    public int blockEnds;
    public bool gameOver;
    /// <summary>
    /// The path that newExport returned. Null is reported in the game-over line as a failed export.
    /// </summary>
    public string exported;
    /// <summary>
    /// Index of the next entry in ApplicationModel.data.stopData that has not been printed yet. It
    /// is shared by the BlockEnd handler and frame, so each answer prints exactly once.
    /// </summary>
    int answers;

    public override object settings()
    {
        return Globals.stopInjection;
    }

    public override void build(string[] words)
    {
        Globals.standAlone = has(words, "standalone");
        // The keyboard is used unless the word "pad" is given, in which case a pad is also
        // connected.
        ApplicationModel.testKeyboard = !has(words, "pad");
        if (has(words, "pad"))
        {
            connectPad();
        }
        task = wire<StopTaskSimpleGame>();
        // Pending answers are flushed first, so a block's answers print before its "block end"
        // line.
        task.BlockEnd += delegate()
        {
            printAnswers();
            blockEnds++;
            Console.WriteLine("block end: trials " + task.trials + ", blocks " + task.blocks);
        };
        // This only sets the flag; frame does the export, once.
        task.GameOver += delegate() { gameOver = true; };

        GameObject help = new GameObject("help");
        helpScreen = help.AddComponent<StopTaskHelpScreenHandler>();
        // Both sprites are created so the handler can show either one; the first frame reports
        // which of them is visible.
        helpScreen.help = new GameObject("help sprite").AddComponent<dfSprite>();
        helpScreen.standaloneHelp = new GameObject("standalone help sprite").AddComponent<dfSprite>();
    }

    /// <summary>
    /// The task on its object with the stop sound, and the four cubes it shows.
    /// </summary>
    public T wire<T>() where T : StopTask
    {
        // Each call replaces these four fields, so frame checks the cubes of the most recently
        // wired task.
        red = sprite("red");
        blue = sprite("blue");
        focus = sprite("focus");
        stop = sprite("stop");
        GameObject game = new GameObject(typeof(T).Name);
        // The AudioSource goes on the same object as the task, and the task is added before a
        // frame runs. Its Awake is therefore deferred, so the cube fields set below are in place
        // when it wakes.
        game.AddComponent<AudioSource>();
        T stopTask = game.AddComponent<T>();
        stopTask.redCube = red;
        stopTask.blueCube = blue;
        stopTask.focusCube = focus;
        stopTask.stopCube = stop;
        return stopTask;
    }

    /// <summary>
    /// The stop-signal delay in ms, as the inspector shows it.
    /// </summary>
    public int stopDelay()
    {
        // Reads StopTask's private stopTimeSet on the current task. The cast requires that field
        // to hold an int.
        return (int)typeof(StopTask).GetField("stopTimeSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(task);
    }

    public override void command(string line)
    {
        // "lb" and "rb" press a shoulder, with true for the left one. Any other line is passed to
        // Input.Press as it is.
        if (line == "lb" || line == "rb")
        {
            pressShoulder(line == "lb");
        }
        else
        {
            Input.Press(line);
        }
    }

    public override void frame()
    {
        if (helpScreen != null)
        {
            Console.WriteLine("help shows: " + (helpScreen.help.IsVisible ? "help" : "standalone help"));
            // Setting the handler to null makes the help report run only on the first frame.
            helpScreen = null;
        }
        printAnswers();
        string now = "";
        // The array order fixes the printed order. For example, focus and stop enabled gives
        // "fixation stop".
        GameObject[] cubes = new GameObject[] { focus, blue, red, stop };
        string[] names = new string[] { "fixation", "blue", "red", "stop" };
        for (int i = 0; i < cubes.Length; i++)
        {
            if (cubes[i].renderer.enabled)
            {
                now += names[i] + " ";
            }
        }
        // Trim removes the space after the last name.
        now = now == "" ? "nothing" : now.Trim();
        if (now != sees)
        {
            sees = now;
            Console.WriteLine("sees: " + sees);
        }
        // ended keeps the export to a single run even though gameOver stays true.
        if (gameOver && !ended)
        {
            ended = true;
            exported = newExport();
            Console.WriteLine("game over, " + (exported == null ? "export failed, one of that name and minute is there" : "exported " + Path.GetFileName(exported)));
        }
    }

    public void printAnswers()
    {
        // Reads under a lock on ApplicationModel.data, so it does not interleave with other code
        // that holds the same lock.
        lock (ApplicationModel.data)
        {
            List<StopData> logged = ApplicationModel.data.stopData;
            // Continues from where the last call stopped. For example, answers 3 and Count 5
            // prints entries 3 and 4 and leaves answers at 5.
            for (; answers < logged.Count; answers++)
            {
                StopData d = logged[answers];
                // The delay is read when the line is printed, not when the trial was logged.
                Console.WriteLine("answer: trial " + d.num + ", success " + d.success + ", stop trial " + d.isStop + "; stop delay " + stopDelay());
            }
        }
    }
}
