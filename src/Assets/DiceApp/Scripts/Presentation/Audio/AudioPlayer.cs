/*
 * Plays game sounds through MasterAudio and keeps the scene's SoundList objects matched to the
 * current game's sound pack. Construct must run before Awake, since Awake reads the volume and the
 * pack from preferences. Each reload destroys held sound lists whose resource path the pack no
 * longer names. It then instantiates those the pack names but lacks, so lists shared between packs
 * survive a switch.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Metadata;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Audio
{
    public class AudioPlayer : MonoBehaviour, IAudioPlayer
    {
        public const string RemappingSoundGroupName = "[SoundCode]";
        private SoundPackMetadataProvider soundPackMetadataProvider;
        private SoundListFactory soundListFactory;
        private PreferencesService preferences;
        private List<SoundListHandle> soundListHandles = new List<SoundListHandle>();
        private SoundPackMetadata currentSoundPackMetadata;

        public void Construct
        (
            SoundListFactory soundListFactory,
            PreferencesService preferences,
            SoundPackMetadataProvider soundPackMetadataProvider
        )
        {
            this.soundListFactory = soundListFactory;
            this.preferences = preferences;
            this.soundPackMetadataProvider = soundPackMetadataProvider;
        }

        /// <summary>
        /// Only logs until a pack's metadata has been found. Otherwise the sound code is mapped to
        /// that pack's sound group name and played without keeping a handle.
        /// </summary>
        public void PlaySound(SoundCode soundCode)
        {
            if (currentSoundPackMetadata == null)
            {
                Debug.Log("currentSoundPackMetadata == null");
                return;
            }
            var key = currentSoundPackMetadata.GetSoundGroupNameFor(soundCode);
            MasterAudio.PlaySoundAndForget(key);
        }

        public void Awake()
        {
            GrabExistingSoundList();
            UpdateVolume();
            ReloadSoundPack();
        }

        private void GrabExistingSoundList()
        {
            // Lists already in the scene get an empty resource path, so the first reload destroys
            // them unless the pack names a prefab with an empty path.
            var existingSoundLists = FindObjectsOfType<SoundList>();
            foreach (var existingSoundList in existingSoundLists)
            {
                soundListHandles.Add(new SoundListHandle
                {
                    SoundList = existingSoundList,
                    ResourcePath = string.Empty
                });
            }
        }

        public void OnSoundPackChanged()
        {
            ReloadSoundPack();
        }

        /// <summary>
        /// The sound pack is stored per game, so a game change can change the pack.
        /// </summary>
        public void OnGameChanged()
        {
            ReloadSoundPack();
        }

        public void OnSettingsChanged()
        {
            UpdateVolume();
        }

        private void ReloadSoundPack()
        {
            currentSoundPackMetadata = soundPackMetadataProvider.GetMetadataFor(preferences.GetCurrentGameSoundPack());

            DestroyUnnecessarySoundLists();
            CreateNecessarySoundLists();
        }

        private void DestroyUnnecessarySoundLists()
        {
            // Iterates over a copy because removing from the list inside its own foreach would
            // throw. With no metadata, every list is destroyed.
            var currentlyActiveSoundListHandlesCopy = soundListHandles.ToList();
            foreach (var soundListHandle in currentlyActiveSoundListHandlesCopy)
            {
                if (currentSoundPackMetadata == null
                    || currentSoundPackMetadata.SoundListPrefabRefs.All(reference => reference.ResourcePath != soundListHandle.ResourcePath))
                {
                    Destroy(soundListHandle.SoundList.gameObject);
                    soundListHandles.Remove(soundListHandle);
                }
            }
        }

        private void CreateNecessarySoundLists()
        {
            if (currentSoundPackMetadata == null)
            {
                return;
            }

            foreach (var soundListRef in currentSoundPackMetadata.SoundListPrefabRefs)
            {
                // Example: moving from a pack with prefabs x and y to one with y and z destroys x,
                // keeps y, and loads and instantiates only z.
                if (soundListHandles
                    .All(soundListHandle => soundListHandle.ResourcePath != soundListRef.ResourcePath))
                {
                    var loaded = Resources.Load<SoundList>(soundListRef.ResourcePath);
                    var instantiated = soundListFactory.Create(loaded);
                    soundListHandles.Add(new SoundListHandle
                    {
                        SoundList = instantiated,
                        ResourcePath = soundListRef.ResourcePath
                    });
                }
            }
        }

        private void UpdateVolume()
        {
            MasterAudio.MasterVolumeLevel = preferences.GetVolume();
        }

        /// <summary>
        /// Pairs an instantiated list with the resource path it came from; the path is the key
        /// matched against the pack's prefab references.
        /// </summary>
        private class SoundListHandle
        {
            public SoundList SoundList;
            public string ResourcePath;
        }
    }
}
