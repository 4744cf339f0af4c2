/*
 * Asset, created from the Metadata menu, that describes one die type. It holds the type's group, a
 * reference to its UI button sprite and a reference to its pattern prefab.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.Die
{
    [CreateAssetMenu(fileName = "Die", menuName = "Metadata/DieMetadata")]
    public class DieMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this die")]
        public DieType DieType;

        [Tooltip("Dice group this die belongs to")]
        public DiceGroupCode DiceGroup;

        [Tooltip("Resource reference of the sprite to display in the UI")]
        public TextureReference ButtonSpriteRef;

        [Tooltip("Resource reference of the die pattern prefab")]
        public GameObjectReference DiePatternPrefabRef;
    }
}
