/*
 * Builds game buttons: gets the button sprite for the game code, clones the prefab and passes
 * code, sprite and click callback to GameButtonPresenter.Construct. The clone is returned
 * unparented for the caller to attach.
 */
using System;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Preferences;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.ChooseGameScreen
{
    public class GameButtonFactory
    {
        private readonly GameMetadataProvider metadataProvider;
        private readonly GameButtonPresenter gameButtonPrefab;

        public GameButtonFactory(GameMetadataProvider metadataProvider, GameButtonPresenter gameButtonPrefab)
        {
            this.metadataProvider = metadataProvider;
            this.gameButtonPrefab = gameButtonPrefab;
        }

        public GameButtonPresenter Create(GameCode gameCode, Action<GameCode> clickAction)
        {
            Sprite buttonSprite = metadataProvider.GetButtonSpriteFor(gameCode);
            GameButtonPresenter presenter = GameObject.Instantiate(gameButtonPrefab);
            presenter.Construct(gameCode, buttonSprite, clickAction);
            return presenter;
        }
    }
}
