/*
 * Maps die shape types to their prefabs and lists the configured shape types, reading the shape
 * list from the shared metadata container on every call. GetDieShapeFor throws ArgumentException
 * when no entry matches. Otherwise it loads the entry's prefab path through Resources as a
 * DieShape.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieShape
{
    public class DieShapeMetadataProvider
    {
        private readonly MetadataContainerProvider metadataContainerProvider;

        public DieShapeMetadataProvider(MetadataContainerProvider metadataContainerProvider)
        {
            this.metadataContainerProvider = metadataContainerProvider;
        }

        public Domain.Die.DieShape GetDieShapeFor(DieShapeType dieShapeType)
        {
            var metadata = GetDieMetadataFor(dieShapeType);
            if (metadata == null)
            {
                throw new ArgumentException($"No metadata found for die shape type {dieShapeType}");
            }
            // Resources.Load yields null if the path holds no asset of this type.
            return Resources.Load<Domain.Die.DieShape>(metadata.DieShapePrefabRef.ResourcePath);
        }

        public IEnumerable<DieShapeType> GetDieTypes()
        {
            // Returns shape types, not die types: one per entry, in list order, duplicates
            // included.
            return GetDieShapeMetadatas().Select(metadata => metadata.DieShapeType);
        }

        private DieShapeMetadata GetDieMetadataFor(DieShapeType dieShapeType)
        {
            // The first entry in list order wins for a repeated shape type.
            var dieShapeMetadata = GetDieShapeMetadatas().FirstOrDefault(metadata => metadata.DieShapeType == dieShapeType);
            return dieShapeMetadata;
        }

        public IEnumerable<DieShapeMetadata> GetDieShapeMetadatas()
        {
            return metadataContainerProvider
                .GetMetadata()
                .DieShapeMetadataList
                .Items;
        }
    }
}
