/*
 * One saved preset, with a name, a color and the dice it rolls, written as a Preset element inside
 * its game's Presets list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.DiceApp.Scripts.Domain.Die;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PresetData
    {
        public PresetData()
        {
            Dice = new List<DieType>();
        }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Color")]
        public PresetColor Color { get; set; }

        [XmlArray("Dice")]
        public List<DieType> Dice { get; private set; }
    }
}
