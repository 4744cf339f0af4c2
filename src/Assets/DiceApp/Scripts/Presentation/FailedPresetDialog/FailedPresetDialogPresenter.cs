/*
 * Drives the dialog shown when a preset cannot be created: it writes a message for the validation
 * result and plays sounds as the window opens and as it is dismissed. NavigationService and
 * AudioPlayer come from Construct, which must run before any handler. The back button leaves
 * through NavigateBack and a click anywhere leaves through NavigateUp; both play the hide sound
 * before navigating.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.FailedPresetDialog
{
    [RequireComponent(typeof(Window))]
    public class FailedPresetDialogPresenter : MonoBehaviour
    {
        public Text MessageText;

        [EnumMenu]
        public SoundCode ShowSound;

        [EnumMenu]
        public SoundCode HideSound;

        private NavigationService navigation;
        private AudioPlayer audioPlayer;

        public void Construct(NavigationService navigation, AudioPlayer audioPlayer)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
        }

        /// <summary>
        /// Only sets the text; it does not open the window.
        /// </summary>
        public void OnFailedToCreatePreset(PresetValidationResult validationResult)
        {
            MessageText.text = GetMessageFor(validationResult);
        }

        public void OnBackButtonPressed()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateBack();
        }

        /// <summary>
        /// Plays the hide sound here rather than in a window-closing handler, so closing the window
        /// by other means is silent.
        /// </summary>
        public void OnClickAnywhere()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }

        /// <summary>
        /// Maps each failing result to its text; a \n in a message breaks it onto a second line.
        /// </summary>
        private static string GetMessageFor(PresetValidationResult validationResult)
        {
            switch (validationResult)
            {
                case PresetValidationResult.NoAvailablePresets:
                    return "No more presets can be created.\nDelete a preset first.";
                case PresetValidationResult.NameIsEmpty:
                    return "The preset needs a name.";
                case PresetValidationResult.NameIsTooLong:
                    return "The preset's name is too long.";
                case PresetValidationResult.ContainsNoDice:
                    return "The preset contains no dice.\nAdd dice to the table first.";
                // Results not listed above give an empty message.
                default:
                    return string.Empty;
            }
        }
    }
}
