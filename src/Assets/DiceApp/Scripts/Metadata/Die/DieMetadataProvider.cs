/*
 * Looks up die metadata by die type and loads the button sprite and die pattern that each entry
 * points to through Resources. Every query asks MetadataContainerProvider for the container again
 * instead of caching entries. GetMetadataFor is the one lookup the other methods share, and it
 * throws ArgumentException when no entry matches.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Die;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Die
{
    public class DieMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public DieMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public Sprite GetSpriteFor(DieType dieType)
        {
            var metadata = GetMetadataFor(dieType);
            // Resources.Load returns null when no Sprite exists at the path, and that null goes
            // straight back to the caller.
            return Resources.Load<Sprite>(metadata.ButtonSpriteRef.ResourcePath);
        }

        public DiePattern GetDiePatternFor(DieType dieType)
        {
            var metadata = GetMetadataFor(dieType);
            return Resources.Load<DiePattern>(metadata.DiePatternPrefabRef.ResourcePath);
        }

        public IEnumerable<DieType> GetDieTypes()
        {
            // Types come out in asset list order, one per entry, so a type listed twice appears
            // twice.
            return GetDieMetadatas().Select(metadata => metadata.DieType);
        }

        public DieMetadata GetMetadataFor(DieType dieType)
        {
            // The first entry in list order wins, so a later entry with the same die type is never
            // returned.
            var dieMetadata = GetDieMetadatas().FirstOrDefault(metadata => metadata.DieType == dieType);
            if (dieMetadata == null)
            {
                throw new ArgumentException($"No die metadata found for die type {dieType}");
            }
            return dieMetadata;
        }

        public IEnumerable<DieMetadata> GetDieMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .DieMetadataList
                .Items;
        }
    }
}
