/*
 * Editor-created asset pairing a preset color key with the Color shown on its UI button, which is
 * black unless set. HorizontalGroup puts both fields on one inspector row.
 */
using Assets.DiceApp.Scripts.Preferences;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.PresetColor
{
    [CreateAssetMenu(fileName = "PresetColor", menuName = "Metadata/PresetColorMetadata")]
    public class PresetColorMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this preset color")]
        [HorizontalGroup]
        public Preferences.PresetColor PresetColor;

        [Tooltip("The color of the preset button in the UI")]
        [HorizontalGroup]
        public Color Color = Color.black;
    }
}
