/*
 * Handles the credits screen: its back and up buttons navigate away, and sounds play on the
 * window's open and close events. Because the hide sound is tied to window closing and not to the
 * buttons, it plays however the screen is left.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.CreditsScreen
{
    [RequireComponent(typeof(Window))]
    public class CreditsScreenPresenter : MonoBehaviour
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
            // No sound here; OnWindowClosing plays the hide sound.
            navigation.NavigateBack();
        }

        public void OnClickUpButton()
        {
            navigation.NavigateUp();
        }
        
        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }

        public void OnWindowClosing()
        {
            // Covers every way of closing, so neither navigation handler plays a sound itself.
            audioPlayer.PlaySound(HideSound);
        }
    }
}
