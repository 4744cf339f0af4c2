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
        private readonly PresetColorTogglePresenter dieTogglePrefab;

        public PresetColorToggleFactory(PresetColorMetadataProvider metadataProvider, PresetColorTogglePresenter dieTogglePrefab)
        {
            this.metadataProvider = metadataProvider;
            this.dieTogglePrefab = dieTogglePrefab;
        }

        public PresetColorTogglePresenter Create(ToggleGroup toggleGroup, PresetColor presetColor, Action<PresetColor, bool> valueChangedAction)
        {
            var color = metadataProvider.GetColorFor(presetColor);
            var presenter = Object.Instantiate(dieTogglePrefab);
            presenter.Construct(toggleGroup, presetColor, color, valueChangedAction);
            return presenter;
        }
    }
}
