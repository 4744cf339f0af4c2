/*
 * Holds the face index that one face entry in the modify result dialog was constructed with, along
 * with its image and content references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Presentation.ModifyResultDialog
{
    public class FacePresenter : MonoBehaviour
    {
        public Image BackgroundImage;
        public RectTransform ContentRectTransform;

        public int FaceIndex { get; private set; }

        public void Construct(int faceIndex)
        {
            FaceIndex = faceIndex;
        }
    }
}
