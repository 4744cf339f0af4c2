/*
 * Shows one preset as a named, colored button and forwards clicks and long presses to the
 * callbacks it was given, passing the preset name to each.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class PresetButtonPresenter : MonoBehaviour
    {
        public Image PanelImage;
        public Button Button;
        public Text Text;

        public Color Color { get; private set; }
        public string PresetName { get; private set; }
        public Action<string> ClickAction { get; private set; }
        public Action<string> LongPressAction { get; private set; }

        public void Construct(string presetName, Color color, Action<string> clickAction, Action<string> longPressAction)
        {
            PresetName = presetName;
            Color = color;
            ClickAction = clickAction;
            LongPressAction = longPressAction;

            // Construct must run before the button is used, because the click handlers call these
            // delegates and would fail while they are null.
            UpdateAppearance();
        }

        public void OnClick()
        {
            ClickAction(PresetName);
        }

        public void OnLongPress()
        {
            LongPressAction(PresetName);
        }

        /// <summary>
        /// Call this again after changing Color or PresetName in code; the setters alone do not
        /// refresh the UI.
        /// </summary>
        public void UpdateAppearance()
        {
            Text.text = PresetName;
            PanelImage.color = Color;
        }
    }
}
