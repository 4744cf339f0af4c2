/*
 * Plays a configured sound when the shop window starts opening or closing, and passes its back and
 * up buttons to the navigation service. Construct has to run before any handler fires, because
 * each handler uses the injected fields directly.
 */
using UnityEngine;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;

namespace Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen
{
    [RequireComponent(typeof(Window))]
    public class ShopScreenPresenter : MonoBehaviour
    {
        [EnumMenu] public SoundCode ShowSound;
        [EnumMenu] public SoundCode HideSound;

        private NavigationService navigation;
        private AudioPlayer audioPlayer;

        public void Construct(NavigationService navigation, AudioPlayer audioPlayer)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
        }

        /// <summary>
        /// Back and up both go through NavigationService, which closes the top open dialog before
        /// it leaves the screen.
        /// </summary>
        public void OnBackButtonPressed()
        {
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

        /// <summary>
        /// Nothing happens once the window is fully open or closed. Sounds play only at the start
        /// of each transition.
        /// </summary>
        public void OnWindowOpen()
        {
        }

        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        public void OnWindowClosed()
        {
        }
    }
}
