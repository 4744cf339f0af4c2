/*
 * Editor-created asset for one wallpaper: its key, its display name, and two Resources paths, one
 * for the wallpaper texture itself and one for its UI button sprite.
 */
using Assets.DiceApp.Scripts.Presentation.Table;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Wallpaper
{
    [CreateAssetMenu(fileName = "Wallpaper", menuName = "Metadata/WallpaperMetadata")]
    public class WallpaperMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this wallpaper")]
        public WallpaperCode Code;

        [Tooltip("Resource reference for the wallpaper texture")]
        public TextureReference TextureRef;

        [Tooltip("Resource reference for the button to display in the UI")]
        public TextureReference ButtonSpriteRef;

        [Tooltip("Name of the wallpaper to display in the UI")]
        public string Name;
    }
}
