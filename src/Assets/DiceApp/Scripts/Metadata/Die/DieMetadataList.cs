/*
 * Editor-created asset that holds the die metadata entries, which DieMetadataProvider reads and
 * searches by die type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Die
{
    [CreateAssetMenu(fileName = "DieMetadataList", menuName = "Metadata/DieMetadataList")]
    public class DieMetadataList : ScriptableObject
    {
        public List<DieMetadata> Items;
    }
}
