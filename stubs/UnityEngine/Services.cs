// Stand-in for the Unity engine's services that the game's scripts call: Input, Screen, Debug,
// Application, PlayerPrefs and Social. Input comes from the host through Input.Press and
// Input.Touch; the leaderboard and sign-in service is not here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        LeftArrow,
        RightArrow
    }

    public enum TouchPhase
    {
        Began
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static List<string> pressed = new List<string>();
        static List<string> down = new List<string>();
        static List<Touch> touched = new List<Touch>();
        static List<Touch> touches = new List<Touch>();

        /// <summary>
        /// Host side: a key or virtual button ("z", "left", "Fire1", "Jump", ...) goes down in the
        /// next frame.
        /// </summary>
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        /// <summary>
        /// Host side: a touch begins at this screen position in the next frame.
        /// </summary>
        public static void Touch(Vector2 position)
        {
            Touch t = new Touch();
            t.position = position;
            t.phase = TouchPhase.Began;
            touched.Add(t);
        }

        internal static void beginFrame()
        {
            down.AddRange(pressed);
            pressed.Clear();
            touches.AddRange(touched);
            touched.Clear();
        }

        internal static void endFrame()
        {
            down.Clear();
            touches.Clear();
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            if (key == KeyCode.LeftArrow)
            {
                return down.Contains("left");
            }
            if (key == KeyCode.RightArrow)
            {
                return down.Contains("right");
            }
            return false;
        }

        public static bool GetButtonDown(string name)
        {
            return down.Contains(name);
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        static string last;

        /// <summary>
        /// Writes to standard output; a line equal to the one just before is not written again, as
        /// the console collapses it.
        /// </summary>
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            lock (typeof(Debug))
            {
                if (line != last)
                {
                    Console.WriteLine(line);
                }
                last = line;
            }
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("level loaded: " + name);
        }
    }

    /// <summary>
    /// Kept in a key=value file in the working directory, read on first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> load()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int at = line.IndexOf('=');
                        if (at > 0)
                        {
                            values[line.Substring(0, at)] = line.Substring(at + 1);
                        }
                    }
                }
            }
            return values;
        }

        internal static void unload()
        {
            values = null;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            string text;
            if (load().TryGetValue(key, out text) && int.TryParse(text, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            load()[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue)
        {
            string text;
            if (load().TryGetValue(key, out text))
            {
                return text;
            }
            return defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            load()[key] = value;
        }

        public static void Save()
        {
            if (values == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }
    }

    public static class Social
    {
        /// <summary>
        /// The leaderboard and sign-in service is not here: this only says so.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log("leaderboard: the leaderboard service is not available here");
        }
    }
}
