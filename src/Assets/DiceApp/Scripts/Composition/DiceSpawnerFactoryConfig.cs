/*
 * Holds an initial pool capacity, serialized so it can be set in the inspector.
 */
using System;

namespace Assets.DiceApp.Scripts.Composition
{
    [Serializable]
    public class DiceSpawnerFactoryConfig
    {
        public int PoolInitialCapacity;
    }
}
