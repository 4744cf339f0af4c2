// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData: one pointer's state as the event
// system hands it to the handlers (filled in by the stand-in's Driver).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        // Unity's constructor takes the EventSystem; the stand-in has none.
        public PointerEventData()
        {
        }

        // Screen position of the pointer now.
        public Vector2 position { get; set; }

        // True while a drag is going on: from after OnBeginDrag until after OnEndDrag.
        public bool dragging { get; set; }
    }
}
