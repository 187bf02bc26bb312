// Scene "nback": BasicNBack with its five choice sets, the fixation mark, the correct and wrong
// sounds, and a ScoreFlash drawn on a dfLabel. The run starts at once, as the start button would.
// l, r: a touch on the left (match) or right (no match) half; lb, rb: a shoulder of pad One.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds BasicNBack from code, with each of the five choice sets made of eight named sprites, and
/// starts its test inside build. Two handlers hook the task: ShowSymbol records the name of each
/// visible choice in shown, and DoneTesting looks up the exported file and ends the scene. frame
/// follows the task's results as they grow. It prints each new answer in the shared data log once,
/// the boost count whenever the trial count changes, and the text of the newest score flash.
/// </summary>
public class NBackScene : Scene
{
    public BasicNBack nback;
    public ScoreFlash flash;
    public List<string> shown = new List<string>();
    public string flashText;
    public string exported;
    int answers;
    int trials;
    Transform flashShown;

    static readonly string[][] sets = new string[][]
    {
        new string[] { "red star", "blue heart", "green moon", "yellow sun", "purple fish", "orange tree", "pink bird", "brown house" },
        new string[] { "red", "blue", "green", "yellow", "purple", "orange", "pink", "brown" },
        new string[] { "star", "heart", "moon", "sun", "fish", "tree", "bird", "house" },
        new string[] { "1", "2", "3", "4", "5", "6", "7", "8" },
        new string[] { "top left", "top", "top right", "left", "right", "bottom left", "bottom", "bottom right" }
    };

    public override object settings()
    {
        // name=value arguments set fields of Globals.nbackInjection, for example nBack=3 or
        // numberofTrials=10.
        return Globals.nbackInjection;
    }

    public override void build(string[] words)
    {
        // With the word pad, keyboard testing is turned off and pad One is connected with nothing
        // pressed.
        if (has(words, "pad"))
        {
            Globals.testKeyboard = false;
            connectPad();
        }
        GameObject g = new GameObject("nback");
        g.AddComponent<AudioSource>();
        g.AddComponent<AudioSource>();
        nback = g.AddComponent<BasicNBack>();
        nback.colourIcons = choiceSet("colourIcons", sets[0]);
        nback.colours = choiceSet("colours", sets[1]);
        nback.icons = choiceSet("icons", sets[2]);
        nback.numbers = choiceSet("numbers", sets[3]);
        nback.spacial = choiceSet("spacial", sets[4]);
        nback.fixate = sprite("fixate");

        GameObject label = new GameObject("flash label");
        label.AddComponent<dfLabel>();
        flash = new GameObject("score flash").AddComponent<ScoreFlash>();
        flash.customRenderer = label.AddComponent<ScoreFlashRendererDFGUI>();

        nback.ShowSymbol += delegate()
        {
            // More than one choice can be visible at once, and each visible one is recorded.
            foreach (GameObject c in nback.choices)
            {
                if (c.renderer.enabled)
                {
                    shown.Add(c.name);
                    Console.WriteLine("symbol " + c.name);
                }
            }
        };
        nback.DoneTesting += delegate()
        {
            exported = newExport();
            Console.WriteLine(exported == null ? "export failed, one of that name and minute is there" : "exported " + Path.GetFileName(exported));
            ended = true;
        };
        nback.doTest();
    }

    /// <summary>
    /// Children are parented in array order, so child i of a set is the name at index i of its
    /// array.
    /// </summary>
    static Transform choiceSet(string name, string[] children)
    {
        GameObject set = new GameObject(name);
        set.AddComponent<NbackChoices>();
        foreach (string child in children)
        {
            sprite(child).transform.parent = set.transform;
        }
        return set.transform;
    }

    public override void command(string line)
    {
        if (line == "l" || line == "r")
        {
            // Integer division puts the touch at the centre of a half: on an 800 by 600 screen, l
            // touches (200, 300) and r touches (600, 300).
            Input.Touch(new Vector2(line == "l" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2));
        }
        else if (line == "lb" || line == "rb")
        {
            pressShoulder(line == "lb");
        }
        else
        {
            Console.WriteLine("commands: l, r, lb, rb, quit");
        }
    }

    public override void frame()
    {
        // This is the same lock that the data log takes on itself, since the task's threads add
        // answers while frames run; answers keeps its place, so each answer prints once.
        lock (ApplicationModel.data)
        {
            List<NBackData> data = ApplicationModel.data.nbackData;
            for (; answers < data.Count; answers++)
            {
                Console.WriteLine("answer " + data[answers].num + " " + (data[answers].success ? "right" : "wrong") + " " + (data[answers].repeat ? "match" : "no match") + " " + data[answers].currentTag);
            }
        }
        if (trials != nback.trialsCount)
        {
            trials = nback.trialsCount;
            Console.WriteLine("boosts " + nback.boosts);
        }
        // Only the newest flash child is read, and only when it differs from the one printed last.
        int flashes = flash.transform.childCount;
        if (flashes > 0 && flash.transform.GetChild(flashes - 1) != flashShown)
        {
            flashShown = flash.transform.GetChild(flashes - 1);
            flashText = flashShown.GetComponent<dfLabel>().Text;
            Console.WriteLine("flash " + flashText);
        }
    }
}
