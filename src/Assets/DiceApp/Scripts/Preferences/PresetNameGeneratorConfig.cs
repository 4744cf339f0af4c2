/*
 * Inspector-editable settings for default preset names; the default format pads to two digits,
 * giving PRESET01 through PRESET99.
 */
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Preferences
{
    [Serializable]
    public class PresetNameGeneratorConfig
    {
        [Tooltip("Format for default preset name, where parameter {0} is an integer.")]
        public string DefaultNameFormat = "PRESET{0:00}";

        [Tooltip("Number of attempts to create a preset name")]
        public int MaxIterations = 99;
    }
}
