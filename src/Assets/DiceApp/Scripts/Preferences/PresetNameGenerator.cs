/*
 * Picks the first numbered default preset name not already in use. It tries numbers 1 up to the
 * configured maximum and compares names without regard to case.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PresetNameGenerator
    {
        private PresetNameGeneratorConfig config;
        
        public PresetNameGenerator(PresetNameGeneratorConfig config)
        {
            this.config = config;
        }

        public string GenerateNameNotContainedIn(IEnumerable<string> presetNames)
        {
            var presetNamesArray = presetNames.ToArray();

            // With the default format, if PRESET01 and PRESET02 are taken, the result is PRESET03.
            for (int i = 1; i <= config.MaxIterations; i++)
            {
                var name = GenerateName(i);
                if (!presetNamesArray.Any(x=> x.Equals(name, System.StringComparison.InvariantCultureIgnoreCase)))
                {
                    return name;
                }
            }

            // Every number was taken; PresetValidator rejects an empty name as NameIsEmpty.
            return string.Empty;
        }

        private string GenerateName(int number)
        {
            return string.Format(config.DefaultNameFormat, number);
        }
    }
}
