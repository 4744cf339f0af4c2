/*
 * Looks up preset color entries in the shared metadata container by their key, and exposes the
 * list of keys and each key's display color. The two single-entry lookups fail differently on an
 * unknown key: GetMetadataFor throws ArgumentException through the null-returning private lookup,
 * while GetColorFor relies on LINQ First.
 */
using Assets.DiceApp.Scripts.Preferences;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.PresetColor
{
    public class PresetColorMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public PresetColorMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public PresetColorMetadata GetMetadataFor(Preferences.PresetColor presetColor)
        {
            var metadata = GetMetadataInternal(presetColor);
            if (metadata == null)
            {
                throw new ArgumentException($"No preset color metadata found for preset color {presetColor}");
            }
            return metadata;
        }

        public IEnumerable<PresetColorMetadata> GetMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .PresetColorMetadataList.Items;
        }

        public IEnumerable<Preferences.PresetColor> GetPresetColors()
        {
            // Keys come out in list order, one per entry.
            return GetMetadatas().Select(metadata => metadata.PresetColor);
        }

        public Color GetColorFor(Preferences.PresetColor presetColor)
        {
            // Because this uses First, an unknown preset color throws InvalidOperationException
            // rather than the ArgumentException that GetMetadataFor raises.
            return GetMetadatas().First(metadata => metadata.PresetColor == presetColor).Color;
        }

        private PresetColorMetadata GetMetadataInternal(Preferences.PresetColor presetColor)
        {
            // The first entry in list order wins for a repeated key, and null means no match.
            var presetColorMetadata = GetMetadatas().FirstOrDefault(metadata => metadata.PresetColor == presetColor);
            return presetColorMetadata;
        }
    }
}
