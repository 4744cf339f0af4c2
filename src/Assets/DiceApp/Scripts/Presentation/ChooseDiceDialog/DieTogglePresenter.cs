/*
 * Shows one die type as an image and toggle, and reports each change of the toggle as (die type,
 * new value) to the callback given in Construct.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog
{
    public class DieTogglePresenter : MonoBehaviour
    {
        public Image DieImage;
        public Toggle Toggle;
        public DieType DieType { get; private set; }
        public Action<DieType, bool> ValueChangedAction { get; private set; }

        public void Construct(Sprite dieSprite, DieType dieType, Action<DieType, bool> valueChangedAction)
        {
            DieImage.sprite = dieSprite;
            DieType = dieType;
            ValueChangedAction = valueChangedAction;
            // Each call to Construct adds another listener, so calling it twice on one instance
            // would report every change twice.
            Toggle.onValueChanged.AddListener((bool value) =>
            {
                valueChangedAction.Invoke(dieType, value);
            });
        }

        /// <summary>
        /// Uses the stored properties, so it works only after Construct has set them.
        /// </summary>
        public void OnValueChanged(bool value)
        {
            ValueChangedAction.Invoke(DieType, value);
        }

        public void SetIsOn(bool value)
        {
            Toggle.isOn = value;
        }
    }
}
