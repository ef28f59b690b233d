/*
 * Runs the game's scenes from typed lines. Main picks a data folder, resets the Engine with it,
 * registers a loader for every IHostScene that reflection finds, and loads the scene named on the
 * command line (Logo if none). It then reads standard input line by line. Do handles each line: it
 * either drives Input and steps the engine, or passes the line to the scene in `current`. After a
 * known line, LineTime of game time runs and Show prints the screen. The loop ends at end of
 * input, on "quit", or when the engine reports a quit request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TalroDor.Host
{
    /// <summary>
    /// The start: does Unity's part for the game's scenes. Loads the scene named on the command line,
    /// turns typed lines into keys, touches, drags and presses, runs frames and prints what the
    /// screen shows (active UI Texts and the last OnGUI labels).
    /// </summary>
    public static class Program
    {
        /// <summary>Game time run after each typed line.</summary>
        const float LineTime = 0.3f;

        /// <summary>
        /// Keyed by Name and used only to check the command-line name; the engine keeps its own
        /// loaders.
        /// </summary>
        static readonly Dictionary<string, IHostScene> Scenes = new Dictionary<string, IHostScene>();
        /// <summary>
        /// Set inside each registered loader, so it follows every load, including reloads the game
        /// asks for; while it is null, Do answers false to any scene command.
        /// </summary>
        static IHostScene current;

        public static int Main(string[] args)
        {
            // TALRODOR_DATA overrides the data folder; when it is unset or empty, the folder is
            // .talrodor under the user profile, created if absent.
            string data = Environment.GetEnvironmentVariable("TALRODOR_DATA");
            if (string.IsNullOrEmpty(data))
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".talrodor");
            Directory.CreateDirectory(data);
            Engine.Reset(data);

            foreach (IHostScene scene in FindScenes())
            {
                Scenes[scene.Name] = scene;
                // The foreach variable is fresh in each pass, so each loader builds its own scene
                // and makes that scene current.
                Engine.RegisterScene(scene.Name, () => { current = scene; scene.Build(); });
            }

            // With no argument, the Logo scene starts.
            string name = args.Length > 0 ? args[0] : "Logo";
            if (!Scenes.ContainsKey(name))
            {
                Console.WriteLine("unknown scene: " + name + " (scenes: " + string.Join(", ", Scenes.Keys.OrderBy(k => k)) + ")");
                return 1;
            }
            // The first LineTime of frames runs before anything is printed, so the first Show sees
            // the scene after it has started.
            SceneManager.LoadScene(name);
            Engine.Run(LineTime);
            Show();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines run no time and print nothing; "quit" leaves with exit code 0.
                if (line.Length == 0) continue;
                if (line == "quit") break;
                Console.WriteLine("> " + line);
                // An unknown line runs no frames and prints no screen.
                if (!Do(line))
                {
                    Console.WriteLine("unknown: " + line);
                    continue;
                }
                Engine.Run(LineTime);
                Show();
                if (Engine.QuitRequested) break;
            }
            return 0;
        }

        /// <summary>One instance of every IHostScene class in the host.</summary>
        public static IEnumerable<IHostScene> FindScenes()
        {
            // Builds one instance of each concrete class that implements IHostScene, through its
            // parameterless constructor; interfaces are abstract and so are left out.
            return typeof(Program).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(IHostScene).IsAssignableFrom(t))
                .Select(t => (IHostScene)Activator.CreateInstance(t));
        }

        /// <summary>Carries out one typed line; false when neither the host nor the scene knows it.</summary>
        static bool Do(string line)
        {
            // The line is trimmed and not empty, so w[0], the verb, always exists. `rest` keeps
            // inner spaces, so press and click can name objects with spaces.
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(w[0].Length).Trim();
            // Each word after the verb becomes a float, or NaN if it doesn't parse. `numbers` is
            // true only when there is at least one such word and all of them parse; "touch 100 200
            // 1.5" gives [100, 200, 1.5].
            float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
            bool numbers = n.Length > 0 && !n.Any(float.IsNaN);
            KeyCode key;
            switch (w[0])
            {
                // When a case's guard fails, for example "wait x", the switch ends and the line
                // goes to the current scene's Command.
                case "wait" when n.Length == 1 && numbers:
                    Engine.Run(n[0]);
                    return true;
                case "show":
                    return true;
                // Key names ignore case, so "key space" works. The key is down for exactly one
                // Step.
                case "key" when w.Length == 2 && Enum.TryParse(w[1], true, out key):
                    Input.SetKey(key, true);
                    Engine.Step();
                    Input.SetKey(key, false);
                    return true;
                case "hold" when w.Length == 2 && Enum.TryParse(w[1], true, out key):
                    Input.SetKey(key, true);
                    return true;
                case "release" when w.Length == 2 && Enum.TryParse(w[1], true, out key):
                    Input.SetKey(key, false);
                    return true;
                // Began for one step, then Stationary for n[2] seconds if a third number is given,
                // then Ended for one step, then no touches.
                case "touch" when (n.Length == 2 || n.Length == 3) && numbers:
                    Touch t = new Touch { fingerId = 0, position = new Vector2(n[0], n[1]), phase = TouchPhase.Began, pressure = 1f, maximumPossiblePressure = 1f };
                    Input.SetTouches(t);
                    Engine.Step();
                    if (n.Length == 3)
                    {
                        t.phase = TouchPhase.Stationary;
                        Input.SetTouches(t);
                        Engine.Run(n[2]);
                    }
                    t.phase = TouchPhase.Ended;
                    Input.SetTouches(t);
                    Engine.Step();
                    Input.SetTouches();
                    return true;
                // Needs at least two x,y pairs. The mouse is held down at each point for one step;
                // the release at the last point gets its frames in the LineTime that Main runs
                // after the line.
                case "drag" when n.Length >= 4 && n.Length % 2 == 0 && numbers:
                    for (int i = 0; i < n.Length; i += 2)
                    {
                        Input.SetMouse(new Vector3(n[i], n[i + 1], 0f), true);
                        Engine.Step();
                    }
                    Input.SetMouse(new Vector3(n[n.Length - 2], n[n.Length - 1], 0f), false);
                    return true;
                case "shake":
                    // Adds 2 to x acceleration for one step, then restores the value read before.
                    Vector3 still = Input.acceleration;
                    Input.SetAcceleration(still + new Vector3(2f, 0f, 0f));
                    Engine.Step();
                    Input.SetAcceleration(still);
                    return true;
                case "press":
                case "click":
                    GameObject go = Find(rest);
                    // A missing object still counts as a known line, so time runs and the screen
                    // prints.
                    if (go == null)
                    {
                        Console.WriteLine("no object named " + rest);
                        return true;
                    }
                    if (w[0] == "press") EventSystem.SendPointerDown(go);
                    else EventSystem.SendPointerClick(go);
                    return true;
                case "gui" when rest.Length > 0:
                    GUI.Press(rest);
                    return true;
            }
            return current != null && current.Command(line);
        }

        static GameObject Find(string name)
        {
            // An active object with the name comes first; otherwise the first one with that name,
            // even if inactive.
            return Engine.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy)
                ?? Engine.AllObjects.FirstOrDefault(g => g.name == name);
        }

        /// <summary>Prints the active UI Texts (name: text) and the labels of the last OnGUI pass.</summary>
        static void Show()
        {
            foreach (GameObject go in Engine.AllObjects.ToList())
            {
                // Destroyed objects compare equal to null in Unity and are skipped, as are
                // inactive ones; newlines become " | " so each Text stays on one output line.
                if (go == null || !go.activeInHierarchy) continue;
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                    Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", " | "));
            }
            foreach (string label in GUI.Recorded)
                Console.WriteLine("  [gui] " + label.Replace("\n", " | "));
        }
    }
}
