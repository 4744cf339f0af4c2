/*
 * Read-only view of a result set: its entries and the total for each type.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Domain.DieResult
{
    public interface IReadOnlyDieResultSet
    {
        IReadOnlyList<DieResult> Results { get; }

        int GetValueFor(DieResultType type);
    }
}
