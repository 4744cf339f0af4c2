/*
 * Clones a sound list prefab into the scene with Unity's Instantiate.
 */
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Audio
{
    public class SoundListFactory
    {
        public SoundList Create(SoundList prefab)
        {
            return MonoBehaviour.Instantiate(prefab);
        }
    }
}
