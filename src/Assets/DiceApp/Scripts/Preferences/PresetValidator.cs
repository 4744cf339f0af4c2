/*
 * Checks a preset before it is stored and returns the first rule it breaks, in order: preset
 * count, empty name, name length, then dice.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PresetValidator
    {
        private PresetValidatorConfig config;

        public PresetValidator(PresetValidatorConfig config)
        {
            this.config = config;
        }

        public PresetValidationResult Validate(PresetData preset, IList<PresetData> existingPresets)
        {
            // Counts only the other presets passed in, so with MaxPresets 99 a list of 99 blocks
            // the save even if the new preset is otherwise valid.
            if (existingPresets.Count >= config.MaxPresets)
            {
                return PresetValidationResult.NoAvailablePresets;
            }

            if (string.IsNullOrEmpty(preset.Name))
            {
                return PresetValidationResult.NameIsEmpty;
            }
            
            if (preset.Name.Length > config.MaxNameCharacters)
            {
                return PresetValidationResult.NameIsTooLong;
            }

            if (preset.Dice.Count == 0)
            {
                return PresetValidationResult.ContainsNoDice;
            }

            return PresetValidationResult.Valid;
        }
    }
}
