/*
 * Root of the preferences XML document, holding app-wide flags and values plus one GameData per
 * game. The serializer builds the object with this constructor before filling in the elements it
 * finds. Its values are therefore the defaults both for fresh preferences and for any element
 * absent from a loaded file. FormatVersion decides whether a loaded file is upgraded or replaced.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PreferenceData
    {
        /// <summary>
        /// Version written by current code; the upgrader raises older files up to this number.
        /// </summary>
        public const int LatestFormatVersion = 3;
        /// <summary>
        /// Files whose FormatVersion is below this, such as 0, are replaced with defaults on load.
        /// </summary>
        public const int MinimumFormatVersion = 1;

        public PreferenceData()
        {
            GameDatas = new List<GameData>();
            // A file with no FormatVersion element keeps this value, so it counts as already
            // latest and skips all upgrades.
            FormatVersion = LatestFormatVersion;
            CurrentGameCode = GameCode.ExampleDice;
            HasChosenGame = false;
            PresetsAreVisible = true;
            ResultsAreVisible = true;
            RadialMenuIsEnabled = false;
            AutoHideRadialMenuIsEnabled = false;
            Volume = 1f;
            ShakeSensativity = 0.5f;
            ExampleSubtractMisses = true;
            GenesysSubtractFailures = true;
            GenesysSubtractThreats = true;
            GenesysAddSuccessForTriumph = true;
            GenesysAddFailureForDespair = true;
        }

        [XmlElement("FormatVersion")]
        public int FormatVersion { get; set; }

        [XmlElement("HasChosenGame")]
        public bool HasChosenGame { get; set; }

        [XmlElement("CurrentGame")]
        public GameCode CurrentGameCode { get; set; }

        [XmlElement("PresetsAreVisible")]
        public bool PresetsAreVisible { get; set; }

        [XmlElement("ResultsAreVisible")]
        public bool ResultsAreVisible { get; set; }

        [XmlElement("RadialMenuIsEnabled")]
        public bool RadialMenuIsEnabled { get; set; }

        [XmlElement("AutoHideRadialMenuIsEnabled")]
        public bool AutoHideRadialMenuIsEnabled { get; set; }

        [XmlElement("Volume")]
        public float Volume { get; set; }

        [XmlElement("ShakeSensativity")]
        public float ShakeSensativity { get; set; }

        [XmlElement("ExampleSubtractMisses")]
        public bool ExampleSubtractMisses { get; set; }

        [XmlElement("GenesysAddSuccessForTriumph")]
        public bool GenesysAddSuccessForTriumph { get; set; }

        [XmlElement("GenesysAddFailureForDespair")]
        public bool GenesysAddFailureForDespair { get; set; }

        [XmlElement("GenesysSubtractFailures")]
        public bool GenesysSubtractFailures { get; set; }

        [XmlElement("GenesysSubtractThreats")]
        public bool GenesysSubtractThreats { get; set; }

        [XmlArray("Games")]
        [XmlArrayItem("Game")]
        public List<GameData> GameDatas { get; private set; }
    }
}
