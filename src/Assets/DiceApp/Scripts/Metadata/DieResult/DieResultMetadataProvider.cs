/*
 * Answers questions about die results by searching the result list inside the shared metadata
 * container. It lists result types, loads a result's button sprite through Resources, and tells
 * whether a result is explodable. All lookups go through the private GetResultMetadataFor, which
 * returns null on a miss, and each public method decides for itself how to treat that miss.
 */
using Assets.DiceApp.Scripts.Domain.DieResult;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieResult
{
    public class DieResultMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public DieResultMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public Sprite GetSpriteFor(DieResultType dieResultType)
        {
            var metadata = GetResultMetadataFor(dieResultType);
            // For sprites a missing entry is an error, unlike IsExplodable, which quietly answers
            // false.
            if (metadata == null)
            {
                throw new ArgumentException($"No die result metadata found for die result type {dieResultType}");
            }
            return Resources.Load<Sprite>(metadata.ButtonSpriteRef.ResourcePath);
        }

        public IEnumerable<DieResultType> GetDieResultTypes()
        {
            return GetResultMetadatas().Select(metadata => metadata.DieResultType);
        }

        public bool IsExplodable(DieResultType dieResultType)
        {
            var metadata = GetResultMetadataFor(dieResultType);
            // An unknown result type counts as not explodable rather than throwing.
            return metadata != null && metadata.IsExplodable;
        }

        private DieResultMetadata GetResultMetadataFor(DieResultType dieResultType)
        {
            // The first match in list order is used, and any duplicate key after it is ignored.
            var dieResultMetadata = GetResultMetadatas().FirstOrDefault(metadata => metadata.DieResultType == dieResultType);
            return dieResultMetadata;
        }

        private IEnumerable<DieResultMetadata> GetResultMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .DieResultMetadataList
                .Items;
        }
    }
}
