/*
 * Loads every MetadataContainer at Resources path Metadata/Metadata and returns the first one,
 * throwing InvalidOperationException if there are none.
 */
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata
{
    public class MetadataContainerProvider
    {
        public MetadataContainer GetMetadata()
        {
            return Resources.LoadAll<MetadataContainer>("Metadata/Metadata").First();
        }
    }
}
