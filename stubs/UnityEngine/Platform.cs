// Stand-in for the engine's platform services: Debug (log to a text writer), PlayerPrefs (kept in a
// file), Input (set by the start program a frame at a time), Time, Application (an Android build),
// Screen, GUI.Button and WWW (a real HTTP GET, through http_proxy when it is set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Debug
    {
        internal static TextWriter output = Console.Out;

        public static void Log(object message)
        {
            output.WriteLine(message);
        }

        public static void LogError(object message)
        {
            output.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            output.WriteLine(exception);
        }
    }

    public static class PlayerPrefs
    {
        internal static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0],
                            p => p[1] == "i" ? (object)int.Parse(p[2]) : p[2])
                        : new Dictionary<string, object>();
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            // The whole file is rewritten on every set, while Unity keeps changes in memory until
            // Save or quit.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public enum KeyCode
    {
        D,
        S,
        W
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static KeyCode[] keys = new KeyCode[0];
        static Touch[] touches = new Touch[0];

        /// <summary>Keys pressed and touches for the next frame only.</summary>
        internal static void Set(KeyCode[] pressed, Touch[] touching)
        {
            keys = pressed;
            touches = touching;
        }

        internal static void EndFrame()
        {
            Set(new KeyCode[0], new Touch[0]);
            GUI.clicked = null;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// This is the same test as GetKeyDown, so a held key counts only on frames the start
        /// program sets it; Unity's GetKey stays true each frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Time
    {
        internal static double time;

        /// <summary>Scaled: 0 while timeScale is 0.</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }
    }

    /// <summary>
    /// The size is fixed at 720 by 1280 whatever the display.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public static class GUI
    {
        internal static string clicked;

        /// <summary>True on the frame the start program clicks this label.</summary>
        public static bool Button(Rect position, string text)
        {
            return text == clicked;
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>The GET is made at once, so the WWW is done by the next frame.</summary>
        public WWW(string url)
        {
            try
            {
                text = client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; }

        public string text { get; }
    }
}
