/*
 * Shows the dialog about the dice limit and plays its show sound on opening; Back or a click
 * anywhere plays the hide sound and closes it.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.DiceLimitDialog
{
    [RequireComponent(typeof(Window))]
    public class DiceLimitDialogPresenter : MonoBehaviour
    {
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

        public void OnBackButtonPressed()
        {
            audioPlayer.PlaySound(HideSound);
            // Back goes through NavigateBack, while a click anywhere goes through NavigateUp. Both
            // play the same hide sound first.
            navigation.NavigateBack();
        }

        public void OnClickAnywhere()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }
    }
}
