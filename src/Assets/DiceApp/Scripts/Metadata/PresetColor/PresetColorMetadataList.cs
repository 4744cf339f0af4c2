/*
 * Editor-created asset holding the preset color entries, each drawn inline and expanded in the
 * inspector, which PresetColorMetadataProvider searches by preset color.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.PresetColor
{
    [CreateAssetMenu(fileName = "PresetColorMetadataList", menuName = "Metadata/PresetColorMetadataList")]
    public class PresetColorMetadataList : ScriptableObject
    {
        [InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public List<PresetColorMetadata> Items;
    }
}
