// The host's command loop: reads a person's commands one a line, runs the frames on simulated time and prints
// what changed on screen (texts, fields, buttons, pictures) and what was heard or opened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace WundtsLab.Host
{
    public class Shell
    {
        /// <summary>
        /// The last snapshot of the screen, keyed by path (with "~2", "~3" for repeated paths) and
        /// holding each entry's shown text. Changes compares against it and then replaces it, so
        /// the first look reports everything.
        /// </summary>
        private Dictionary<string, string> screen = new Dictionary<string, string>();
        private readonly TextWriter output;

        public Shell(TextWriter output) { this.output = output; }

        /// <summary>Reads commands until `quit` or the end of the input.</summary>
        public void Run(TextReader input)
        {
            output.WriteLine("Wundt's Lab. Órdenes: click <Script>.<método> [campo|texto], type <Script>.<campo> <texto>, key <tecla>, wait <segundos>, show, quit");
            // One frame runs before anything is printed so the scripts' start-up work has
            // happened; with the snapshot still empty, this first print lists the whole screen.
            Engine.Step();
            Print(Changes());
            string line;
            // The loop ends at whichever comes first: a script setting Engine.quit, the end of the
            // input, or a line that is just "quit" once trimmed. Blank lines are skipped without
            // running a frame.
            while (!Engine.quit && (line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0) continue;
                output.WriteLine("> " + line.Trim());
                Print(Execute(line));
            }
        }

        private void Print(IEnumerable<string> lines)
        {
            foreach (string l in lines) output.WriteLine(l);
        }

        /// <summary>Runs one command and returns what it shows: the changes on screen, or all of it for `show`.</summary>
        public List<string> Execute(string line)
        {
            // At most three parts: the command, its target, and everything after as one piece, so
            // typed text keeps its spaces; "type Login.correoIn2020 a b c" gives the text "a b c".
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (parts[0])
                {
                    // Each action is followed by one frame so its effects reach the screen before
                    // the changes are read; wait instead hands its seconds, read with a dot as
                    // decimal sign, to Engine.Run.
                    case "click": Click(parts[1], parts.Length > 2 ? parts[2] : null); Engine.Step(); break;
                    case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); Engine.Step(); break;
                    case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true)); Engine.Step(); break;
                    case "wait": Engine.Run(double.Parse(parts[1], CultureInfo.InvariantCulture)); break;
                    // Changes is called here only to bring the snapshot up to date, so the command
                    // after show reports just what changed since.
                    case "show": Changes(); return Screen().Select(p => p.Key + ": " + p.Value).Concat(Events()).ToList();
                    default: return new List<string> { "Orden desconocida: " + parts[0] };
                }
            }
            catch (Exception e)
            {
                // A frame still runs after a failure, so whatever the command changed before it
                // threw is shown too. Click invokes by reflection, which wraps the script's
                // exception, so the inner message is given.
                Engine.Step();
                return new List<string> { "No se pudo: " + (e is TargetInvocationException t ? t.InnerException : e).Message }.Concat(Changes()).ToList();
            }
            return Changes();
        }

        /// <summary>The live, active object of that script (the newest where there are several).</summary>
        public static MonoBehaviour Find(string script)
        {
            // Matches the class's simple name and keeps the last hit in the order
            // Engine.ActiveObjects yields objects and their components.
            MonoBehaviour found = Engine.ActiveObjects()
                .SelectMany(g => Components(g)).OfType<MonoBehaviour>().LastOrDefault(c => c.GetType().Name == script);
            if (found == null) throw new InvalidOperationException("no hay " + script + " activo en pantalla");
            return found;
        }

        private static IEnumerable<Component> Components(GameObject g)
        {
            return typeof(GameObject).GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g) as List<Component>;
        }

        private static void Click(string target, string argument)
        {
            string[] parts = target.Split('.');
            MonoBehaviour script = Find(parts[0]);
            // The method is picked by name and arity: with no argument only a parameterless method
            // fits, with one only a single-parameter method; among several fitting overloads the
            // first returned wins.
            MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1)).FirstOrDefault()
                ?? throw new InvalidOperationException(parts[0] + " no tiene " + parts[1]);
            object[] args = argument == null ? new object[0] : new[] { Argument(script, method.GetParameters()[0].ParameterType, argument) };
            method.Invoke(script, args);
        }

        /// <summary>An argument names a field of the script, else an object of that name inside it, else it is plain text.</summary>
        private static object Argument(MonoBehaviour script, System.Type type, string argument)
        {
            // A field name is tried first, public or not, but only if the field's type fits the
            // parameter, so a string parameter given the name of a string field gets that field's
            // value, not the name.
            FieldInfo field = script.GetType().GetField(argument, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null && type.IsAssignableFrom(field.FieldType)) return field.GetValue(script);
            // For a component parameter, the first object with exactly that name anywhere under
            // the script's object that has such a component is used; no match is an error, not
            // plain text.
            if (typeof(Component).IsAssignableFrom(type))
                return Engine.Tree(script.gameObject).Where(g => g.name == argument).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null)
                    ?? throw new InvalidOperationException("no hay " + argument);
            // Otherwise the text is converted with invariant culture, e.g. "3" to the int 3 or
            // "2.5" to a double.
            return Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
        }

        private static void Type(string target, string text)
        {
            string[] parts = target.Split('.');
            MonoBehaviour script = Find(parts[0]);
            object value = script.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(script);
            InputField input = value as InputField ?? (value as GameObject)?.GetComponent<InputField>()
                ?? throw new InvalidOperationException(parts[0] + " no tiene el campo " + parts[1]);
            // Selecting first mirrors a person clicking into the field; the new text then replaces
            // the whole content.
            input.Select();
            input.text = text;
        }

        /// <summary>Every active Text, InputField, Button and Image in the scene, by its path.</summary>
        public static List<KeyValuePair<string, string>> Screen()
        {
            List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
            // Walking starts at the canvas's children, so the canvas's name is in no path; a path
            // reads like "Login/seleccionLicencia".
            foreach (Transform child in Scene.Canvas.transform)
                Walk(child.gameObject, "", lines);
            return lines;
        }

        private static void Walk(GameObject go, string path, List<KeyValuePair<string, string>> lines)
        {
            if (!go.activeInHierarchy) return;
            if (go.GetComponent<ASetOfResult>() != null)
            {
                // A results row is one horizontal line of labels, red when it was answered wrong
                string cells = string.Join(" | ", Engine.Tree(go).Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => OneLine(t.text)));
                // The row's own Image colour decides the tag; its children are not walked further,
                // so its cells appear only in this entry.
                lines.Add(new KeyValuePair<string, string>(path + go.name, (go.GetComponent<Image>().color != Color.white ? "[fila roja] " : "[fila] ") + cells));
                return;
            }
            // The place goes with the first entry this object shows and is then cleared, so it
            // prints once; if the object shows nothing, it gets its own line after the loop.
            string place = Place(go.transform);
            foreach (Component c in Components(go))
            {
                // Text and Image entries appear only when they carry something beyond the defaults
                // (text or sprite, a colour other than white, a text size other than 14) or the
                // object was moved, so blank default labels stay out; other components give null.
                string shown = c switch
                {
                    Text t when !string.IsNullOrEmpty(t.text) || t.color != Color.white || t.fontSize != 14 || place != "" => "\"" + OneLine(t.text) + "\""
                        + (t.color != Color.white ? " [color " + (Color32)t.color + "]" : "") + (t.fontSize != 14 ? " [letra " + t.fontSize + "]" : ""),
                    InputField i => "[campo" + (i.interactable ? "" : ", bloqueado") + (i.isFocused ? ", foco" : "") + "] \"" + i.text + "\"",
                    Button b => b.interactable ? "[botón]" : "[botón inactivo]",
                    Scrollbar s => "[barra " + s.value.ToString("0.00", CultureInfo.InvariantCulture) + "]",
                    Image im when im.sprite != null || im.color != Color.white || place != "" => "[imagen" + (im.sprite != null ? " " + im.sprite.name : "") + (im.color != Color.white ? " " + (Color32)im.color : "") + "]",
                    _ => null,
                };
                if (shown == null) continue;
                // An object with both a Text and an Image would list two entries under one path,
                // so the Image's gets "#imagen" to keep keys apart.
                lines.Add(new KeyValuePair<string, string>(path + go.name + (c is Image && !(go.GetComponent<Text>() is null) ? "#imagen" : ""), shown + place));
                place = "";
            }
            if (place != "") lines.Add(new KeyValuePair<string, string>(path + go.name, place.TrimStart()));
            foreach (Transform child in go.transform)
                Walk(child.gameObject, path + go.name + "/", lines);
        }

        /// <summary>
        /// Keeps each entry on one output line: "a\r\nb" prints as a, a literal backslash-n, then
        /// b.
        /// </summary>
        private static string OneLine(string text) { return text.Replace("\r", "").Replace("\n", "\\n"); }

        /// <summary>Where a script put the object, its size, turn and scale: only what differs from how the scene built it
        /// (at the origin, 100 x 100, no turn, scale 1).</summary>
        private static string Place(Transform t)
        {
            Vector2 size = ((RectTransform)t).sizeDelta;
            // Brings the angle into 0..360, since % keeps the sign: -90 gives (-90 + 360) % 360 =
            // 270, and 450 gives 90.
            float turn = (t.localRotation.eulerAngles.z % 360 + 360) % 360;
            return (t.localPosition.x != 0 || t.localPosition.y != 0 ? " [lugar " + (Vector2)t.localPosition + "]" : "")
                + (size.x != 100 || size.y != 100 ? " [tamaño " + size + "]" : "")
                + (turn != 0 ? " [giro " + turn.ToString("0.##", CultureInfo.InvariantCulture) + "°]" : "")
                + (t.localScale.x != 1 || t.localScale.y != 1 ? " [escala " + (Vector2)t.localScale + "]" : "");
        }

        private static IEnumerable<string> Events()
        {
            List<string> events = Engine.events.ToList();
            // Clearing after the copy reports each sound, animation or URL once.
            Engine.events.Clear();
            return events.Select(e => "* " + e);
        }

        /// <summary>What changed on screen since the last look, then the sounds, animations and URLs since then.</summary>
        public List<string> Changes()
        {
            List<string> lines = new List<string>();
            Dictionary<string, string> now = new Dictionary<string, string>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (KeyValuePair<string, string> p in Screen())
            {
                // Repeated paths are told apart by order: the second entry with one path is keyed
                // "path~2", the third "path~3"; the printed line keeps the plain path.
                seen[p.Key] = seen.TryGetValue(p.Key, out int n) ? n + 1 : 1;
                string key = seen[p.Key] == 1 ? p.Key : p.Key + "~" + seen[p.Key];
                now[key] = p.Value;
                if (!screen.TryGetValue(key, out string before) || before != p.Value) lines.Add(p.Key + ": " + p.Value);
            }
            // Vanished entries are reduced to their top-level object under the canvas and reported
            // once each: "(parte oculta)" if that object still shows something, else "(cerrado)";
            // when nothing under "Login" remains, one line "Login: (cerrado)" stands for all its
            // lost entries.
            foreach (string gone in screen.Keys.Where(k => !now.ContainsKey(k)).Select(k => k.Split('/')[0]).Distinct())
                lines.Add(now.Keys.Any(k => k.Split('/')[0] == gone) ? gone + ": (parte oculta)" : gone + ": (cerrado)");
            screen = now;
            return lines.Concat(Events()).ToList();
        }
    }
}
