/*
 * The two numbers that size the Preloader's batches.
 */
using System;

namespace Assets.DiceApp.Scripts.Composition
{
    [Serializable]
    public class PreloaderConfig
    {
        public int DiceCountPerType;

        public int DiceCountPerFrame;
    }
}
