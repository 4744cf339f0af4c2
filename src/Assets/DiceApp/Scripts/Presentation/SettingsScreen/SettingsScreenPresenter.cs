/*
 * Connects the settings window's toggles and sliders to the stored preferences. Values are read
 * into the controls when the window starts opening. They are written back, saved and announced
 * through a signal after a toggle change, at the end of a slider drag and when the window starts
 * closing. A loading flag turns the change handlers into no-ops while the controls are being
 * filled from preferences. In Unity, assigning Toggle.isOn or Slider.value from code raises the
 * control's value-changed event. If that event reaches a handler here, it would otherwise save
 * half-loaded values and play the toggle sound. Every frame, each slider's enabled or disabled
 * icon is shown according to whether its value is above zero.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Utility;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.SettingsScreen
{
    [RequireComponent(typeof(Window))]
    public class SettingsScreenPresenter : MonoBehaviour
    {
        public Toggle ShowPresetsToggle;
        public Toggle ShowResultsToggle;
        public Toggle UseRadialMenuToggle;
        public Toggle AutoHideRadialMenuToggle;
        public Slider ShakeSensativitySlider;
        public Slider VolumeSlider;
        public Toggle GenesysAddSuccessForTriumphToggle;
        public Toggle GenesysAddFailureForDespairToggle;
        public Toggle GenesysSubtractFailuresToggle;
        public Toggle GenesysSubtractThreatsToggle;
        
        public Image ShakeSensitivityEnabledImage;
        public Image ShakeSensitivityDisabledImage;
        public Image VolumeEnabledImage;
        public Image VolumeDisabledImage;

        [EnumMenu] public SoundCode ShowSound;
        [EnumMenu] public SoundCode HideSound;
        [EnumMenu] public SoundCode ChangeToggleSound;

        private PreferencesService preferences;
        private NavigationService navigation;
        private Signal settingsChangedSignal;
        private AudioPlayer audioPlayer;
        /// <summary>
        /// True only while LoadFromPreferences is assigning controls. Both change handlers return
        /// early while it is set.
        /// </summary>
        private bool isLoadingPreferences;

        public void Construct(NavigationService navigation, AudioPlayer audioPlayer, PreferencesService preferences, Signal settingsChangedSignal)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.settingsChangedSignal = settingsChangedSignal;
        }

        /// <summary>
        /// Recomputed every frame, so the icons follow a slider while it is being dragged, before
        /// anything is saved. Exactly 0 counts as disabled. For example, volume 0 shows
        /// VolumeDisabledImage and 0.01 shows VolumeEnabledImage.
        /// </summary>
        public void Update()
        {
            bool shakeSensitivityIsEnabled = ShakeSensativitySlider.value > 0;

            ShakeSensitivityEnabledImage.gameObject.SetActive(shakeSensitivityIsEnabled);
            ShakeSensitivityDisabledImage.gameObject.SetActive(!shakeSensitivityIsEnabled);

            bool volumeIsEnabled = VolumeSlider.value > 0;

            VolumeEnabledImage.gameObject.SetActive(volumeIsEnabled);
            VolumeDisabledImage.gameObject.SetActive(!volumeIsEnabled);
        }

        public void OnBackButtonPressed()
        {
            navigation.NavigateBack();
        }

        public void OnClickUpButton()
        {
            navigation.NavigateUp();
        }

        public void OnToggleValueChanged()
        {
            if (isLoadingPreferences) { return; }

            SaveToPreferences();
            audioPlayer.PlaySound(ChangeToggleSound);
        }

        /// <summary>
        /// Saves every control, not just the slider. It plays the same sound as a toggle change.
        /// </summary>
        public void OnSliderEndDrag()
        {
            if (isLoadingPreferences) { return; }

            SaveToPreferences();
            audioPlayer.PlaySound(ChangeToggleSound);
        }

        /// <summary>
        /// The show sound plays before the controls are filled. The load runs on every opening, so
        /// the controls match the stored values each time the window appears.
        /// </summary>
        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            LoadFromPreferences();
        }

        /// <summary>
        /// Saves again even if nothing changed, so settingsChangedSignal fires on every close.
        /// </summary>
        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
            SaveToPreferences();
        }

        private void LoadFromPreferences()
        {
            // The flag must be set before the first assignment and cleared after the last. A
            // control assigned outside that span could trigger a save while the others still hold
            // old values.
            isLoadingPreferences = true;

            ShowPresetsToggle.isOn = preferences.GetPresetsAreVisible();
            ShowResultsToggle.isOn = preferences.GetResultsAreVisible();
            UseRadialMenuToggle.isOn = preferences.GetRadialMenuIsEnabled();
            AutoHideRadialMenuToggle.isOn = preferences.GetAutoHideRadialMenuIsEnabled();
            ShakeSensativitySlider.value = preferences.GetShakeSensativity();
            VolumeSlider.value = preferences.GetVolume();
            GenesysAddSuccessForTriumphToggle.isOn = preferences.GetGenesysAddSuccessForTriumph();
            GenesysAddFailureForDespairToggle.isOn = preferences.GetGenesysAddFailureForDespair();
            GenesysSubtractFailuresToggle.isOn = preferences.GetGenesysSubtractFailures();
            GenesysSubtractThreatsToggle.isOn = preferences.GetGenesysSubtractThreats();

            isLoadingPreferences = false;
        }

        /// <summary>
        /// Writes all ten controls rather than only the one that changed, then calls Save. The
        /// signal fires only after Save has been called.
        /// </summary>
        private void SaveToPreferences()
        {
            preferences.SetPresetsAreVisible(ShowPresetsToggle.isOn);
            preferences.SetResultsAreVisible(ShowResultsToggle.isOn);
            preferences.SetRadialMenuIsEnabled(UseRadialMenuToggle.isOn);
            preferences.SetAutoHideRadialMenuIsEnabled(AutoHideRadialMenuToggle.isOn);
            preferences.SetShakeSensativity(ShakeSensativitySlider.value);
            preferences.SetVolume(VolumeSlider.value);
            preferences.SetGenesysAddSuccessForTriumph(GenesysAddSuccessForTriumphToggle.isOn);
            preferences.SetGenesysAddFailureForDespair(GenesysAddFailureForDespairToggle.isOn);
            preferences.SetGenesysSubtractFailures(GenesysSubtractFailuresToggle.isOn);
            preferences.SetGenesysSubtractThreats(GenesysSubtractThreatsToggle.isOn);
            preferences.Save();

            settingsChangedSignal.Fire();
        }
    }
}
