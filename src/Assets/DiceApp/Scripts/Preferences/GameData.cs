/*
 * Holds one game's settings, written as a Game element in the preferences file: its code as the
 * Name attribute, its active dice, its presets, and its sound pack and wallpaper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Table;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class GameData
    {
        /// <summary>
        /// Lists start empty, not null. The sound pack and wallpaper defaults also stand for any
        /// element that is missing from a loaded file.
        /// </summary>
        public GameData()
        {
            ActiveDieTypes = new List<DieType>();
            Presets = new List<PresetData>();
            SoundPackCode = SoundPackCode.Standard;
            WallpaperCode = WallpaperCode.Example;
        }

        [XmlAttribute("Name")]
        public GameCode GameCode { get; set; }

        [XmlArray("ActiveDice")]
        public List<DieType> ActiveDieTypes { get; private set; }

        [XmlArray("Presets")]
        [XmlArrayItem("Preset")]
        public List<PresetData> Presets { get; private set; }

        [XmlElement("SoundPack")]
        public SoundPackCode SoundPackCode { get; set; }

        [XmlElement("Wallpaper")]
        public WallpaperCode WallpaperCode { get; set; }
    }
}
