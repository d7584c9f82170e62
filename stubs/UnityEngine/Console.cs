// Stand-in for the Unity engine: a console front end in place of the device's input and screen.
// It reads one command a line and drives the frame loop (see the README for the commands).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class GameConsole
    {
        /// <summary>Runs commands until quit, Application.Quit or the end of input.</summary>
        public static void Run(TextReader input, bool echo)
        {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null)
            {
                if (echo) Engine.Out.WriteLine("> " + line);
                if (line.Trim() == "quit") break;
                Command(line);
            }
        }

        public static void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float Number(int i) => float.Parse(args[i], CultureInfo.InvariantCulture);
            try
            {
                switch (words[0])
                {
                    case "": break;
                    case "wait": Engine.RunFor(Number(0)); break;
                    case "press": Hold(Engine.step); break;
                    case "hold": Hold(Number(0)); break;
                    case "move":
                        Input.horizontal = Number(0);
                        Engine.RunFor(Number(1));
                        Input.horizontal = 0;
                        break;
                    case "click":
                        Button button = GameObject.Find(rest)?.GetComponent<Button>();
                        if (button == null) Engine.Out.WriteLine($"No active button '{rest}'.");
                        else if (!button.interactable) Engine.Out.WriteLine($"'{rest}' is not interactable.");
                        else { button.onClick.Invoke(); Engine.Frame(); }
                        break;
                    case "type":
                        string[] field = rest.Split(' ', 2);
                        // Here the Text's text is written directly. In Unity, a bare Text takes no
                        // typing, and typed characters reach a Text only through an input field
                        // component.
                        Text text = Find(field[0])?.GetComponent<Text>();
                        if (text == null) Engine.Out.WriteLine($"No active input field '{field[0]}'.");
                        else text.text = field.Length > 1 ? field[1] : "";
                        break;
                    case "touch":
                        GameObject target = Find(args[0]);
                        GameObject other = args.Length > 1 ? Find(args[1]) : Engine.objects.Find(o => o.CompareTag("Player") && o.activeInHierarchy);
                        if (target != null && other != null) { Engine.Touch(target, other); Engine.Frame(); }
                        break;
                    case "send":
                        GameObject receiver = Find(args[0]);
                        if (receiver == null) break;
                        if (Engine.SendEvent(receiver, args[1])) Engine.Frame();
                        else Engine.Out.WriteLine($"'{args[0]}' has no method {args[1]}.");
                        break;
                    case "show": Engine.Out.Write(Show()); break;
                    default: Engine.Out.WriteLine($"Unknown command '{words[0]}'."); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Engine.Out.WriteLine($"Can't read '{line}': see the README for the commands.");
            }
        }

        static void Hold(float seconds)
        {
            Input.anyKey = true;
            Engine.RunFor(seconds);
            Input.anyKey = false;
            Engine.Frame();
        }

        static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found == null) Engine.Out.WriteLine($"No active object '{name}'.");
            return found;
        }

        /// <summary>The screen: each active object that shows something, and each sound playing.</summary>
        public static string Show()
        {
            var screen = new StringBuilder($"Scene {Engine.sceneName}\n");
            foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null).ToArray()) Show(root, 1, screen);
            return screen.ToString();
        }

        static void Show(GameObject o, int depth, StringBuilder screen)
        {
            if (!o.activeSelf) return;
            var parts = o.components.Select(c => c switch
            {
                Text t => $"text \"{t.text.Replace("\n", "\\n")}\"",
                Image i => $"image {i.sprite?.name ?? "none"} colour {i.color}",
                RawImage r => $"texture {r.texture?.name ?? "none"}",
                Button b => b.interactable ? "button" : $"button not interactable, tint {b.colors.disabledColor}",
                AudioSource a when a.isPlaying => $"playing {a.clip?.name ?? "no clip"}",
                PlayableDirector d when d.playing => $"timeline at {d.time:0.0} s",
                Animator a when a.state != null => $"animation {a.state}",
                _ => null,
            }).Where(p => p != null).ToList();
            if (parts.Count > 0) screen.Append(new string(' ', 2 * depth)).Append(o.name).Append(": ").AppendJoin("; ", parts).Append('\n');
            foreach (Transform child in o.transform.children.ToArray()) Show(child.gameObject, depth + 1, screen);
        }
    }
}
