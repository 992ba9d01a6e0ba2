using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's side of the host: clicks, typed text, keys, moves of an object, waits, and a look at the screen.
    /// After each command and each frame it prints the texts that changed on screen, as NAME: text; a text that
    /// changes on every frame (a running clock) is left to show. A click or an ended edit is handled inside a frame,
    /// as Unity's event system does, so one frame runs after it.
    /// </summary>
    public class Commands
    {
        private readonly TextWriter output;
        private readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
        private readonly HashSet<Text> changedLastFrame = new HashSet<Text>();

        public Commands(TextWriter output)
        {
            this.output = output;
            Echo(false);
        }

        /// <summary>Runs one command line; false for quit.</summary>
        public bool Execute(string line)
        {
            Echo(false);
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
            try
            {
                switch (words[0])
                {
                    case "click": Click(rest); break;
                    case "type": Type(words[1], words.Length > 2 ? rest.Substring(words[1].Length).Trim() : string.Empty); break;
                    case "key": Engine.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words[2] == "down"); break;
                    case "move": Move(words[1], Number(words[2]), Number(words[3]), Number(words[4])); break;
                    case "wait": Wait(Number(words[1])); break;
                    case "show": Show(); break;
                    case "quit": return false;
                    default: output.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                output.WriteLine("bad command: " + line.Trim());
            }
            Echo(false);
            return true;
        }

        /// <summary>Runs frames for that many seconds of real time (60 a second).</summary>
        private void Wait(float seconds) => Engine.Run(seconds, () => Echo(true));

        /// <summary>Prints each text whose value changed since it was last seen; a new text is only noted.</summary>
        private void Echo(bool afterFrame)
        {
            var changed = new HashSet<Text>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                string last;
                bool known = shown.TryGetValue(text, out last);
                shown[text] = text.text;
                if (!known || last == text.text) continue;
                changed.Add(text);
                if (!changedLastFrame.Contains(text)) output.WriteLine(text.name + ": " + text.text);
            }
            if (!afterFrame) return;
            changedLastFrame.Clear();
            changedLastFrame.UnionWith(changed);
        }

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>Presses the button on the active object of that name, unless it is not interactable.</summary>
        private void Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null) output.WriteLine("no button " + name);
            else if (!button.interactable) output.WriteLine(name + " is not interactable");
            else Handle(button.onClick.Invoke);
        }

        /// <summary>Enters the text in the input field and ends the edit.</summary>
        private void Type(string name, string text)
        {
            InputField field = GameObject.Find(name)?.GetComponent<InputField>();
            if (field == null)
            {
                output.WriteLine("no input field " + name);
                return;
            }
            field.text = text;
            Handle(() => field.onEndEdit.Invoke(text));
        }

        /// <summary>An exception in a UI handler is logged and the game goes on, as Unity's event system does; then the frame runs.</summary>
        private void Handle(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Debug.LogException(e); }
            Echo(false);
            Wait(Engine.FrameTime);
        }

        private void Move(string name, float x, float y, float z)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) output.WriteLine("no object " + name);
            else go.transform.position = new Vector3(x, y, z);
        }

        /// <summary>The active scene, then each active text and input field as NAME: text.</summary>
        private void Show()
        {
            output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                output.WriteLine(text.name + ": " + text.text);
            foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>())
                output.WriteLine(field.name + ": " + field.text);
        }
    }
}
