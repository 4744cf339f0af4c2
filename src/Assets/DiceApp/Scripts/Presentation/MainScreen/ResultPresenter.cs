/*
 * Shows one kind of die result in the results bar, either as a number or as a symbol with a count,
 * and reports clicks by passing back its result type. The factory calls Construct once to choose
 * the mode. The bar then calls SetValue and SetActive every frame.
 */
using System;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Utility;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public class ResultPresenter : MonoBehaviour
    {
        public GameObject NumericContentObject;
        public GameObject SymbolicContentObject;
        public Image SymbolImage;
        public Text LargeValueText;
        public Text SmallValueText;

        public DieResultType ResultType { get; private set; }
        public int Value { get; private set; }
        public Action<DieResultType> ClickAction { get; private set; }

        public void Construct(DieResultType resultType, Sprite symbolSprite, Action<DieResultType> clickAction)
        {
            ResultType = resultType;
            ClickAction = clickAction;

            // Only the Number result type uses the numeric layout; every other type uses the
            // symbol layout with the sprite it was given.
            if (resultType == DieResultType.Number)
            {
                NumericContentObject.SetActive(true);
                SymbolicContentObject.SetActive(false);
            }
            else
            {
                NumericContentObject.SetActive(false);
                SymbolicContentObject.SetActive(true);
                SymbolImage.sprite = symbolSprite;
            }
        }

        /// <summary>
        /// Hides the whole GameObject; the bar uses this to hide results with a zero count.
        /// </summary>
        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void SetValue(int value)
        {
            Value = value;
            // Both text fields receive the same string, so whichever one the layout shows stays
            // correct.
            LargeValueText.text = value.ToStringLookup();
            SmallValueText.text = value.ToStringLookup();
        }

        public void OnClick()
        {
            // Construct must have run first; without it ClickAction is null.
            ClickAction(ResultType);
        }
    }
}
