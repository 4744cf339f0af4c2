/*
 * Lists wallpapers and their codes from the shared metadata container, and finds a wallpaper by
 * code, throwing ArgumentException when none matches.
 */
using Assets.DiceApp.Scripts.Presentation.Table;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Wallpaper
{
    public class WallpaperMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public WallpaperMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public IEnumerable<WallpaperMetadata> GetMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .WallpaperMetadataList.Items;
        }

        public IEnumerable<WallpaperCode> GetWallpaperCodes()
        {
            return GetMetadatas().Select(metadata => metadata.Code);
        }

        public WallpaperMetadata GetMetadataFor(WallpaperCode code)
        {
            var metadata = GetMetadataInternal(code);
            if (metadata == null)
            {
                throw new ArgumentException($"No metadata found for wallpaper code {code}");
            }
            return metadata;
        }

        private WallpaperMetadata GetMetadataInternal(WallpaperCode code)
        {
            // The first wallpaper in list order wins for a repeated code, and null signals no
            // match to GetMetadataFor.
            var wallpaperMetadata = GetMetadatas().FirstOrDefault(metadata => metadata.Code == code);
            return wallpaperMetadata;
        }
    }
}
