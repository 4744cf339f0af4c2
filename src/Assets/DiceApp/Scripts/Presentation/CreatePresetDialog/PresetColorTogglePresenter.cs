/*
 * Holds a single colour toggle, passing its preset colour and on/off state to a callback whenever
 * the toggle changes.
 */
using System;
using Assets.DiceApp.Scripts.Preferences;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.CreatePresetDialog
{
    public class PresetColorTogglePresenter : MonoBehaviour
    {
        public Image ColorImage;
        public Toggle Toggle;
        public PresetColor PresetColor { get; private set; }
        public Action<PresetColor, bool> ValueChangedAction { get; private set; }

        public void Construct(ToggleGroup toggleGroup, PresetColor presetColor, Color color, Action<PresetColor, bool> valueChangedAction)
        {
            PresetColor = presetColor;
            // Until Construct sets this, OnValueChanged would invoke null and throw.
            ValueChangedAction = valueChangedAction;
            ColorImage.color = color;
            // Joining the group lets the group keep at most one colour turned on.
            Toggle.group = toggleGroup;
        }

        public void OnValueChanged()
        {
            // Sends the current state, so both turning on and turning off reach the callback.
            ValueChangedAction(PresetColor, Toggle.isOn);
        }

        public void SetIsOn(bool value)
        {
            Toggle.isOn = value;
        }
    }
}
