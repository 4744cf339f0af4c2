/*
 * Equality comparer for roller state codes, used as the state dictionary's key comparer; equal
 * codes hash to the same integer value.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public class DiceRollerStateCodeComparer : IEqualityComparer<DiceRollerStateCode>
    {
        public bool Equals(DiceRollerStateCode x, DiceRollerStateCode y)
        {
            return x == y;
        }

        public int GetHashCode(DiceRollerStateCode obj)
        {
            return (int)obj;
        }
    }
}
