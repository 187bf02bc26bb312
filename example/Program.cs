// Starts one of the game's scenes and runs it in real time, about 60 frames a second, with one
// command a line typed on standard input; `quit` ends the run, and so does the scene's own end.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scene scene = null;
        if (args.Length > 0)
        {
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            scene = Scene.start(args[0], rest);
        }
        if (scene == null)
        {
            Console.WriteLine("usage: SCENE [name=value ...], where SCENE is one of: " + Scene.names());
            return 1;
        }
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(delegate()
        {
            StreamReader input = new StreamReader(Console.OpenStandardInput());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                lines.Enqueue(line.Trim());
            }
        });
        reader.IsBackground = true;
        reader.Start();
        while (!scene.ended)
        {
            string line;
            while (lines.TryDequeue(out line))
            {
                if (line == "quit")
                {
                    scene.ended = true;
                }
                else if (line != "")
                {
                    scene.command(line);
                }
            }
            if (!scene.ended)
            {
                scene.step();
            }
        }
        EngineLoop.Quit();
        return 0;
    }
}
