/*
 * Compares DialogCode values with == and hashes each one by its integer value, for use as a
 * dictionary key comparer.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public class DialogCodeComparer : IEqualityComparer<DialogCode>
    {
        public bool Equals(DialogCode x, DialogCode y)
        {
            return x == y;
        }

        public int GetHashCode(DialogCode obj)
        {
            return (int)obj;
        }
    }
}
