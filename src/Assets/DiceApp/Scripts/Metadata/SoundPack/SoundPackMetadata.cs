/*
 * Describes a sound pack: its key, display name and button sprite, the sound list prefabs it
 * needs, and a mapping from sound codes to MasterAudio sound group names. A mapping whose group
 * equals AudioPlayer.RemappingSoundGroupName borrows the group of another sound code.
 * GetSoundGroupNameFor resolves that borrowing one level deep.
 */
using Assets.DiceApp.Scripts.Presentation.Audio;
using DarkTonic.MasterAudio;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Metadata.SoundPack
{
    [Serializable]
    public class SoundMapping
    {
        [DisplayAsString]
        [HideLabel]
        [HorizontalGroup]
        public SoundCode SoundCode;

        [SoundGroup]
        [Tooltip("Name of a MasterAudio sound group to play for the given sound code")]
        [HorizontalGroup]
        public string SoundGroup;

        /// <summary>
        /// Read only when SoundGroup holds AudioPlayer.RemappingSoundGroupName.
        /// </summary>
        [Tooltip("Play the sound group that is mapped to the target sound code instead")]
        [HideLabel]
        [HorizontalGroup]
        public SoundCode TargetSoundCode;
    }

    [CreateAssetMenu(fileName = "SoundPack", menuName = "Metadata/SoundPackMetadata")]
    public class SoundPackMetadata : ScriptableObject
    {
        [Tooltip("Primary key for referencing this sound pack")]
        public SoundPackCode Code;

        [Tooltip("Name of the sound pack to display in the UI")]
        public string Name;

        [Tooltip("Resource reference for the button to display in the UI")]
        public TextureReference ButtonSpriteRef;

        [Tooltip("List of resource references for the required sound lists")]
        public List<GameObjectReference> SoundListPrefabRefs;

        [Tooltip("List of sound mappings")]
        [ListDrawerSettings(DraggableItems = false)]
        public List<SoundMapping> Sounds;

        public string GetSoundGroupNameFor(SoundCode soundCode)
        {
            // The first mapping for the code wins, and a code with no mapping makes the method
            // return null.
            var mapping = Sounds.FirstOrDefault(m => m.SoundCode == soundCode);
            if (mapping != null)
            {
                if (mapping.SoundGroup == AudioPlayer.RemappingSoundGroupName)
                {
                    // The redirect is followed only once. For example, if code A is remapped to B
                    // and B has group "Roll", the result is "Roll". If B is itself remapped, B's
                    // group, which is the marker name, is returned unchanged.
                    var targetMapping = Sounds.FirstOrDefault(m => m.SoundCode == mapping.TargetSoundCode);
                    if (targetMapping != null)
                    {
                        return targetMapping.SoundGroup;
                    }
                }
                // Reached for a plain mapping, or for a remap whose target code has no mapping. In
                // the second case the marker name itself is returned.
                return mapping.SoundGroup;
            }

            return null;
        }
    }
}
