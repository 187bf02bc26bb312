// The host's part of a scene: each subclass builds a scene's objects and wires them as the scene
// would, then takes the typed commands. Frames run in real time through EngineLoop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using XInputDotNetPure;

public abstract class Scene
{
    public bool ended;
    Stopwatch clock = Stopwatch.StartNew();
    double lastFrame;
    double padRelease = -1;
    List<string> filesBefore;

    /// <summary>
    /// The object whose public fields the name=value arguments set, or null.
    /// </summary>
    public virtual object settings()
    {
        return null;
    }

    /// <summary>
    /// Builds the scene; the words are the arguments that are not name=value.
    /// </summary>
    public abstract void build(string[] words);

    public abstract void command(string line);

    /// <summary>
    /// Runs after each frame, to print what changed.
    /// </summary>
    public virtual void frame()
    {
    }

    /// <summary>
    /// The scene named by the lower-cased class name less "Scene" (StopTaskScene is "stoptask"),
    /// with its arguments applied, or null.
    /// </summary>
    public static Scene start(string name, params string[] args)
    {
        Scene scene = null;
        foreach (Type t in typeof(Scene).Assembly.GetTypes())
        {
            if (t.IsSubclassOf(typeof(Scene)) && t.Name.ToLower() == name + "scene")
            {
                scene = (Scene)Activator.CreateInstance(t);
            }
        }
        if (scene == null)
        {
            return null;
        }
        Directory.CreateDirectory("data");
        scene.filesBefore = new List<string>(Directory.GetFiles("data"));
        string words = string.Empty;
        foreach (string arg in args)
        {
            int at = arg.IndexOf('=');
            if (at > 0 && scene.settings() != null)
            {
                FieldInfo field = scene.settings().GetType().GetField(arg.Substring(0, at));
                if (field == null)
                {
                    Console.WriteLine("no setting " + arg.Substring(0, at));
                    continue;
                }
                field.SetValue(scene.settings(), Convert.ChangeType(arg.Substring(at + 1), field.FieldType));
            }
            else
            {
                words += arg + " ";
            }
        }
        scene.build(words.Trim().Split(' '));
        return scene;
    }

    public static string names()
    {
        string list = string.Empty;
        foreach (Type t in typeof(Scene).Assembly.GetTypes())
        {
            if (t.IsSubclassOf(typeof(Scene)))
            {
                list += " " + t.Name.Substring(0, t.Name.Length - 5).ToLower();
            }
        }
        return list.Trim();
    }

    /// <summary>
    /// One frame, about a sixtieth of a second after the last, stepped by the real time that passed.
    /// </summary>
    public void step()
    {
        Thread.Sleep(15);
        double now = clock.Elapsed.TotalSeconds;
        if (padRelease >= 0 && now >= padRelease)
        {
            padRelease = -1;
            GamePad.SetState(PlayerIndex.One, new GamePadState(true, ButtonState.Released, ButtonState.Released));
        }
        EngineLoop.Step((float)(now - lastFrame));
        lastFrame = now;
        frame();
    }

    /// <summary>
    /// Frames until done answers true, the scene ends, or this many seconds pass.
    /// </summary>
    public void playUntil(Func<bool> done, double seconds)
    {
        double end = clock.Elapsed.TotalSeconds + seconds;
        while (!ended && !done() && clock.Elapsed.TotalSeconds < end)
        {
            step();
        }
    }

    public void play(double seconds)
    {
        playUntil(delegate() { return false; }, seconds);
    }

    /// <summary>
    /// The file that the scene's task exported to ./data, or null when none was written
    /// (ApplicationModel.exportfile refuses a second one of the same name and minute).
    /// </summary>
    public string newExport()
    {
        foreach (string file in Directory.GetFiles("data"))
        {
            if (!filesBefore.Contains(file))
            {
                return file;
            }
        }
        return null;
    }

    public static bool has(string[] words, string word)
    {
        return Array.IndexOf(words, word) >= 0;
    }

    /// <summary>
    /// Pad One is connected, with nothing pressed.
    /// </summary>
    public static void connectPad()
    {
        GamePad.SetState(PlayerIndex.One, new GamePadState(true, ButtonState.Released, ButtonState.Released));
    }

    /// <summary>
    /// A shoulder of pad One goes down for a tenth of a second.
    /// </summary>
    public void pressShoulder(bool left)
    {
        GamePad.SetState(PlayerIndex.One, new GamePadState(true, left ? ButtonState.Pressed : ButtonState.Released, left ? ButtonState.Released : ButtonState.Pressed));
        padRelease = clock.Elapsed.TotalSeconds + 0.1;
    }

    public static GameObject sprite(string name)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<SpriteRenderer>();
        return g;
    }
}
