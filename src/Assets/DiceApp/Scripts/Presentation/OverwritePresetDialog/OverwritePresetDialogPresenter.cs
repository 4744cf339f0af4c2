/*
 * Confirmation dialog asking whether to replace an existing preset. OnPresetSelected fills the
 * message with the preset name. Confirm closes the dialog and then fires the injected signal.
 * Cancel, scrim and back close it with the hide sound and fire nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;

namespace Assets.DiceApp.Scripts.Presentation.OverwritePresetDialog
{
    [RequireComponent(typeof(Window))]
    public class OverwritePresetDialogPresenter : MonoBehaviour
    {
        /// <summary>
        /// {0} is replaced by the preset name; a format with unmatched braces makes string.Format
        /// throw.
        /// </summary>
        public string MessageFormat = "Overwrite existing preset {0}?";
        public Text MessageText;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;

        private NavigationService navigation;
        private AudioPlayer audioPlayer;

        private Signal overwritePresetSignal;

        public void Construct(
            NavigationService navigation,
            AudioPlayer audioPlayer,
            Signal overwritePresetSignal)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.overwritePresetSignal = overwritePresetSignal;
        }

        public void OnPresetSelected(string presetName)
        {
            // Must be called before or while the dialog shows, or the text keeps the previous
            // preset's name.
            MessageText.text = string.Format(MessageFormat, presetName);
        }

        public void OnBackButtonPressed()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateBack();
        }

        public void OnClickScrim()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnClickCancelButton()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnClickConfirmButton()
        {
            // The dialog is closed before the signal fires, and no hide sound plays on this path.
            navigation.NavigateUp();
            OverwritePreset();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }

        private void OverwritePreset()
        {
            overwritePresetSignal.Fire();
        }
    }
}
