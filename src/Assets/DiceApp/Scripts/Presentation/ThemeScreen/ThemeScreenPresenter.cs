/*
 * Displays the current game's name together with its wallpaper and sound pack, each shown with a
 * button sprite and a name. It also offers navigation to the screens that choose them. The display
 * is rebuilt from preferences and the three metadata providers when the window starts opening and
 * when a theme-changed or game-changed notification arrives. Back and up go through the navigation
 * service, which closes an open dialog before it leaves the screen. Construct must run before any
 * handler is used, because each one reads the injected fields.
 */
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ThemeScreen
{
    [RequireComponent(typeof(Window))]
    public class ThemeScreenPresenter : MonoBehaviour
    {
        public Text CurrentGameText;
        public Image WallpaperGraphicImage;
        public Image SoundPackGraphicImage;
        public Text WallpaperNameText;
        public Text SoundPackNameText;

        [EnumMenu] public SoundCode ShowSound;
        [EnumMenu] public SoundCode HideSound;

        private PreferencesService preferences;
        private NavigationService navigation;
        private GameMetadataProvider gameMetadataProvider;
        private WallpaperMetadataProvider wallpaperMetadataProvider;
        private SoundPackMetadataProvider soundPackMetadataProvider;
        private AudioPlayer audioPlayer;

        public void Construct
        (
            NavigationService navigation,
            AudioPlayer audioPlayer,
            PreferencesService preferences,
            GameMetadataProvider gameMetadataProvider,
            WallpaperMetadataProvider wallpaperMetadataProvider, 
            SoundPackMetadataProvider soundPackMetadataProvider
        )
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.wallpaperMetadataProvider = wallpaperMetadataProvider;
            this.soundPackMetadataProvider = soundPackMetadataProvider;
            this.gameMetadataProvider = gameMetadataProvider;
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
        /// Uses the non-immediate screen navigation, as opposed to NavigateToScreenImmediate.
        /// </summary>
        public void OnClickChooseWallpaperButton()
        {
            navigation.NavigateToScreen(ScreenCode.ChooseWallpaper);
        }

        public void OnClickChooseSoundPackButton()
        {
            navigation.NavigateToScreen(ScreenCode.ChooseSoundPack);
        }

        /// <summary>
        /// Theme and game changes both rebuild the whole display rather than only the affected
        /// part.
        /// </summary>
        public void OnThemeChanged()
        {
            LoadFromPreferences();
        }

        public void OnGameChanged()
        {
            LoadFromPreferences();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            LoadFromPreferences();
        }

        /// <summary>
        /// Closing only plays the sound. This screen writes no preferences, so there is nothing to
        /// save.
        /// </summary>
        public void OnWindowClosing()
        {
            audioPlayer.PlaySound(HideSound);
        }

        /// <summary>
        /// Follows the same three-step shape for game, wallpaper and sound pack: read a code from
        /// preferences, look up its metadata, then show its name. Wallpaper and sound pack also get
        /// a sprite, loaded from Resources by path on every call.
        /// </summary>
        private void LoadFromPreferences()
        {
            GameCode gameCode = preferences.GetCurrentGame();
            GameMetadata currentGameMetadata = gameMetadataProvider.GetMetadataFor(gameCode);
            CurrentGameText.text = currentGameMetadata.GameName;

            // Table.WallpaperCode and Audio.SoundPackCode resolve through the enclosing
            // Presentation namespace to Presentation.Table and Presentation.Audio.
            Table.WallpaperCode wallpaperCode = preferences.GetCurrentGameWallpaper();
            WallpaperMetadata wallpaperMetadata = wallpaperMetadataProvider.GetMetadataFor(wallpaperCode);

            WallpaperGraphicImage.sprite = Resources.Load<Sprite>(wallpaperMetadata.ButtonSpriteRef.ResourcePath);
            WallpaperNameText.text = wallpaperMetadata.Name;

            Audio.SoundPackCode soundPackCode = preferences.GetCurrentGameSoundPack();
            SoundPackMetadata soundPackMetadata = soundPackMetadataProvider.GetMetadataFor(soundPackCode);

            SoundPackGraphicImage.sprite = Resources.Load<Sprite>(soundPackMetadata.ButtonSpriteRef.ResourcePath);
            SoundPackNameText.text = soundPackMetadata.Name;
        }
    }
}
