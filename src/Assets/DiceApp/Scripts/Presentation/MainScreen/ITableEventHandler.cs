/*
 * Receives the table's press, release, click and drag events, each with Unity's pointer event
 * data.
 */
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public interface ITableEventHandler
    {
        void OnPointerDownOnTable(PointerEventData eventData);

        void OnPointerUpOnTable(PointerEventData eventData);

        void OnPointerClickOnTable(PointerEventData eventData);

        void OnDragOnTable(PointerEventData eventData);
    }
}
