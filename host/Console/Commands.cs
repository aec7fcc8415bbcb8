/*
 * Drives the running game from typed text. Each line is split into a command word and an argument,
 * and the command acts on on-screen buttons, toggles, joysticks or keys through EngineHost, then
 * advances a few frames. After every frame CheckWindows compares each "[Popup]" object's active
 * state with the last one seen and prints openings and closings. The sticks dictionary keeps each
 * joystick's rest position from the first time it is found, so later touches are placed relative
 * to that point. Start loads the menu before any command, and Dispose saves PlayerPrefs and
 * detaches from EngineHost.Output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Altevel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The typed commands of the start, one a line; prints to the given writer.</summary>
    public class Commands : IDisposable
    {
        private readonly TextWriter output;
        /// <summary>
        /// Last seen activeInHierarchy of each popup object; destroyed objects are purged at the
        /// start of each check.
        /// </summary>
        private readonly Dictionary<GameObject, bool> windows = new Dictionary<GameObject, bool>();
        /// <summary>
        /// Rest position of each joystick, taken at the first lookup, before any simulated touch
        /// has moved it.
        /// </summary>
        private readonly Dictionary<Joystick, Vector3> sticks = new Dictionary<Joystick, Vector3>();

        public Commands(TextWriter output)
        {
            this.output = output;
            // Engine messages go through Print to the same writer; Dispose removes this handler.
            EngineHost.Output += this.Print;
        }

        /// <summary>The application ends: PlayerPrefs are written, as the engine does at quit.</summary>
        public void Dispose()
        {
            PlayerPrefs.Save();
            EngineHost.Output -= this.Print;
        }

        private void Print(string line)
        {
            this.output.WriteLine(line);
        }

        /// <summary>Loads the main menu and runs a few frames.</summary>
        public void Start()
        {
            EngineHost.LoadScene(Altevel.AmSceneManager.MainMenuScene);
            this.Frames(5);
        }

        /// <summary>Runs every line until quit; returns false when quit was typed.</summary>
        public bool RunAll(IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                if (!this.Execute(line))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Runs one typed command; false for quit.</summary>
        public bool Execute(string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            // The argument is everything after the command word, inner spaces kept: "tap  Play
            // Again" gives arg "Play Again".
            var arg = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "tap":
                    this.Tap(arg);
                    break;
                case "toggle":
                    this.Toggle(arg);
                    break;
                case "key":
                    KeyCode key;
                    // Key names match without regard to case, so "key escape" finds
                    // KeyCode.Escape.
                    if (!Enum.TryParse(arg, true, out key))
                    {
                        this.Print("no key " + arg);
                        break;
                    }
                    EngineHost.PressKey(key);
                    this.Frames(2);
                    break;
                case "move":
                    this.Move(words);
                    break;
                case "aim":
                    this.Aim(words);
                    break;
                case "fire":
                    // Only the exact argument "on" presses; any other text, or none, releases.
                    this.Fire(arg == "on");
                    break;
                case "wait":
                    float seconds;
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        this.Print("usage: wait SECONDS");
                        break;
                    }
                    // Runs the engine for the given time and hands CheckWindows to EngineHost.Run
                    // along with it.
                    EngineHost.Run(seconds, this.CheckWindows);
                    break;
                case "show":
                    ScreenText.Show(this.output);
                    break;
                default:
                    // An unknown word is reported but does not stop the run; only quit returns
                    // false.
                    this.Print("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        private static float Number(string text)
        {
            // The invariant culture keeps "0.5" valid in any locale; text that is not a number
            // throws FormatException.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The on-screen stick driving that axis, when the scene has one.</summary>
        private Joystick Stick(Func<Joystick, bool> which)
        {
            // Destroyed joysticks compare false in Unity, so they are dropped before a new lookup.
            foreach (var dead in this.sticks.Keys.Where(s => !s).ToList())
            {
                this.sticks.Remove(dead);
            }
            var stick = UnityEngine.Object.FindObjectsOfType<Joystick>().FirstOrDefault(which);
            if (stick != null && !this.sticks.ContainsKey(stick))
            {
                // The rest position is stored only once, on first sight, while the stick is
                // untouched.
                this.sticks[stick] = stick.transform.position;
            }
            return stick;
        }

        /// <summary>A touch on the stick at (X, Y) times its range from its rest position.</summary>
        private PointerEventData Touch(Joystick stick, float x, float y)
        {
            // With a MovementRange of 50, "move 1 -0.5" touches 50 to the right of and 25 below
            // the rest position.
            return new PointerEventData(EventSystem.current) { position = (Vector2)this.sticks[stick] + new Vector2(x, y) * stick.MovementRange };
        }

        private void Move(string[] words)
        {
            var stick = this.Stick(s => s.horizontalAxisName == "Horizontal");
            if (!this.CanPress(stick, words))
            {
                return;
            }
            float x = Number(words[1]), y = Number(words[2]);
            // "move 0 0" lifts the finger instead of pressing at the centre.
            if (x == 0 && y == 0)
            {
                stick.OnPointerUp(new PointerEventData(EventSystem.current));
            }
            else
            {
                stick.OnPointerDown(this.Touch(stick, x, y));
            }
            this.Frames(2);
        }

        private void Aim(string[] words)
        {
            var stick = this.Stick(s => s.actionAxisName == "JoystickFire");
            if (!this.CanPress(stick, words))
            {
                return;
            }
            // Aim drags rather than presses, so it moves a stick that "fire on" has already
            // pressed.
            stick.OnDrag(this.Touch(stick, Number(words[1]), Number(words[2])));
            this.Frames(2);
        }

        private void Fire(bool on)
        {
            var stick = this.Stick(s => s.actionAxisName == "JoystickFire");
            if (!this.CanPress(stick, null))
            {
                return;
            }
            if (on)
            {
                // Presses at the stick's current position, with no offset.
                stick.OnPointerDown(new PointerEventData(EventSystem.current) { position = stick.transform.position });
            }
            else
            {
                stick.OnPointerUp(new PointerEventData(EventSystem.current));
            }
            this.Frames(2);
        }

        /// <summary>False, with a word why, when the screen has no such stick or the command lacks X Y.</summary>
        private bool CanPress(Joystick stick, string[] words)
        {
            if (stick == null)
            {
                this.Print("no stick on the screen");
                return false;
            }
            // Fire passes null words, so only the stick is checked; move and aim need an X and a Y
            // after the command word.
            if (words != null && words.Length < 3)
            {
                this.Print("usage: " + words[0] + " X Y");
                return false;
            }
            return true;
        }

        private void Tap(string name)
        {
            // Among the buttons found under that name, the first interactable one is clicked, so
            // disabled ones are skipped.
            var button = ScreenText.Find<Button>(name).FirstOrDefault(b => b.IsInteractable());
            if (button == null)
            {
                this.Print("no button " + name);
                return;
            }
            // As the engine's event system, an exception of a click listener is logged and play goes on.
            try
            {
                button.OnPointerClick(new PointerEventData(EventSystem.current));
            }
            catch (Exception e)
            {
                this.Print("error: " + e.Message);
            }
            this.Frames(3);
        }

        private void Toggle(string name)
        {
            var toggle = ScreenText.Find<Toggle>(name).FirstOrDefault(t => t.IsInteractable());
            if (toggle == null)
            {
                this.Print("no toggle " + name);
                return;
            }
            toggle.OnPointerClick(new PointerEventData(EventSystem.current));
            // The state is printed right after the click, before any frame runs.
            this.Print(toggle.name + " " + (toggle.isOn ? "on" : "off"));
            this.Frames(3);
        }

        private void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Frame();
                // Windows are checked after each single frame, so a popup that stays open for just
                // one frame is reported both opening and closing.
                this.CheckWindows();
            }
        }

        /// <summary>Prints a popup (an object named "[Popup]...") when it opens or closes.</summary>
        private void CheckWindows()
        {
            foreach (var dead in this.windows.Keys.Where(g => !g).ToList())
            {
                this.windows.Remove(dead);
            }
            foreach (var go in ScreenText.All().Where(g => g.name.StartsWith("[Popup]")))
            {
                bool was;
                var now = go.activeInHierarchy;
                // A popup seen for the first time prints only if active: new and inactive gives
                // was false and now false, so no line; new and active prints opened. After that,
                // any change from the stored state prints.
                if ((this.windows.TryGetValue(go, out was) || now) && was != now)
                {
                    // Replace strips Unity's "(Clone)" suffix, so instantiated popups print under
                    // their prefab name.
                    this.Print("popup " + (now ? "opened: " : "closed: ") + go.name.Replace("(Clone)", ""));
                }
                this.windows[go] = now;
            }
        }
    }
}
