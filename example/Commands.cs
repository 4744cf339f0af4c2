/*
 * Turns typed command lines into simulated input on the running app. Start loads the splash scene
 * and waits for the main composition root. Execute then picks a handler by the first word of each
 * line (or the first two for tap and drag) and afterwards lets the game run for SettleSeconds.
 * Handlers find their targets through Lookup and throw ArgumentException when a target is missing,
 * inactive or under an open dialog; Execute prints that as an error and skips the settle. Each
 * gesture is a sequence of Driver pointer, key or accelerometer calls mixed with frame runs, so
 * later events see the scene as earlier ones left it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace DiceApp.Example
{
    // The typed commands. Each acts only as touches, keys and the accelerometer would, through the scene's objects;
    // the tests make the same gestures through the public ones.
    public class Commands
    {
        /// <summary>
        /// Game time run after each acting command so transitions can finish before the next line
        /// is read; Start also runs it once after the main scene appears.
        /// </summary>
        public const float SettleSeconds = 0.5f;
        /// <summary>
        /// Twice this radius is the clearance TapTable keeps from every die, and DragTable enters a
        /// die when the drag passes within this radius of it.
        /// </summary>
        public const float DieTouchRadius = 64f; // half a die's width on screen (1 world unit = 128 px)

        /// <summary>
        /// Also the message of the unknown-command error, and it is appended to the missing-number
        /// error.
        /// </summary>
        public const string Help = "commands: screen | click PATH | hold PATH | type PATH TEXT | slide PATH VALUE | tap die N [COUNT] | "
            + "tap table | drag die N X Y | drag table X1 Y1 X2 Y2 | back | shake | wait SECONDS | quit";

        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // Shows the splash screen, then runs frames until the main scene has loaded and settled.
        public void Start()
        {
            Driver.LoadScene(Scenes.Splash);
            Driver.RunFrames(1);
            // Prints the splash screen after its first frame has run.
            ScreenPrinter.Print(output);
            // Polls for up to 600 frames for the main scene's composition root, and stops early as
            // soon as Lookup.Root is non-null.
            for (int frame = 0; frame < 600 && Lookup.Root == null; frame++)
            {
                Driver.RunFrames(1);
            }
            Driver.RunSeconds(SettleSeconds);
            // Reports Splash when the loop ran out without finding the root, so a load that never
            // finished shows in the output instead of stopping the host.
            output.WriteLine("[scene] " + (Lookup.Root != null ? Scenes.Main : Scenes.Splash));
        }

        // Runs one command line; false for quit. Every command but screen, wait and quit is followed by half a second.
        public bool Execute(string line)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without any echo, so command
            // scripts can carry comments.
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
            {
                return true;
            }
            output.WriteLine("> " + line);
            // words[0] always exists here because the trimmed line is non-empty.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // The switch key is the first word, except for tap and drag, which add the second:
                // "tap die 2 3" becomes "tap die", while a bare "tap" matches no case and falls to
                // the help error.
                switch (words[0] + (words.Length > 1 && (words[0] == "tap" || words[0] == "drag") ? " " + words[1] : ""))
                {
                    case "quit":
                        // Returning false ends the host's read loop.
                        return false;
                    case "screen":
                        ScreenPrinter.Print(output);
                        return true;
                    case "wait":
                        Driver.RunSeconds(Number(words, 1));
                        return true;
                    case "click":
                        Click(Find(words));
                        break;
                    case "hold":
                        Hold(Find(words));
                        break;
                    case "type":
                        // A split limit of three keeps the rest of the line, spaces included, as
                        // the text. For example, "type Canvas/CreatePreset/NameInputField my
                        // preset" enters "my preset", and a line with no text enters an empty
                        // string.
                        var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                        Type(Find(words), parts.Length > 2 ? parts[2] : "");
                        break;
                    case "slide":
                        Slide(Find(words), Number(words, 2));
                        break;
                    case "tap die":
                        // COUNT defaults to 1, and the int cast drops fractions, so "tap die 2.9"
                        // taps die 2.
                        TapDie((int)Number(words, 2), words.Length > 3 ? (int)Number(words, 3) : 1);
                        break;
                    case "tap table":
                        TapTable();
                        break;
                    case "drag die":
                        DragDie((int)Number(words, 2), new Vector2(Number(words, 3), Number(words, 4)));
                        break;
                    case "drag table":
                        DragTable(new Vector2(Number(words, 2), Number(words, 3)), new Vector2(Number(words, 4), Number(words, 5)));
                        break;
                    case "back":
                        // Escape is pressed through Driver and, like the other acting commands, is
                        // followed by the settle time.
                        Driver.PressKey(KeyCode.Escape);
                        break;
                    case "shake":
                        Shake();
                        break;
                    default:
                        throw new ArgumentException(Help);
                }
            }
            catch (ArgumentException exception)
            {
                // Only input errors are caught here: the message goes to output and the line
                // counts as handled, with no settle time run.
                output.WriteLine("error: " + exception.Message);
                return true;
            }
            Driver.RunSeconds(SettleSeconds);
            return true;
        }

        private static float Number(string[] words, int index)
        {
            // InvariantCulture makes the dot the decimal point on any machine locale; a missing
            // word and an unparsable one raise the same error.
            if (index >= words.Length || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                throw new ArgumentException("a number is missing: " + Help);
            }
            return value;
        }

        private static GameObject Find(string[] words)
        {
            if (words.Length < 2)
            {
                throw new ArgumentException("a path is missing");
            }
            var found = Lookup.Find(words[1]);
            // Lookup can return an inactive object when it is the first match, so activity is
            // checked here; activeInHierarchy is also false when any ancestor is inactive.
            if (found == null || !found.activeInHierarchy)
            {
                throw new ArgumentException("no active object at " + words[1]);
            }
            CheckNotCovered(found, words[1]);
            return found;
        }

        // An open dialog's scrim covers everything beneath it.
        private static void CheckNotCovered(GameObject target, string what)
        {
            // Config is null before the main scene exists, so on the splash screen nothing counts
            // as covered.
            var dialog = Lookup.Config?.DialogManager.GetTopOpenDialog();
            // GetComponentInParent includes the target itself, so the top dialog's own window and
            // everything inside it, such as its Scrim button, stay reachable.
            if (dialog != null && target.GetComponentInParent<Window>() != dialog)
            {
                throw new ArgumentException(what + " is covered by the " + dialog.name + " dialog");
            }
        }

        public static void Click(GameObject target)
        {
            Tap(target, Lookup.ScreenPositionOf(target));
        }

        // A press and release in place: the target gets down, up and click.
        public static void Tap(GameObject target, Vector2 position)
        {
            Driver.PointerDown(target, position);
            Driver.PointerUp(target, position);
            Driver.PointerClick(target, position);
        }

        // A long press: held past the long-press time, released without a click.
        public static void Hold(GameObject target)
        {
            Vector2 position = Lookup.ScreenPositionOf(target);
            var trigger = target.GetComponentInParent<LongPressTrigger>();
            Driver.PointerDown(target, position);
            // Waits for the LongPressTrigger's Duration plus a 0.1 s margin, or 1.1 s when neither
            // the target nor any parent has a trigger.
            Driver.RunSeconds((trigger != null ? trigger.Duration : 1f) + 0.1f);
            Driver.PointerUp(target, position);
        }

        // Tap the field, then the keyboard enters the text.
        public static void Type(GameObject target, string text)
        {
            // Checked before the tap, so a target that is not a field throws without receiving any
            // pointer events.
            var inputField = target.GetComponent<InputField>() ?? throw new ArgumentException("no input field there");
            Click(target);
            // The text is assigned after the click and replaces any earlier content rather than
            // adding to it.
            inputField.text = text;
        }

        // Drag the slider's handle to the value and let go (the slider's DragEventTrigger sees the end of the drag).
        public static void Slide(GameObject target, float value)
        {
            var slider = target.GetComponent<Slider>() ?? throw new ArgumentException("no slider there");
            Vector2 position = Lookup.ScreenPositionOf(target);
            Driver.PointerDown(target, position);
            Driver.BeginDrag(target, position);
            // The value is set while the drag is open, so the handler wired to the drag's end
            // reads the new value; every event uses the slider's own centre, because only the
            // value matters.
            slider.value = value;
            Driver.Drag(target, position);
            Driver.PointerUp(target, position);
            // EndDrag comes after PointerUp, the same order that DragDie and DragTable use.
            Driver.EndDrag(target, position);
        }

        private static GameObject Table()
        {
            // Every table gesture passes three checks: the main scene is loaded, the Main screen
            // is current, and no dialog covers the table.
            var config = Lookup.Config ?? throw new ArgumentException("the main scene is not loaded");
            if (config.ScreenManager.CurrentScreenCode != ScreenCode.Main)
            {
                throw new ArgumentException("the table is hidden by the " + config.ScreenManager.CurrentScreenCode + " screen");
            }
            CheckNotCovered(config.TablePresenter.gameObject, "the table");
            return config.TablePresenter.gameObject;
        }

        private static DiePresenter TableDie(int number)
        {
            // Called only for its checks; the table object itself is not needed here.
            Table();
            return Lookup.Die(number) ?? throw new ArgumentException("no die " + number);
        }

        // COUNT taps a tenth of a second apart (2 = a double tap).
        private static void TapDie(int number, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // The die is looked up and checked again on every tap, so if one tap opens a
                // dialog or removes the die, the next tap throws instead of going through; taps
                // already made are not undone.
                var die = TableDie(number);
                Tap(die.gameObject, Lookup.ScreenPositionOf(die));
                if (i < count - 1)
                {
                    Driver.RunFrames(6);
                }
            }
        }

        // A tap on the table where no die lies, as near the middle as possible.
        private static void TapTable()
        {
            var table = Table();
            // Screen positions of the dice, taken once before the grid search.
            var dice = Lookup.Dice().Select(Lookup.ScreenPositionOf).ToList();
            var free = new List<Vector2>();
            // Searches a grid of 9 columns (x 140 to 940) by 17 rows (y 160 to 1760), 100 px
            // apart. A point is free when every die is more than 128 px (2 × DieTouchRadius) away,
            // so with no dice every point is free.
            for (float x = 140f; x <= 940f; x += 100f)
            {
                for (float y = 160f; y <= 1760f; y += 100f)
                {
                    var point = new Vector2(x, y);
                    if (dice.All(die => (die - point).magnitude > 2f * DieTouchRadius))
                    {
                        free.Add(point);
                    }
                }
            }
            // Picks the free point nearest (540, 960), the canvas centre, and ties keep grid order
            // with x first. With one die at the centre, (540, 960) and its four neighbours 100 px
            // away are blocked, so (440, 860) wins at about 141 px.
            Tap(table, free.OrderBy(point => (point - new Vector2(540f, 960f)).magnitude).First());
        }

        // Press the die, drag it to (X, Y) in steps, let go.
        private static void DragDie(int number, Vector2 end)
        {
            var presenter = TableDie(number);
            var die = presenter.gameObject;
            Vector2 start = Lookup.ScreenPositionOf(presenter);
            Driver.PointerDown(die, start);
            // One frame passes between the press and the drag start, then two per step, so the die
            // moves over several frames.
            Driver.RunFrames(1);
            Driver.BeginDrag(die, start);
            int steps = Steps(start, end);
            for (int step = 1; step <= steps; step++)
            {
                Driver.Drag(die, Lerp(start, end, (float)step / steps));
                Driver.RunFrames(2);
            }
            // Release, click and end-drag all happen at the end point, in that order.
            Driver.PointerUp(die, end);
            Driver.PointerClick(die, end);
            Driver.EndDrag(die, end);
        }

        // Press the table, drag across it in steps; the finger enters each die whose screen position the line passes over.
        private static void DragTable(Vector2 start, Vector2 end)
        {
            var table = Table();
            // Numbers of the dice already entered, so each die gets at most one PointerEnter per
            // drag.
            var entered = new HashSet<int>();
            Driver.PointerDown(table, start);
            Driver.RunFrames(1);
            Driver.BeginDrag(table, start);
            Vector2 previous = start;
            int steps = Steps(start, end);
            for (int step = 1; step <= steps; step++)
            {
                Vector2 next = Lerp(start, end, (float)step / steps);
                // For each die, t is the parameter of the segment point nearest to it. A die
                // counts as passed when that point is within DieTouchRadius and the die has not
                // been entered yet. Sorting by t enters the dice in the order the finger reaches
                // them.
                var passed = Lookup.Dice()
                    .Select(die => (die, t: ClosestParameter(Lookup.ScreenPositionOf(die), previous, next)))
                    .Where(hit => !entered.Contains(Lookup.Number(hit.die))
                        && (Lookup.ScreenPositionOf(hit.die) - Lerp(previous, next, hit.t)).magnitude <= DieTouchRadius)
                    .OrderBy(hit => hit.t).ToList();
                foreach (var hit in passed)
                {
                    entered.Add(Lookup.Number(hit.die));
                    // Enter events come before the Drag to the step's end, at the segment point
                    // nearest the die.
                    Driver.PointerEnter(hit.die.gameObject, Lerp(previous, next, hit.t));
                }
                Driver.Drag(table, next);
                Driver.RunFrames(1);
                previous = next;
            }
            Driver.PointerUp(table, end);
            Driver.PointerClick(table, end);
            Driver.EndDrag(table, end);
        }

        private static int Steps(Vector2 start, Vector2 end)
        {
            // One step per 40 px, kept between 4 and 30: a 100 px drag gives ceil(2.5) = 3, raised
            // to 4, and a 2000 px drag gives 50, cut to 30.
            return Mathf.Clamp(Mathf.CeilToInt((end - start).magnitude / 40f), 4, 30);
        }

        private static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            // There is no clamping, so t outside 0..1 would extrapolate; the callers here pass
            // only 0..1.
            return a + (b - a) * t;
        }

        private static float ClosestParameter(Vector2 point, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float lengthSquared = ab.sqrMagnitude;
            // Projects the point onto segment a–b and clamps t to 0..1; a segment shorter than
            // 0.001 px yields 0. For a = (0, 0), b = (100, 0) and point (30, 50): t = 30 × 100 /
            // 10000 = 0.3.
            return lengthSquared < 1e-6f ? 0f : Mathf.Clamp01(((point.x - a.x) * ab.x + (point.y - a.y) * ab.y) / lengthSquared);
        }

        // A jolt to and fro along x, a frame each (about 70 g/s of jerk, past the least sensitive threshold, 40).
        public static void Shake()
        {
            foreach (float x in new[] { 4f, -4f, 4f, -4f })
            {
                // Each value is held for exactly one frame, with the sign alternating.
                Driver.SetAcceleration(new Vector3(x, 0f, 0f));
                Driver.RunFrames(1);
            }
            // Resets the acceleration to zero so the sensor sees nothing lingering after the jolt.
            Driver.SetAcceleration(Vector3.zero);
        }
    }
}
