/*
 * Keeps a list of callbacks and, on Fire, calls each with the value in the order they were added.
 * An action added twice runs twice, and RemoveAction takes out only its first occurrence.
 */
using System;
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Utility
{
    public class Signal<T>
    {
        private readonly List<Action<T>> actions = new List<Action<T>>();

        public void AddAction(Action<T> action)
        {
            actions.Add(action);
        }

        public void RemoveAction(Action<T> action)
        {
            actions.Remove(action);
        }

        public void ClearActions()
        {
            actions.Clear();
        }

        public void Fire(T value)
        {
            // Copy so that actions may add or remove actions while firing.
            Action<T>[] currentActions = actions.ToArray();
            for (int i = 0; i < currentActions.Length; i++)
            {
                currentActions[i](value);
            }
        }
    }
}
