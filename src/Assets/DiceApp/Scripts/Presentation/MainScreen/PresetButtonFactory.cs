/*
 * Builds a preset button from its prefab: it looks up the preset's stored color code for the
 * current game in preferences, turns that code into a Color through the metadata provider, and
 * then instantiates and constructs the button.
 */
using System;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Preferences;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class PresetButtonFactory
    {
        private readonly PreferencesService preferencesService;
        private readonly PresetColorMetadataProvider presetColorMetadataProvider;
        private readonly PresetButtonPresenter presetButtonPrefab;

        public PresetButtonFactory(PreferencesService preferencesService, PresetButtonPresenter presetButtonPrefab,
            PresetColorMetadataProvider presetColorMetadataProvider)
        {
            this.preferencesService = preferencesService;
            this.presetButtonPrefab = presetButtonPrefab;
            this.presetColorMetadataProvider = presetColorMetadataProvider;
        }

        public PresetButtonPresenter Create(string presetName, Action<string> clickAction, Action<string> longPressAction)
        {
            // The color is looked up by preset name within the current game, so the same name can
            // have different colors in different games.
            var presetColor = preferencesService.GetCurrentGamePresetColorFor(presetName);
            var color = presetColorMetadataProvider.GetColorFor(presetColor);

            // The new instance has no parent; the caller must attach it to a layout.
            var presetButton = Object.Instantiate(presetButtonPrefab);
            presetButton.Construct(presetName, color, clickAction, longPressAction);

            return presetButton;
        }
    }
}
