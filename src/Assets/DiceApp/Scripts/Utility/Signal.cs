using System;
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Utility
{
    public class Signal
    {
        private readonly List<Action> actions = new List<Action>();

        public void AddAction(Action action)
        {
            actions.Add(action);
        }

        public void Fire()
        {
            // Copy so that actions may add or remove actions while firing.
            Action[] currentActions = actions.ToArray();
            for (int i = 0; i < currentActions.Length; i++)
            {
                currentActions[i]();
            }
        }
    }
}
