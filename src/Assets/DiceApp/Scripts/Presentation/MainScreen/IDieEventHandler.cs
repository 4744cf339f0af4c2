/*
 * Receives pointer events that hit a die, each tagged with that die's ID alongside Unity's pointer
 * event data, which lets a single handler tell the dice apart.
 */
using Assets.DiceApp.Scripts.Domain.Die;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public interface IDieEventHandler
    {
        void OnPointerDownOnDie(DieId die, PointerEventData eventData);

        void OnPointerUpOnDie(DieId die, PointerEventData eventData);

        void OnPointerClickOnDie(DieId die, PointerEventData eventData);

        void OnDragOnDie(DieId die, PointerEventData eventData);

        void OnPointerEnterOnDie(DieId die, PointerEventData eventData);

        void OnPointerExitOnDie(DieId die, PointerEventData eventData);
    }
}
