/*
 * Builds die toggles: looks up the die's sprite, clones the prefab and hands the sprite, die type
 * and callback to DieTogglePresenter.Construct. The clone is returned unparented, so the caller
 * places it under its content transform.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.Die;
using System;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog
{
    public class DieToggleFactory
    {
        private readonly DieMetadataProvider metadataProvider;
        private readonly DieTogglePresenter dieTogglePrefab;

        public DieToggleFactory(DieMetadataProvider metadataProvider, DieTogglePresenter dieTogglePrefab)
        {
            this.metadataProvider = metadataProvider;
            this.dieTogglePrefab = dieTogglePrefab;
        }

        public DieTogglePresenter Create(DieType dieType, Action<DieType, bool> valueChangedAction)
        {
            Sprite dieSprite = metadataProvider.GetSpriteFor(dieType);
            // Instantiate makes a new copy of the prefab at the scene root.
            DieTogglePresenter view = GameObject.Instantiate(dieTogglePrefab);
            view.Construct(dieSprite, dieType, valueChangedAction);
            return view;
        }
    }
}
