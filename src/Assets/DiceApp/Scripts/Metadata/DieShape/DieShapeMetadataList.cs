/*
 * Editor-created asset holding the die shape entries that DieShapeMetadataProvider searches by
 * shape type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieShape
{
    [CreateAssetMenu(fileName = "DieShapeMetadataList", menuName = "Metadata/DieShapeMetadataList")]
    public class DieShapeMetadataList : ScriptableObject
    {
        public List<DieShapeMetadata> Items;
    }
}
