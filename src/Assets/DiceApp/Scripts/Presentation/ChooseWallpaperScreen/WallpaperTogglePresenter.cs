/*
 * Shows one wallpaper as a toggle with image and name in the screen's ToggleGroup, reports its
 * state as (wallpaper code, isOn) to the callback, and forwards an up click to its owning screen.
 */
using System;
using Assets.DiceApp.Scripts.Presentation.Table;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen
{
    public class WallpaperTogglePresenter : MonoBehaviour
    {
        public Toggle Toggle;
        public Image GraphicImage;
        public Text NameText;

        public WallpaperCode WallpaperCode { get; private set; }
        public Action<WallpaperCode, bool> ValueChangedAction { get; private set; }
        /// <summary>
        /// Set only by Construct; ParentOnClickUpButton needs it set.
        /// </summary>
        public ChooseWallpaperScreenPresenter UIParent { get; private set; }

        public void Construct(
                WallpaperCode wallpaperCode,
                ToggleGroup toggleGroup,
                Sprite graphicSprite,
                string name,
                Action<WallpaperCode, bool> valueChangedAction,
                ChooseWallpaperScreenPresenter parent)
        {
            WallpaperCode = wallpaperCode;
            ValueChangedAction = valueChangedAction;
            GraphicImage.sprite = graphicSprite;
            NameText.text = name;
            Toggle.group = toggleGroup;
            UIParent = parent;
        }

        /// <summary>
        /// Reads isOn at call time instead of taking the new value as an argument.
        /// </summary>
        public void OnValueChanged()
        {
            ValueChangedAction.Invoke(WallpaperCode, Toggle.isOn);
        }

        public void ParentOnClickUpButton()
        {
            // While navigation is in transition the click is dropped rather than queued.
            if (!UIParent.IsInTransition())
            {
                UIParent.OnClickUpButton();
            }
        }

        public void SetIsOn(bool value)
        {
            Toggle.isOn = value;
        }
    }
}
