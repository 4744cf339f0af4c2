using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    // The preset button's long-press detector: invokes LongPress once when a press lasts Duration seconds;
    // a release or exit before that cancels it.
    public class LongPressTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public float Duration = 0.5f;
        public UnityEvent LongPress = new UnityEvent();

        private bool isPressed;
        private float pressTime;

        public void OnPointerDown(PointerEventData eventData)
        {
            isPressed = true;
            pressTime = Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPressed = false;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPressed = false;
        }

        public void Update()
        {
            if (isPressed && Time.time >= pressTime + Duration)
            {
                isPressed = false;
                LongPress.Invoke();
            }
        }
    }
}
