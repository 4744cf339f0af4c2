/*
 * Editor-created asset describing one die result: its key, the path of its UI sprite, and whether
 * that result lets a die explode, which DieResultMetadataProvider.IsExplodable reads.
 */
using Assets.DiceApp.Scripts.Domain.DieResult;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieResult
{
    [CreateAssetMenu(fileName = "Die", menuName = "Metadata/DieResultMetadata")]
    public class DieResultMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this die result")]
        public DieResultType DieResultType;

        [Tooltip("Resource reference of the sprite to display in the UI")]
        public TextureReference ButtonSpriteRef;

        [Tooltip("A flag indicating dice should be considered explodable when this result is on the topmost face")]
        public bool IsExplodable;
    }
}
