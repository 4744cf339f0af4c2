/*
 * Side drawer that links to other screens and shows the current game's button sprite. The sprite
 * is read on Start and again whenever OnGameChanged is raised: the current game comes from
 * preferences and its sprite from the game metadata provider. Each link handler closes this drawer
 * before navigating to its screen. Back and scrim play the hide sound and then navigate back or
 * up. Construct must run before Start, since Start already uses the injected services.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;

namespace Assets.DiceApp.Scripts.Presentation.NavigationDrawer
{
    [RequireComponent(typeof(Window))]
    public class NavigationDrawerPresenter : MonoBehaviour
    {
        public Image GameImage;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;

        private GameMetadataProvider gameMetadataProvider;
        private NavigationService navigation;
        private PreferencesService preferences;
        private AudioPlayer audioPlayer;

        public void Construct(
            NavigationService navigationService,
            AudioPlayer audioPlayer,
            PreferencesService preferences,
            GameMetadataProvider gameMetadataProvider)
        {
            this.navigation = navigationService;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.gameMetadataProvider = gameMetadataProvider;
        }

        public void Start()
        {
            // Start runs once, so any later game change reaches the image only through
            // OnGameChanged.
            UpdateGameImageAppearance();
        }

        public void OnGameChanged()
        {
            UpdateGameImageAppearance();
        }

        public void OnBackButtonPressed()
        {
            // Back uses NavigateBack while the scrim uses NavigateUp; both play the hide sound
            // first.
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateBack();
        }

        public void OnClickScrim()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnClickChangeGame()
        {
            // Link handlers close the drawer and then open the screen without playing the hide
            // sound, which only the back and scrim paths play.
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.ChooseGame);
        }
        
        public void OnClickTheme()
        {
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.ChooseWallpaper);
        }

        public void OnClickShop()
        {
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.Shop);
        }

        public void OnClickSettings()
        {
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.Settings);
        }

        public void OnClickHelp()
        {
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.Help);
        }

        public void OnClickCredits()
        {
            navigation.CloseDialog(DialogCode.NavigationDrawer);
            navigation.NavigateToScreen(ScreenCode.Credits);
        }

        /// <summary>
        /// Only opening plays a sound here; closing has no callback of its own.
        /// </summary>
        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
        }

        private void UpdateGameImageAppearance()
        {
            GameCode gameCode = preferences.GetCurrentGame();
            Sprite buttonSprite = gameMetadataProvider.GetButtonSpriteFor(gameCode);
            GameImage.sprite = buttonSprite;
        }
    }
}
