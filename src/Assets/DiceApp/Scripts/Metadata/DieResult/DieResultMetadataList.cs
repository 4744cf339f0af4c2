/*
 * Editor-created asset holding the die result entries that DieResultMetadataProvider searches by
 * result type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieResult
{
    [CreateAssetMenu(fileName = "DieResultMetadataList", menuName = "Metadata/DieResultMetadataList")]
    public class DieResultMetadataList : ScriptableObject
    {
        public List<DieResultMetadata> Items;
    }
}
