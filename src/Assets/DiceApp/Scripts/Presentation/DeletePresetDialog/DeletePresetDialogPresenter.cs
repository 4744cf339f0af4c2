/*
 * Confirms and deletes one preset of the current game. OnPresetSelected must run first: it stores
 * the preset name and writes the question, and DeletePreset later removes that stored name.
 * Deleting removes the preset, saves preferences and fires presetsChangedSignal, then the dialog
 * navigates up. Only Cancel and Delete play a sound; Back and the scrim close silently.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.DeletePresetDialog
{
    [RequireComponent(typeof(Window))]
    public class DeletePresetDialogPresenter : MonoBehaviour
    {
        /// <summary>
        /// Example: a preset named "Fire" gives "Delete preset Fire?".
        /// </summary>
        public const string MessageFormat = "Delete preset {0}?";
        
        public Text MessageText;

        [EnumMenu]
        public SoundCode ShowSound;

        [EnumMenu]
        public SoundCode HideSound;

        [EnumMenu]
        public SoundCode DeletePresetSound;

        private PreferencesService preferences;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;
        private Signal presetsChangedSignal;
        /// <summary>
        /// Set only by OnPresetSelected; null until then, and that value is what DeletePreset would
        /// pass on.
        /// </summary>
        private string presetName;

        public void Construct(
            NavigationService navigation, AudioPlayer audioPlayer, PreferencesService preferences,
            Signal presetsChangedSignal)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.presetsChangedSignal = presetsChangedSignal;
        }

        public void OnPresetSelected(string presetName)
        {
            this.presetName = presetName;
            MessageText.text = string.Format(MessageFormat, presetName);
        }
        
        public void OnBackButtonPressed()
        {
            // Unlike Cancel, Back and the scrim play no hide sound.
            navigation.NavigateBack();
        }

        public void OnClickScrim()
        {
            navigation.NavigateUp();
        }

        public void OnClickCancelButton()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnClickDeleteButton()
        {
            // The delete sound plays before the preset is removed, and the dialog closes only
            // after removal, saving and the signal.
            audioPlayer.PlaySound(DeletePresetSound);
            DeletePreset();
            navigation.NavigateUp();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }

        private void DeletePreset()
        {
            preferences.RemoveCurrentGamePreset(presetName);
            // Saving before firing the signal means listeners react after the removal has been
            // persisted.
            preferences.Save();
            presetsChangedSignal.Fire();
        }
    }
}
