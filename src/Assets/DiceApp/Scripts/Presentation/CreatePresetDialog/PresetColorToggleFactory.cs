/*
 * Builds one colour toggle for the preset dialog by cloning a prefab and giving it its group,
 * preset colour, display colour and callback. The display colour comes from the metadata provider.
 * The clone is made with no parent, so the caller places it.
 */
using System;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Preferences;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.DiceApp.Scripts.Presentation.CreatePresetDialog
{
    public class PresetColorToggleFactory
    {
        private readonly PresetColorMetadataProvider metadataProvider;
        private readonly PresetColorTogglePresenter togglePrefab;

        public PresetColorToggleFactory(PresetColorMetadataProvider metadataProvider, PresetColorTogglePresenter togglePrefab)
        {
            this.metadataProvider = metadataProvider;
            this.togglePrefab = togglePrefab;
        }

        public PresetColorTogglePresenter Create(ToggleGroup toggleGroup, PresetColor presetColor, Action<PresetColor, bool> valueChangedAction)
        {
            var color = metadataProvider.GetColorFor(presetColor);
            // A new instance is made on each call. The caller owns it and destroys it, as
            // CreatePresetDialogPresenter does on close.
            var presenter = Object.Instantiate(togglePrefab);
            presenter.Construct(toggleGroup, presetColor, color, valueChangedAction);
            return presenter;
        }
    }
}
