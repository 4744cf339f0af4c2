/*
 * Editor-created asset tying a die shape type to the resource path of the prefab that
 * DieShapeMetadataProvider loads as a DieShape.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.DieShape
{
    [CreateAssetMenu(fileName = "DieShape", menuName = "Metadata/DieShapeMetadata")]
    public class DieShapeMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this die shape")]
        public DieShapeType DieShapeType;

        [Tooltip("Resource reference of the prefab to spawn in the dice roller")]
        public GameObjectReference DieShapePrefabRef;
    }
}
