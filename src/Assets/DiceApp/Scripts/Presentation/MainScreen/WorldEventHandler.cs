/*
 * Routes raw pointer events on dice and on the table to MainScreenPresenter and tracks the state
 * that tells single from double clicks and drags that start on the table from drags on a die. A
 * press records its target, with null standing for the table. A click first decides whether it
 * completes a double click, sends the matching handler call, and then records itself. Clicks that
 * arrive during a drag are dropped.
 */
using System;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.ShakeSensor;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    [Serializable]
    public class WorldEventHandlerConfig
    {
        /// <summary>
        /// Seconds allowed after one click for the next click on the same object to count as a
        /// double click.
        /// </summary>
        public float DoubleClickDuration;
    }

    public class WorldEventHandler : IDieEventHandler, ITableEventHandler
    {
        private readonly MainScreenPresenter mainScreenPresenter;
        private readonly WorldEventHandlerConfig config;
        private readonly JerkSensor jerkSensor;

        /// <summary>
        /// Target of the latest press; null means the press was on the table.
        /// </summary>
        private object lastPressObject;
        private object lastClickedObject;
        private int clickCount;
        /// <summary>
        /// Starting at negative infinity makes the first click unable to pass the time test for a
        /// double click.
        /// </summary>
        private float lastClickTime = float.NegativeInfinity;

        public WorldEventHandler(WorldEventHandlerConfig config, MainScreenPresenter mainScreenPresenter)
        {
            this.mainScreenPresenter = mainScreenPresenter;
            this.config = config;
        }

        public void OnPointerDownOnDie(DieId die, PointerEventData eventData)
        {
            RegisterPointerDown(die, eventData);
        }

        public void OnPointerUpOnDie(DieId die, PointerEventData eventData)
        {
            mainScreenPresenter.OnPointerUpOnDie(die, eventData);
            RegisterPointerUp(die, eventData);
        }

        public void OnDragOnDie(DieId die, PointerEventData eventData)
        {
            mainScreenPresenter.OnDragOnDie(die, eventData);
        }

        public void OnPointerEnterOnDie(DieId die, PointerEventData eventData)
        {
            // Trace selection runs only when the current drag began on the table, which recorded a
            // null press; a drag that starts on a die lifts that die instead.
            if (eventData.dragging && lastPressObject == null)
            {
                mainScreenPresenter.OnPointerEnterOnDieWhileDraggingOnTable(die, eventData);
            }
            else
            {
                // nothing
            }
        }

        public void OnPointerExitOnDie(DieId die, PointerEventData eventData)
        {
        }

        public void OnPointerClickOnDie(DieId die, PointerEventData eventData)
        {
            // The pointer system can still report a click when a drag ends; skipping it stops a
            // drag from also toggling the die.
            if (eventData.dragging)
            {
                return;
            }

            // The double click test must run before RegisterPointerClick, which resets the click
            // state.
            if (WillBeDoubleClick(die))
            {
                mainScreenPresenter.OnDoubleClickOnDie(die, eventData);
            }
            else
            {
                mainScreenPresenter.OnSingleClickOnDie(die, eventData);
            }
            RegisterPointerClick(die, eventData);
        }

        public void OnPointerDownOnTable(PointerEventData eventData)
        {
            mainScreenPresenter.OnPointerDownOnTable(eventData);
            RegisterPointerDown(null, eventData);
        }

        public void OnPointerUpOnTable(PointerEventData eventData)
        {
            mainScreenPresenter.OnPointerUpOnTable(eventData);
            RegisterPointerUp(null, eventData);
        }

        public void OnPointerClickOnTable(PointerEventData eventData)
        {
            if (eventData.dragging)
            {
                return;
            }

            mainScreenPresenter.OnClickTable();
            RegisterPointerClick(null, eventData);
        }

        public void OnDragOnTable(PointerEventData eventData)
        {
            mainScreenPresenter.OnDragOnTable(eventData);
        }

        private bool WillBeDoubleClick(object obj)
        {
            // True only when one click is pending on the same object and is recent enough: with a
            // duration of 0.3, a click at 10.0 followed by one on the same die at 10.2 is a
            // double, but one at 10.4 is not.
            return clickCount == 1
                && Equals(obj, lastClickedObject)
                && Time.time < lastClickTime + config.DoubleClickDuration;
        }

        private void RegisterPointerDown(object obj, PointerEventData evt)
        {
            lastPressObject = obj;
        }

        private void RegisterPointerUp(object obj, PointerEventData evt)
        {
        }

        private void RegisterPointerClick(object obj, PointerEventData evt)
        {
            // After a double click the count goes back to zero, so a third quick click counts as a
            // new single click rather than a second double.
            clickCount = WillBeDoubleClick(obj) ? 0 : 1;
            lastClickedObject = obj;
            lastClickTime = Time.time;
        }
    }
}
