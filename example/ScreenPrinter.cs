/*
 * Prints a plain-text picture of what is on screen to the given writer. When Lookup yields no
 * config, it prints a splash header and walks the splash presenter's objects, if one exists.
 * Otherwise it writes a header with the current screen and every open or opening dialog, then
 * walks the objects of that screen and of each dialog through PrintTree and Describe. It ends with
 * a table line and one line for each die. PrintTree skips inactive objects along with their
 * children.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.DiceApp.Scripts.Presentation.SplashScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DiceApp.Example
{
    // The `screen` printout: what a person would see.
    public static class ScreenPrinter
    {
        public static void Print(TextWriter output)
        {
            var config = Lookup.Config;
            if (config == null)
            {
                // If no splash presenter is found, the header is still written but no tree
                // follows.
                var splash = Object.FindObjectsOfType<SplashScreenPresenter>().FirstOrDefault();
                output.WriteLine("screen Splash");
                if (splash != null)
                {
                    PrintTree(output, splash.gameObject);
                }
                return;
            }

            // First throws InvalidOperationException when no mapping carries the current screen
            // code.
            var screen = config.ScreenMappings.First(mapping => mapping.ScreenCode == config.ScreenManager.CurrentScreenCode).Window;
            var dialogs = config.DialogMappings.Where(mapping => mapping.Window.IsOpenOrOpening()).ToList();
            // A fully open screen with nothing over it prints as "screen Main; no dialog".
            output.WriteLine("screen " + config.ScreenManager.CurrentScreenCode + State(screen)
                + (dialogs.Count == 0 ? "; no dialog" : "; dialogs " + string.Join(", ", dialogs.Select(d => d.DialogCode + State(d.Window)))));
            PrintTree(output, screen.gameObject);
            foreach (var dialog in dialogs)
            {
                PrintTree(output, dialog.Window.gameObject);
            }

            var texture = config.TablePresenter.MeshRenderer.material.mainTexture;
            var diceRoller = config.DiceRollerPresenter;
            var dice = Lookup.Dice();
            // The count picks its noun, so a count of 1 prints "1 die" and a count of 3 prints "3
            // dice".
            output.WriteLine("table: wallpaper " + (texture != null ? texture.name : "none") + "; dice roller " + diceRoller.CurrentState
                + "; " + dice.Count + (dice.Count == 1 ? " die" : " dice"));
            foreach (var die in dice)
            {
                Vector2 position = Lookup.ScreenPositionOf(die);
                var results = diceRoller.GetResultSetFor(die.Id).Results;
                // The position is rounded to whole numbers with invariant formatting, and each
                // result prints as its type and value, joined by commas.
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "die {0}: {1} at ({2:0}, {3:0}) {4} [{5}]{6}{7}",
                    Lookup.Number(die), die.DieType, position.x, position.y, die.CurrentState,
                    string.Join(", ", results.Select(result => result.Type + " " + result.Value)),
                    die.IsSelected ? " selected" : "", die.IsExplodable ? " explodable" : ""));
            }
        }

        /// <summary>
        /// An open window adds nothing; any other state adds its lowercased name in parentheses.
        /// </summary>
        private static string State(Window window)
        {
            return window.CurrentState == WindowState.Open ? "" : " (" + window.CurrentState.ToString().ToLowerInvariant() + ")";
        }

        private static void PrintTree(TextWriter output, GameObject gameObject)
        {
            // An object inactive in the hierarchy makes all of its children inactive too, so
            // returning here drops the whole subtree.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            string description = Describe(gameObject);
            // Objects with none of the known components print no line, but their children are
            // still visited.
            if (description.Length > 0)
            {
                output.WriteLine("  " + Lookup.PathOf(gameObject) + ": " + description);
            }
            foreach (Transform child in gameObject.transform)
            {
                PrintTree(output, child.gameObject);
            }
        }

        /// <summary>
        /// Describe checks for a button, toggle, slider, input field, text and image in that order.
        /// A button whose image has the sprite "Frame" and a white tint gives "button, sprite
        /// Frame". An object with none of these gives an empty string.
        /// </summary>
        public static string Describe(GameObject gameObject)
        {
            var parts = new List<string>();
            var button = gameObject.GetComponent<Button>();
            if (button != null)
            {
                parts.Add("button" + (button.interactable ? "" : " (disabled)"));
            }
            var toggle = gameObject.GetComponent<Toggle>();
            if (toggle != null)
            {
                parts.Add("toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : " (disabled)"));
            }
            var slider = gameObject.GetComponent<Slider>();
            if (slider != null)
            {
                parts.Add(string.Format(CultureInfo.InvariantCulture, "slider {0:0.00}", slider.value));
            }
            var inputField = gameObject.GetComponent<InputField>();
            if (inputField != null)
            {
                parts.Add("input " + Quote(inputField.text));
            }
            var text = gameObject.GetComponent<Text>();
            if (text != null)
            {
                parts.Add("text " + Quote(text.text));
            }
            var image = gameObject.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                parts.Add("sprite " + image.sprite.name);
            }
            // The check is independent of the sprite, so an image without a sprite can still
            // report a non-white tint.
            if (image != null && image.color != Color.white)
            {
                parts.Add("colour " + Hex(image.color));
            }
            return string.Join(", ", parts);
        }

        private static string Quote(string text)
        {
            // Null prints as an empty quoted string, and newlines are escaped so every entry stays
            // on one output line.
            return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
        }

        private static string Hex(Color color)
        {
            // Channels are clamped to 0 to 1 before scaling. A half-transparent red (1, 0, 0, 0.5)
            // gives "#FF0000" followed by alpha 127.5, which rounds to 128, giving "#FF000080".
            int Byte(float value) => Mathf.RoundToInt(Mathf.Clamp01(value) * 255f);
            string hex = "#" + Byte(color.r).ToString("X2") + Byte(color.g).ToString("X2") + Byte(color.b).ToString("X2");
            return color.a < 1f ? hex + Byte(color.a).ToString("X2") : hex;
        }
    }
}
