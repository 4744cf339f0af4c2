/*
 * Editor-created asset holding the sound pack entries that SoundPackMetadataProvider searches by
 * code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.SoundPack
{
    [CreateAssetMenu(fileName = "SoundPackMetadataList", menuName = "Metadata/SoundPackMetadataList")]
    public class SoundPackMetadataList : ScriptableObject
    {
        public List<SoundPackMetadata> Items;
    }
}
