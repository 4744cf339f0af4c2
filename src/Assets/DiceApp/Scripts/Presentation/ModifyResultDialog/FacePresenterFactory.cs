/*
 * Builds one clickable face button for the modify-result dialog from a face description. It clones
 * the prefab, names it, tints its background, scales its content area, adds one image per symbol,
 * and wires the click to report the zero-based face index to the caller's action. The returned
 * object has no parent, so the caller places it in its own layout.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.DiceApp.Scripts.Presentation.Die;

namespace Assets.DiceApp.Scripts.Presentation.ModifyResultDialog
{
    public class FacePresenterFactory
    {
        private readonly FacePresenter facePresenterPrefab;

        public FacePresenterFactory(FacePresenter facePresenterPrefab)
        {
            this.facePresenterPrefab = facePresenterPrefab;
        }

        public FacePresenter Create(DiePatternFaceInfo faceInfo, int faceIndex, Action<int> clickAction)
        {
            // One-based number used only in the object name, e.g. index 0 gives "Face1Button".
            int faceNumber = faceIndex + 1;
            FacePresenter facePresenter = UnityEngine.Object.Instantiate(facePresenterPrefab);
            Button button = facePresenter.GetComponent<Button>();

            facePresenter.gameObject.name = "Face" + faceNumber + "Button";
            // The lambda captures this call's faceIndex, so each button reports its own zero-based
            // index rather than the one-based number in its name.
            button.onClick.AddListener(() => clickAction(faceIndex));

            Image backgroundImage = facePresenter.BackgroundImage;
            backgroundImage.color = faceInfo.BackgroundColor;
            RectTransform contentRect = facePresenter.ContentRectTransform;
            float contentSize = contentRect.rect.width;
            // Scaling by the content's own width multiplies every child symbol's position and size
            // by that width, e.g. a symbol scale of 0.5 on 100-unit-wide content spans 50 units.
            contentRect.localScale = new Vector3(contentSize, contentSize, 1.0f);
            foreach (var symbolInfo in faceInfo.Symbols)
            {
                AddFaceSymbol(symbolInfo, facePresenter);
            }

            facePresenter.Construct(faceIndex);

            return facePresenter;
        }

        private void AddFaceSymbol(Domain.DieResult.DieSymbolInfo symbolInfo, FacePresenter facePresenter)
        {
            GameObject symbolObject = new GameObject("Symbol");
            // Passing false keeps the new object's local values, so the symbol's position and size
            // are read in the content's scaled space.
            symbolObject.transform.SetParent(facePresenter.ContentRectTransform, false);

            Image image = symbolObject.AddComponent<Image>();
            image.sprite = symbolInfo.Sprite;
            image.color = symbolInfo.Color;

            Vector2 position = symbolInfo.Position;
            Vector2 scale = symbolInfo.Scale;

            image.rectTransform.sizeDelta = scale;
            image.rectTransform.anchoredPosition = position;
            // The angle is a rotation in degrees about the z axis, the one that turns a flat UI
            // image.
            image.rectTransform.eulerAngles = Vector3.forward * symbolInfo.Angle;
        }
    }
}
