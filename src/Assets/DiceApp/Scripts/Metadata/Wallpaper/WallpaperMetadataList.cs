/*
 * Editor-created asset holding the wallpaper entries that WallpaperMetadataProvider searches by
 * code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Wallpaper
{
    [CreateAssetMenu(fileName = "WallpaperMetadataList", menuName = "Metadata/WallpaperMetadataList")]
    public class WallpaperMetadataList : ScriptableObject
    {
        public List<WallpaperMetadata> Items;
    }
}
