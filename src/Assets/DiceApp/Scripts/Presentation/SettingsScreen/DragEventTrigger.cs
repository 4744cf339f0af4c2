using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Assets.DiceApp.Scripts.Presentation.SettingsScreen
{
    // This class is required because the Slider.DragEvent is deprecated,
    // but the new Slider.OnValueChanged event does not indicate how often
    // the value was changed, only that the value has changed. If you click
    // the increment/decrement arrow buttons on the slider, it fires that
    // event, which is not what we want. A more robust solution would pass
    // which event triggered the call into a custom UnityEvent. For now,
    // we only need to know whether it's one of the events we're interested in,
    // or any other event.
    public class DragEventTrigger : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Each handler drops the pointer data. Listeners learn only which drag phase fired, which
        /// is all the slider needs.
        /// </summary>
        public UnityEvent BeginDrag;
        public UnityEvent EndDrag;
        public UnityEvent Drag;

        public void OnBeginDrag(PointerEventData eventData)
        {
            BeginDrag.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            EndDrag.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            Drag.Invoke();
        }
    }
}
