// Stand-in (not Unity's API): the pointer part of the driver, playing Unity's EventSystem and input module. Each call
// delivers one pointer event as ExecuteEvents.ExecuteHierarchy does: to the first object from target up through its
// parents that has an enabled component implementing the handler, calling every such component on that object; as
// there, an exception from a handler is logged and the others still run.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.StandIn
{
    public static partial class Driver
    {
        // The one pointer (a finger) whose state the events share, as Unity's input module keeps it per pointer.
        private static readonly PointerEventData pointer = new PointerEventData();

        // Driver.Reset: a fresh pointer.
        static partial void ResetPointer()
        {
            pointer.position = Vector2.zero;
            pointer.dragging = false;
        }

        // A new press, not dragging.
        public static void PointerDown(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            pointer.dragging = false;
            Deliver<IPointerDownHandler>(target, handler => handler.OnPointerDown(pointer));
        }

        // On release Unity sends PointerUp, then PointerClick (when released over the pressed object), then EndDrag
        // (when a drag happened): call them in that order. dragging stays true through Up and Click after a drag.
        public static void PointerUp(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IPointerUpHandler>(target, handler => handler.OnPointerUp(pointer));
        }

        public static void PointerClick(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IPointerClickHandler>(target, handler => handler.OnPointerClick(pointer));
        }

        public static void PointerEnter(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IPointerEnterHandler>(target, handler => handler.OnPointerEnter(pointer));
        }

        // OnBeginDrag sees dragging false; from then on it is true (whether or not anything handled BeginDrag).
        public static void BeginDrag(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IBeginDragHandler>(target, handler => handler.OnBeginDrag(pointer));
            pointer.dragging = true;
        }

        public static void Drag(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IDragHandler>(target, handler => handler.OnDrag(pointer));
        }

        // OnEndDrag still sees dragging true; afterwards the pointer is no longer dragging.
        public static void EndDrag(GameObject target, Vector2 screenPosition)
        {
            pointer.position = screenPosition;
            Deliver<IEndDragHandler>(target, handler => handler.OnEndDrag(pointer));
            pointer.dragging = false;
        }

        // Nothing happens for a missing, destroyed, inactive or asset-space target (the event system never hits those).
        private static bool Deliver<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy || target.IsAsset)
            {
                return false;
            }
            for (Transform current = target.transform; current != null; current = current.parent)
            {
                var handlers = new List<T>();
                foreach (Component component in current.gameObject.GetComponents<Component>())
                {
                    if (component is T handler && ShouldSendTo(component))
                    {
                        handlers.Add(handler);
                    }
                }
                if (handlers.Count > 0)
                {
                    foreach (T handler in handlers)
                    {
                        try
                        {
                            call(handler);
                        }
                        catch (Exception exception)
                        {
                            Debug.LogException(exception);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        private static bool ShouldSendTo(Component component)
        {
            if (component is Behaviour behaviour)
            {
                return behaviour.isActiveAndEnabled;
            }
            return component.gameObject.activeInHierarchy;
        }
    }
}
