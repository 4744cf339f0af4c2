/*
 * Shows one game as a button image and, when clicked, passes its game code to the callback from
 * Construct.
 */
using System;
using Assets.DiceApp.Scripts.Preferences;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseGameScreen
{
    public class GameButtonPresenter : MonoBehaviour
    {
        public Image Image;
        public GameCode GameCode { get; private set; }
        public Action<GameCode> ClickAction { get; private set; }

        public void Construct(GameCode gameCode, Sprite sprite, Action<GameCode> clickAction)
        {
            Image.sprite = sprite;
            GameCode = gameCode;
            ClickAction = clickAction;
        }

        public void OnClick()
        {
            // Requires Construct to have run, because ClickAction is null before that.
            ClickAction.Invoke(GameCode);
        }
    }
}
