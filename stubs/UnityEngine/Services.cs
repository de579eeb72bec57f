// A stand-in for the Unity engine: time, screen, keys, the application and saved settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

    public static class Time {
        /// <summary>Set by the host; the example uses 0.02.</summary>
        public static float deltaTime = 0.02f;
        public static float time => (float) Engine.time;
    }

    public static class Screen {
        /// <summary>Set by the host.</summary>
        public static int width = 1920, height = 1080;
    }

    public enum KeyCode { A, D, Q, R, W, Space, UpArrow, LeftArrow, RightArrow, Keypad0, Keypad3, Keypad8, JoystickButton0, JoystickButton1 }

    public static class Input {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> (), once = new HashSet<KeyCode> ();

        public static bool GetKeyDown (KeyCode key) => down.Contains (key);

        public static float GetAxis (string axisName) {
            if (axisName != "Horizontal") {
                throw new ArgumentException ("Input Axis " + axisName + " is not setup");
            }
            return (held.Contains (KeyCode.D) || held.Contains (KeyCode.RightArrow) ? 1 : 0) - (held.Contains (KeyCode.A) || held.Contains (KeyCode.LeftArrow) ? 1 : 0);
        }

        /// <summary>The host presses a key for this frame only.</summary>
        public static void Press (KeyCode key) {
            Hold (key);
            once.Add (key);
        }

        /// <summary>The host holds a key down from this frame until it is released.</summary>
        public static void Hold (KeyCode key) {
            if (held.Add (key)) {
                down.Add (key);
            }
        }

        public static void Release (KeyCode key) {
            held.Remove (key);
        }

        internal static void EndFrame (bool releaseAll = false) {
            if (releaseAll) {
                held.Clear ();
            }
            held.ExceptWith (once);
            once.Clear ();
            down.Clear ();
        }
    }

    public static class Application {
        /// <summary>For the host: a quit was asked, and the last address opened.</summary>
        public static bool quitRequested;
        public static string openedURL;

        public static void Quit () {
            quitRequested = true;
        }

        public static void OpenURL (string url) {
            openedURL = url;
            Console.WriteLine ("OpenURL: " + url);
        }
    }

    /// <summary>Kept in a small text file of key=value lines, so a choice outlives the run.</summary>
    public static class PlayerPrefs {
        /// <summary>The host can name another file.</summary>
        public static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "playerprefs.txt");

        static Dictionary<string, int> Read () => File.Exists (path)
            ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
            : new Dictionary<string, int> ();

        public static int GetInt (string key) => Read ().TryGetValue (key, out int value) ? value : 0;

        public static void SetInt (string key, int value) {
            Dictionary<string, int> prefs = Read ();
            prefs[key] = value;
            Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (path)));
            File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
        }
    }
}
