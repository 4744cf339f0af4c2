/*
 * Preset limits; eight characters fit generated names such as PRESET01.
 */
using System;

namespace Assets.DiceApp.Scripts.Preferences
{
    [Serializable]
    public class PresetValidatorConfig
    {
        public int MaxNameCharacters = 8;
        public int MaxPresets = 99;
    }
}
