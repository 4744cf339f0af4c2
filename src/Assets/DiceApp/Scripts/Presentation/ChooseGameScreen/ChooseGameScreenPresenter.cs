/*
 * Drives the screen where the player picks a game, building one button per known game code.
 * Construct must run first; OnAppStarted and OnWindowOpening build the buttons and show the up
 * button only once a game has been chosen. Clicking a game stores it, marks a choice as made,
 * saves preferences, fires gameChangedSignal and navigates up. Closing destroys the buttons.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseGameScreen
{
    [RequireComponent(typeof(Window))]
    public class ChooseGameScreenPresenter : MonoBehaviour
    {
        /// <summary>
        /// Parent of the game buttons; DestroyButtons removes all its children.
        /// </summary>
        public Transform ContentTransform;
        public Button UpButton;

        [EnumMenu]
        public SoundCode ShowSound;
        [EnumMenu]
        public SoundCode HideSound;
        [EnumMenu]
        public SoundCode ChooseGameSound;

        private PreferencesService preferences;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;
        private GameMetadataProvider metadataProvider;
        private GameButtonFactory gameButtonFactory;
        private Signal gameChangedSignal;

        public void Construct(
                NavigationService navigation,
                AudioPlayer audioPlayer,
                PreferencesService preferences,
                GameMetadataProvider metadataProvider,
                GameButtonFactory gameButtonFactory,
                Signal gameChangedSignal)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.metadataProvider = metadataProvider;
            this.gameButtonFactory = gameButtonFactory;
            this.gameChangedSignal = gameChangedSignal;
        }

        public void OnBackButtonPressed()
        {
            // Before any game has been chosen, back is ignored; UpdateUpButton hides the up button
            // in the same state.
            if (preferences.GetHasChosenGame())
            {
                audioPlayer.PlaySound(HideSound);
                navigation.NavigateBack();
            }
        }

        public void OnClickUpButton()
        {
            audioPlayer.PlaySound(HideSound);
            navigation.NavigateUp();
        }

        public void OnClickGameButton(GameCode gameCode)
        {
            // The choice is saved and signalled before the sound plays and navigation starts.
            ChangeGame(gameCode);
            audioPlayer.PlaySound(ChooseGameSound);
            navigation.NavigateUp();
        }

        public void OnAppStarted()
        {
            // Buttons are created without clearing first, whereas OnWindowOpening clears before
            // creating.
            CreateButtons();
            UpdateUpButton();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            // Unity's Destroy is deferred, so old and new buttons share ContentTransform until the
            // end of the frame.
            DestroyButtons();
            CreateButtons();
            UpdateUpButton();
        }

        public void OnWindowClosed()
        {
            DestroyButtons();
        }

        private void CreateButtons()
        {
            // One button per code, in the provider's order.
            List<GameCode> gameCodes = metadataProvider.GetGameCodes().ToList();
            foreach (GameCode gameCode in gameCodes)
            {
                GameButtonPresenter button = gameButtonFactory.Create(gameCode, OnClickGameButton);
                button.transform.SetParent(ContentTransform, false);
            }
        }

        private void DestroyButtons()
        {
            Transform[] transforms = ContentTransform.OfType<Transform>().ToArray();
            foreach (Transform transform in transforms)
            {
                Destroy(transform.gameObject);
            }
        }

        private void ChangeGame(GameCode gameCode)
        {
            // HasChosenGame is set before saving, so later calls to UpdateUpButton and
            // OnBackButtonPressed see a chosen game.
            preferences.SetHasChosenGame(true);
            preferences.SetCurrentGame(gameCode);
            preferences.Save();
            gameChangedSignal.Fire();
        }

        private void UpdateUpButton()
        {
            UpButton.gameObject.SetActive(preferences.GetHasChosenGame());
        }
    }
}
