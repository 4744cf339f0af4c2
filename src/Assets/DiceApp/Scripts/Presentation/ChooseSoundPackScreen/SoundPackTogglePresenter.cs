/*
 * Shows one sound pack as a toggle with image and name, joins it to the screen's ToggleGroup and
 * reports its state as (sound pack code, isOn) to the callback from Construct.
 */
using System;
using Assets.DiceApp.Scripts.Presentation.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseSoundPackScreen
{
    public class SoundPackTogglePresenter : MonoBehaviour
    {
        public Toggle Toggle;
        public Image GraphicImage;
        public Text NameText;

        public SoundPackCode SoundPackCode { get; private set; }
        public Action<SoundPackCode, bool> ValueChangedAction { get; private set; }

        public void Construct(
                SoundPackCode soundPackCode,
                ToggleGroup toggleGroup,
                Sprite graphicSprite,
                string name, 
                Action<SoundPackCode, bool> valueChangedAction)
        {
            SoundPackCode = soundPackCode;
            ValueChangedAction = valueChangedAction;
            GraphicImage.sprite = graphicSprite;
            NameText.text = name;
            // Joining the group lets it switch the other toggles off when this one turns on.
            Toggle.group = toggleGroup;
        }

        /// <summary>
        /// Construct adds no listener; this reports the toggle's isOn at call time, so the caller
        /// does not pass the new value.
        /// </summary>
        public void OnValueChanged()
        {
            ValueChangedAction.Invoke(SoundPackCode, Toggle.isOn);
        }

        public void SetIsOn(bool value)
        {
            Toggle.isOn = value;
        }
    }
}
