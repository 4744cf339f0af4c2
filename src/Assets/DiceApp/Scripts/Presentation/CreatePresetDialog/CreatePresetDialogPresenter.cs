/*
 * Runs the dialog that saves the current dice as a named, coloured preset. When the window opens,
 * it fills the name field with a suggested name and builds one colour toggle per preset colour,
 * then selects the first. On Create, a name already in use sends the name out and opens the
 * overwrite dialog. Otherwise TryToCreatePreset stores the preset through PreferencesService,
 * first with the selected dice and then with all dice. The toggles live in colorToggles from
 * window opening to window closing, and are destroyed and emptied on close so the next opening
 * starts with none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.CreatePresetDialog
{
    [RequireComponent(typeof(Window))]
    public class CreatePresetDialogPresenter : MonoBehaviour
    {
        public InputField NameInputField;
        public Image NameImage;
        public ToggleGroup ColorToggleGroup;
        public Transform ColorContentTransform;

        [EnumMenu]
        public SoundCode ShowSound;

        [EnumMenu]
        public SoundCode HideSound;

        [EnumMenu]
        public SoundCode CreatePresetSound;
        
        private PreferencesService preferences;
        private DiceRollerPresenter diceRoller;
        private NavigationService navigation;
        private AudioPlayer audioPlayer;
        private Signal<string> presetSelectedSignal;
        private Signal presetsChangedSignal;
        private Signal<PresetValidationResult> failedToCreatePresetSignal;
        private PresetColorToggleFactory colorToggleFactory;
        private PresetColorMetadataProvider colorMetadataProvider;
        /// <summary>
        /// Filled by CreateToggles and emptied by DestroyToggles; its first entry is the colour
        /// chosen when the dialog opens.
        /// </summary>
        private List<PresetColorTogglePresenter> colorToggles = new List<PresetColorTogglePresenter>();
        /// <summary>
        /// The colour the preset will get; the name image is tinted with it.
        /// </summary>
        private PresetColor currentPresetColor;

        /// <summary>
        /// Dependencies are passed in through this method rather than a constructor, since a
        /// MonoBehaviour is not built with one; it must run before any handler below.
        /// </summary>
        public void Construct(
            NavigationService navigation, AudioPlayer audioPlayer, PreferencesService preferences,
            DiceRollerPresenter diceRoller,
            Signal<string> presetSelectedSignal,
            Signal presetsChangedSignal, Signal<PresetValidationResult> failedToCreatePresetSignal,
            PresetColorMetadataProvider colorMetadataProvider, PresetColorToggleFactory colorToggleFactory)
        {
            this.navigation = navigation;
            this.audioPlayer = audioPlayer;
            this.preferences = preferences;
            this.diceRoller = diceRoller;
            this.presetSelectedSignal = presetSelectedSignal;
            this.presetsChangedSignal = presetsChangedSignal;
            this.failedToCreatePresetSignal = failedToCreatePresetSignal;
            this.colorMetadataProvider = colorMetadataProvider;
            this.colorToggleFactory = colorToggleFactory;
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

        public void OnClickCreateButton()
        {
            var presetName = NameInputField.text;
            // A taken name does not fail here: the name is sent out and the overwrite dialog
            // opens, and OnOverwritePresetConfirmed later runs the same creation path without this
            // check.
            var isPresetNameAvailable = preferences.IsPresetNameAvailableInCurrentGame(presetName);
            if (!isPresetNameAvailable)
            {
                presetSelectedSignal.Fire(presetName);
                navigation.OpenDialog(DialogCode.OverwritePreset);
            }
            else
            {
                TryToCreatePreset();
            }
        }

        public void OnNameInputValueChanged()
        {
            // \p{Cs} matches UTF-16 surrogate code units, so a character outside the Basic
            // Multilingual Plane, such as most emoji, loses both halves and vanishes from the
            // name.
            NameInputField.text = FilterOutUnicodeSurrogates(NameInputField.text);
        }

        public void OnColorToggleValueChanged(PresetColor presetColor, bool value)
        {
            // Calls with false, such as the old toggle turning off when the group moves to a new
            // one, are ignored; the colour follows only the toggle that turned on.
            if (value)
            {
                currentPresetColor = presetColor;
                UpdateNameImageAppearance();
            }
        }

        public void OnOverwritePresetConfirmed()
        {
            TryToCreatePreset();
        }

        public void OnWindowOpening()
        {
            audioPlayer.PlaySound(ShowSound);
            NameInputField.text = preferences.GenerateAvailablePresetNameForCurrentGame();
            CreateToggles();
            TurnOnFirstColorToggle();
            UpdateNameImageAppearance();
        }

        public void OnWindowClosed()
        {
            DestroyToggles();
        }

        private void TurnOnFirstColorToggle()
        {
            // First() throws InvalidOperationException if the provider returned no colours.
            var firstColorToggle = colorToggles.First();
            firstColorToggle.SetIsOn(true);
            // Set directly so the colour is right whether or not SetIsOn leads back to
            // OnColorToggleValueChanged.
            currentPresetColor = firstColorToggle.PresetColor;
        }

        private void CreateToggles()
        {
            foreach (var presetColor in colorMetadataProvider.GetPresetColors())
            {
                var presenter = colorToggleFactory.Create(ColorToggleGroup, presetColor, OnColorToggleValueChanged);
                // Passing false keeps the prefab's local layout under the content transform
                // instead of its world position.
                presenter.transform.SetParent(ColorContentTransform, false);
                colorToggles.Add(presenter);
            }
        }

        private void DestroyToggles()
        {
            // Iterates a copy because removing items from colorToggles while enumerating it would
            // throw. Emptying the list stops the next opening from appending to stale entries.
            foreach (var toggle in colorToggles.ToList())
            {
                colorToggles.Remove(toggle);
                Destroy(toggle.gameObject);
            }
        }

        private void TryToCreatePreset()
        {
            var name = NameInputField.text;
            var color = currentPresetColor;
            // If the selected dice fail validation, the same name and colour are tried again with
            // every die on the roller. The failure dialog opens only when both fail, and it gets
            // the second result; the first is dropped. Example: if the selected dice give a
            // non-Valid result and all dice give Valid, the preset is saved with all dice.
            var dieTypes = diceRoller.SelectedDice.Select(die => die.DieType);
            var validationResult = preferences.SetCurrentGamePreset(name, color, dieTypes);

            if (validationResult == PresetValidationResult.Valid)
            {
                SavePreset();
                return;
            }
            
            dieTypes = diceRoller.AllDice.Select(die => die.DieType);
            validationResult = preferences.SetCurrentGamePreset(name, color, dieTypes);
            if (validationResult == PresetValidationResult.Valid)
            {
                SavePreset();
                return;
            }

            failedToCreatePresetSignal.Fire(validationResult);
            navigation.OpenDialog(DialogCode.FailedPreset);
        }

        private void SavePreset()
        {
            // Save runs before the signal fires, so listeners act after the preset has been
            // persisted.
            preferences.Save();
            presetsChangedSignal.Fire();
            audioPlayer.PlaySound(CreatePresetSound);
            navigation.NavigateUp();
        }

        private void UpdateNameImageAppearance()
        {
            var color = colorMetadataProvider.GetColorFor(currentPresetColor);
            NameImage.color = color;
        }

        private string FilterOutUnicodeSurrogates(string text)
        {
            return Regex.Replace(text, @"\p{Cs}", string.Empty);
        }
    }
}
