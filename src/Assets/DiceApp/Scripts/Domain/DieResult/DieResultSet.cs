/*
 * Keeps at most one entry per result type in a small list that is searched in order. All writes go
 * through SetValueFor, so adding a result sums it into the existing entry, and a total of zero or
 * less removes the entry.
 */
using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Domain.DieResult
{
    // Sums of results per result type; only types whose sum is above zero are kept.
    public class DieResultSet : IReadOnlyDieResultSet
    {
        /// <summary>
        /// Shared instance typed as read-only, so callers cannot add to it through this field.
        /// </summary>
        public static readonly IReadOnlyDieResultSet Empty = new DieResultSet();

        private readonly List<DieResult> results = new List<DieResult>();

        public IReadOnlyList<DieResult> Results => results;

        public int GetValueFor(DieResultType type)
        {
            int index = IndexOf(type);
            // A missing type reads as 0, which matches how zero totals are removed.
            return index >= 0 ? results[index].Value : 0;
        }

        public void SetValueFor(DieResultType type, int value)
        {
            int index = IndexOf(type);

            if (value > 0)
            {
                if (index >= 0)
                {
                    results[index] = new DieResult(type, value);
                }
                else
                {
                    results.Add(new DieResult(type, value));
                }
            }
            else if (index >= 0)
            {
                results.RemoveAt(index);
            }
        }

        public void Add(DieResult result)
        {
            // Example: with Success 2 stored, adding Success -2 gives 0, so the Success entry is
            // removed.
            SetValueFor(result.Type, GetValueFor(result.Type) + result.Value);
        }

        public void Add(IReadOnlyDieResultSet other)
        {
            IReadOnlyList<DieResult> otherResults = other.Results;
            for (int i = 0; i < otherResults.Count; i++)
            {
                Add(otherResults[i]);
            }
        }

        public void Clear()
        {
            results.Clear();
        }

        private int IndexOf(DieResultType type)
        {
            for (int i = 0; i < results.Count; i++)
            {
                if (results[i].Type == type)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
