/*
 * Keeps the horizontal bar of preset buttons in step with the presets stored for the current game,
 * tearing down and rebuilding every button whenever presets or the game change. A click spawns the
 * preset's dice through the dice roller. A long press publishes the preset name on a signal and
 * then opens the delete dialog. The bar's visibility follows a preference and is read on Start and
 * again on each settings change.
 */
using System.Linq;
using Assets.DiceApp.Scripts.Attributes;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class PresetsBarPresenter : MonoBehaviour
    {
        public Transform ContentTransform;
        public Button CreatePresetButton;
        public GameObject PresetsBarObject;

        private DiceRollerPresenter diceRoller;
        private PresetButtonFactory presetButtonFactory;
        private NavigationService navigation;
        private PreferencesService preferences;
        private Signal<string> setPresetNameToDeleteSignal;

        public void Construct(DiceRollerPresenter diceRoller, PresetButtonFactory presetButtonFactory,
            NavigationService navigation, PreferencesService preferences, Signal<string> setPresetNameToDeleteSignal)
        {
            this.diceRoller = diceRoller;
            this.presetButtonFactory = presetButtonFactory;
            this.navigation = navigation;
            this.preferences = preferences;
            this.setPresetNameToDeleteSignal = setPresetNameToDeleteSignal;
        }

        public void Start()
        {
            UpdatePresetsBarVisibility();
            // Builds the buttons on Start, so Construct must already have supplied preferences and
            // the factory.
            OnPresetsChanged();
        }

        public void Update()
        {
            UpdateCreatePresetButton();
        }

        public void OnClickPresetButton(string presetName)
        {
            // The dice types are read again on each click, so later preset edits apply without
            // rebuilding the button.
            var dieTypes = preferences.GetCurrentGamePresetDiceFor(presetName);
            diceRoller.SpawnDice(dieTypes);
        }

        public void OnLongPressPresetButton(string presetName)
        {
            // open dialog
            setPresetNameToDeleteSignal.Fire(presetName);
            // The name is published before the dialog opens, so the dialog has it by the time it
            // shows.
            navigation.OpenDialog(DialogCode.DeletePreset);
        }

        public void OnClickCreatePresetButton()
        {
            navigation.OpenDialog(DialogCode.CreatePreset);
        }

        public void OnPresetsChanged()
        {
            ClearPresetsBar();
            PopulatePresetsBar();
        }

        /// <summary>
        /// Does the same full rebuild as OnPresetsChanged, because the preset list belongs to the
        /// current game.
        /// </summary>
        public void OnGameChanged()
        {
            ClearPresetsBar();
            PopulatePresetsBar();
        }

        public void OnSettingsChanged()
        {
            UpdatePresetsBarVisibility();
        }

        private void ClearPresetsBar()
        {
            // The children are copied into a list before the loop. Destroy takes effect at the end
            // of the frame, so for the rest of this frame the old buttons remain next to the new
            // ones.
            foreach (var child in ContentTransform.OfType<Transform>().ToList())
            {
                Destroy(child.gameObject);
            }
        }

        private void PopulatePresetsBar()
        {
            var presetNames = preferences.GetCurrentGamePresetNames();

            foreach (var presetName in presetNames)
            {
                var presetButtonPresenter = presetButtonFactory.Create(presetName, OnClickPresetButton, OnLongPressPresetButton);
                // Passing false keeps the prefab's local position and scale, so the layout group
                // can place the button instead of it keeping a world position.
                presetButtonPresenter.transform.SetParent(ContentTransform, false);
            }
        }

        private void UpdatePresetsBarVisibility()
        {
            PresetsBarObject.SetActive(preferences.GetPresetsAreVisible());
        }

        private void UpdateCreatePresetButton()
        {
            // Set every frame; nothing here ever disables it.
            CreatePresetButton.interactable = true;
        }
    }
}
