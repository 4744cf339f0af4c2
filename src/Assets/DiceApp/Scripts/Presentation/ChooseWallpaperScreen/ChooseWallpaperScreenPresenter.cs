/*
 * Runs the screen where the player picks the current game's wallpaper from a ToggleGroup of
 * toggles, one per wallpaper code, with the stored wallpaper switched on when the window opens.
 * Each toggle change, and also the start of closing, stores the first toggle that is on, saves
 * preferences and fires wallpaperChangedSignal. Back and up both go straight to the main screen.
 * Toggles get a reference to this presenter so their up action can check IsInTransition first.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Table;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen
{
    [RequireComponent(typeof(Window))]
    public class ChooseWallpaperScreenPresenter : MonoBehaviour
    {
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
        private Signal wallpaperChangedSignal;
        private AudioPlayer audioPlayer;
        private WallpaperToggleFactory wallpaperToggleFactory;
        private WallpaperMetadataProvider wallpaperMetadataProvider;
        private List<WallpaperTogglePresenter> toggles = new List<WallpaperTogglePresenter>();

        public void Construct(
                NavigationService navigation,
                AudioPlayer audioPlayer,
                PreferencesService preferences,
                Signal wallpaperChangedSignal,
                WallpaperToggleFactory wallpaperToggleFactory,
                WallpaperMetadataProvider wallpaperMetadataProvider)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.wallpaperChangedSignal = wallpaperChangedSignal;
            this.wallpaperToggleFactory = wallpaperToggleFactory;
            this.wallpaperMetadataProvider = wallpaperMetadataProvider;
        }

        public void OnBackButtonPressed()
        {
            // Back and up both go to ScreenCode.Main rather than stepping through navigation
            // history.
            navigation.NavigateToScreen(ScreenCode.Main);
        }

        public void OnClickUpButton()
        {
            navigation.NavigateToScreen(ScreenCode.Main);
        }

        public void OnToggleValueChanged(WallpaperCode wallpaperCode, bool value)
        {
            SaveToPreferences();
            audioPlayer.PlaySound(ChangeToggleSound);
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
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
            // Saving again here stores whichever toggle is on at closing, even if no change event
            // was raised.
            SaveToPreferences();
        }

        public bool IsInTransition()
        {
            // Used by WallpaperTogglePresenter, which skips its up action while navigation is in
            // transition.
            return navigation.IsInTransition;
        }

        private void CreateToggles()
        {
            IEnumerable<WallpaperCode> wallpaperCodes = wallpaperMetadataProvider.GetWallpaperCodes();
            foreach (WallpaperCode wallpaperCode in wallpaperCodes)
            {
                // Passing this lets each toggle call back into the screen for the up action.
                WallpaperTogglePresenter toggle = wallpaperToggleFactory.Create(ToggleGroup, wallpaperCode, OnToggleValueChanged, this);
                toggle.transform.SetParent(ContentTransform, false);
                toggles.Add(toggle);
            }
        }

        private void DestroyToggles()
        {
            // A copy is iterated because the loop removes from toggles.
            foreach (WallpaperTogglePresenter toggle in toggles.ToList())
            {
                toggles.Remove(toggle);
                Destroy(toggle.gameObject);
            }
        }

        private void LoadFromPreferences()
        {
            WallpaperCode code = preferences.GetCurrentGameWallpaper();
            // No matching toggle leaves every toggle in its created state.
            WallpaperTogglePresenter togglePresenter = toggles.FirstOrDefault(toggle => toggle.WallpaperCode == code);
            if (togglePresenter != null)
            {
                togglePresenter.SetIsOn(true);
            }
        }

        private void SaveToPreferences()
        {
            // First toggle in creation order that is on; none on means nothing is saved and the
            // signal does not fire, so closing with no selection leaves the stored wallpaper
            // unchanged.
            WallpaperTogglePresenter presenter = toggles.FirstOrDefault(toggle => toggle.Toggle.isOn);
            if (presenter != null)
            {
                preferences.SetCurrentGameWallpaper(presenter.WallpaperCode);
                preferences.Save();
                wallpaperChangedSignal.Fire();
            }
        }
    }
}
