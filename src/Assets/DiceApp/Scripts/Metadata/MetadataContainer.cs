/*
 * Root metadata asset that gathers the seven metadata lists in one place. Every metadata provider
 * reaches its list through MetadataContainerProvider and one of these fields. The Odin TabGroup
 * and InlineEditor attributes only change the inspector: each referenced list asset is shown
 * expanded on its own tab, so all metadata can be edited from this single asset.
 */
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.DieResult;
using Assets.DiceApp.Scripts.Metadata.DieShape;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata
{
    [CreateAssetMenu(fileName = "Metadata", menuName = "Metadata/Metadata")]
    public class MetadataContainer : ScriptableObject
    {
        /// <summary>
        /// Each field references a separate list asset. If a field is left unassigned, the matching
        /// provider throws NullReferenceException when it reads Items.
        /// </summary>
        [TabGroup("Games"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public GameMetadataList GameMetadataList;

        [TabGroup("Dice"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public DieMetadataList DieMetadataList;

        [TabGroup("DieShapes"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public DieShapeMetadataList DieShapeMetadataList;

        [TabGroup("Results"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public DieResultMetadataList DieResultMetadataList;

        [TabGroup("PresetColors"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public PresetColorMetadataList PresetColorMetadataList;

        [TabGroup("SoundPacks"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public SoundPackMetadataList SoundPackMetadataList;

        [TabGroup("Wallpapers"), InlineEditor(InlineEditorModes.GUIOnly, Expanded = true)]
        public WallpaperMetadataList WallpaperMetadataList;
    }
}
