/*
 * Editor-created asset holding the game entries that GameMetadataProvider searches by game code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Game
{
    [CreateAssetMenu(fileName = "GameMetadataList", menuName = "Metadata/GameMetadataList")]
    public class GameMetadataList : ScriptableObject
    {
        public List<GameMetadata> Items;
    }
}
