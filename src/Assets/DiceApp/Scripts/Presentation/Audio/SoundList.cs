/*
 * Marker component; Unity adds a DynamicSoundGroupCreator wherever it is attached.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Audio
{
    [RequireComponent(typeof(DynamicSoundGroupCreator))]
    public class SoundList : MonoBehaviour
    {
    }
}
