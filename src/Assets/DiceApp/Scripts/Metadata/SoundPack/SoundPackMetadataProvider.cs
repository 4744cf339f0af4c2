/*
 * Lists sound packs and their codes from the shared metadata container, and finds a pack by code,
 * throwing ArgumentException when none matches.
 */
using Assets.DiceApp.Scripts.Presentation.Audio;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.SoundPack
{
    public class SoundPackMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public SoundPackMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public IEnumerable<SoundPackMetadata> GetMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .SoundPackMetadataList.Items;
        }

        public IEnumerable<SoundPackCode> GetSoundPackCodes()
        {
            return GetMetadatas().Select(metadata => metadata.Code);
        }

        public SoundPackMetadata GetMetadataFor(SoundPackCode code)
        {
            var metadata = GetMetadataInternal(code);
            if (metadata == null)
            {
                throw new ArgumentException($"No metadata found for sound pack code {code}");
            }
            return metadata;
        }

        private SoundPackMetadata GetMetadataInternal(SoundPackCode code)
        {
            // The first pack in list order wins for a repeated code, and null signals no match to
            // GetMetadataFor.
            var soundPackMetadata = GetMetadatas().FirstOrDefault(metadata => metadata.Code == code);
            return soundPackMetadata;
        }
    }
}
