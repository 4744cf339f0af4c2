/*
 * Runs the screen where the player picks the current game's sound pack from a ToggleGroup of
 * toggles. Opening plays a sound, builds one toggle per sound pack code and turns on the toggle
 * matching the stored sound pack. Any toggle change stores the first toggle that is on as the
 * sound pack, saves preferences and fires soundPackChangedSignal. Closing plays a sound and then
 * destroys the toggles; the toggles list mirrors what was created and is what the load and save
 * steps search.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseSoundPackScreen
{
    [RequireComponent(typeof(Window))]
    public class ChooseSoundPackScreenPresenter : MonoBehaviour
    {
        /// <summary>
        /// Shared by every toggle so the group keeps at most one sound pack selected.
        /// </summary>
        public ToggleGroup ToggleGroup;
        public Transform ContentTransform;
        
        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;
        [EnumMenu]
        public SoundCode ChangeToggleSound;

        private PreferencesService preferences;
        private NavigationService navigation;
        private Signal soundPackChangedSignal;
        private AudioPlayer audioPlayer;
        private SoundPackToggleFactory soundPackToggleFactory;
        private SoundPackMetadataProvider soundPackMetadataProvider;
        /// <summary>
        /// Filled by CreateToggles and emptied by DestroyToggles; load and save search only this
        /// list, not ContentTransform.
        /// </summary>
        private List<SoundPackTogglePresenter> toggles = new List<SoundPackTogglePresenter>();

        public void Construct(
                NavigationService navigation,
                AudioPlayer audioPlayer,
                PreferencesService preferences,
                Signal soundPackChangedSignal,
                SoundPackToggleFactory soundPackToggleFactory,
                SoundPackMetadataProvider soundPackMetadataProvider)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.soundPackChangedSignal = soundPackChangedSignal;
            this.soundPackToggleFactory = soundPackToggleFactory;
            this.soundPackMetadataProvider = soundPackMetadataProvider;
        }

        public void OnBackButtonPressed()
        {
            navigation.NavigateBack();
        }

        public void OnClickUpButton()
        {
            navigation.NavigateUp();
        }

        /// <summary>
        /// Both arguments are ignored; the stored value comes from the toggles' current state.
        /// </summary>
        public void OnToggleValueChanged(SoundPackCode soundPackCode, bool value)
        {
            SaveToPreferences();
            audioPlayer.PlaySound(ChangeToggleSound);
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            // Toggles must exist before LoadFromPreferences, which looks them up in the list.
            CreateToggles();
            LoadFromPreferences();
        }

        public void OnWindowClosed()
        {
            DestroyToggles();
        }

        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        private void CreateToggles()
        {
            IEnumerable<SoundPackCode> soundPackCodes = soundPackMetadataProvider.GetSoundPackCodes();
            foreach (SoundPackCode packCode in soundPackCodes)
            {
                SoundPackTogglePresenter toggle = soundPackToggleFactory.Create(ToggleGroup, packCode, OnToggleValueChanged);
                toggle.transform.SetParent(ContentTransform, false);
                toggles.Add(toggle);
            }
        }

        private void DestroyToggles()
        {
            // Iterates a copy because the loop removes entries from toggles.
            foreach (SoundPackTogglePresenter toggle in toggles.ToList())
            {
                toggles.Remove(toggle);
                Destroy(toggle.gameObject);
            }
        }

        private void LoadFromPreferences()
        {
            SoundPackCode code = preferences.GetCurrentGameSoundPack();
            // If no toggle matches the stored code, none is switched on here.
            SoundPackTogglePresenter togglePresenter = toggles.FirstOrDefault(toggle => toggle.SoundPackCode == code);
            if (togglePresenter != null)
            {
                togglePresenter.SetIsOn(true);
            }
        }

        private void SaveToPreferences()
        {
            // Picks the first toggle in creation order whose isOn is true; when none is on,
            // nothing is stored and no signal fires.
            SoundPackTogglePresenter presenter = toggles.FirstOrDefault(toggle => toggle.Toggle.isOn);
            if (presenter != null)
            {
                preferences.SetCurrentGameSoundPack(presenter.SoundPackCode);
                preferences.Save();
                soundPackChangedSignal.Fire();
            }
        }
    }
}
