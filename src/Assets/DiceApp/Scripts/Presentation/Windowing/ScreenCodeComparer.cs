/*
 * Compares ScreenCode values with == and hashes each one by its integer value, for use as a
 * dictionary key comparer.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public class ScreenCodeComparer : IEqualityComparer<ScreenCode>
    {
        public bool Equals(ScreenCode x, ScreenCode y)
        {
            return x == y;
        }

        public int GetHashCode(ScreenCode obj)
        {
            return (int)obj;
        }
    }
}
