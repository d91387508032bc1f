// The start: does the host's part of a Unity game. It registers the scenes (built in code in
// GameScene.cs and Level2Scene.cs), boots scene 0, turns typed commands into engine input and
// frames, and prints what the screen would show after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var runner = new Runner();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) runner.Run(line);
        }
    }

    /// <summary>Runs commands against the scenes; the tests drive the game through it too.</summary>
    public class Runner
    {
        /// <summary>NGUI's buttons of the scene being shown: the object and the method a click calls.</summary>
        internal static readonly List<(GameObject button, Action click)> buttons = new List<(GameObject, Action)>();
        /// <summary>The NGUI root; its children are placed in pixels from the screen's centre.</summary>
        internal static GameObject uiRoot;
        readonly Action<string> print;

        public Runner(Action<string> print = null)
        {
            this.print = print ?? Console.WriteLine;
            Engine.Output = this.print;
            Engine.AddScene("Game", GameScene.Build);
            Engine.AddScene("Level2", Level2Scene.Build);
            Engine.Boot();
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public void Run(string line)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) return;
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (w[0])
                {
                    case "tap": Tap(w[1]); break;
                    case "key": Key(Enum.Parse<KeyCode>(w[1], true), Engine.Step); break;
                    case "hold": Key(Enum.Parse<KeyCode>(w[1], true), Number(w[2])); break;
                    case "swipe": Swipe(w[1]); break;
                    case "click": Press(new Vector3(Number(w[1]), Number(w[2]), 0), new Vector3(Number(w[1]), Number(w[2]), 0), null); break;
                    case "wait": Wait(Number(w[1])); break;
                    default: print("unknown command: " + line); return;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                print("bad command: " + line);
                return;
            }
            print("screen: " + Screen());
        }

        public void Wait(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Engine.Step)) && !Engine.QuitRequested; i++) Engine.Frame();
        }

        void Key(KeyCode key, float seconds)
        {
            UnityEngine.Input.SetKey(key, true);
            Wait(seconds);
            UnityEngine.Input.SetKey(key, false);
            Engine.Frame();
        }

        void Swipe(string way)
        {
            var from = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
            var by = way == "left" ? Vector3.left : way == "right" ? Vector3.right : way == "up" ? Vector3.up :
                way == "down" ? Vector3.down : throw new ArgumentException(way);
            Press(from, from + by * 100, null);
        }

        /// <summary>Mouse down on one frame, up on the next; a click runs before that frame's Update, as NGUI's does.</summary>
        static void Press(Vector3 down, Vector3 up, Action click)
        {
            UnityEngine.Input.SetMouse(true, down);
            Engine.Frame();
            UnityEngine.Input.SetMouse(false, up);
            Engine.Frame(click);
        }

        void Tap(string name)
        {
            var b = buttons.FirstOrDefault(x => x.button.name == name && Shown(x.button));
            if (b.button == null) { print(name + " is not on screen"); return; }
            Press(Pixel(b.button), Pixel(b.button), b.click);
        }

        static Vector3 Pixel(GameObject g) =>
            g.transform.position - uiRoot.transform.position + new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);

        /// <summary>Active, inside the screen's rectangle, and its collider enabled where it has one.</summary>
        static bool Shown(GameObject g)
        {
            if (uiRoot == null || !g.activeInHierarchy || g.GetComponent<Collider>() is Collider c && !c.enabled) return false;
            var p = Pixel(g);
            return p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
        }

        /// <summary>The shown labels' texts, the shown buttons and the enabled cameras.</summary>
        public static string Screen()
        {
            var labels = Engine.All.Select(g => g.GetComponent<UILabel>())
                .Where(l => l != null && l.enabled && Shown(l.gameObject)).Select(l => l.text.Replace("\n", " ").Trim());
            var shown = buttons.Where(b => Shown(b.button)).Select(b => b.button.name);
            var cameras = Engine.All.Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy)
                .Select(c => c.name + " " + c.transform.position + (c.rect != new Rect(0, 0, 1, 1) ? " rect " + c.rect : ""));
            return "labels: " + string.Join("; ", labels) + " | buttons: " + string.Join(", ", shown) + " | cameras: " + string.Join("; ", cameras);
        }
    }
}
