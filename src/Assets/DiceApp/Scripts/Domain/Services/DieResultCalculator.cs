/*
 * Checks result sets against result metadata. IsExplodable returns true as soon as any entry's
 * type is marked explodable, and false for an empty set.
 */
using System.Collections.Generic;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Metadata.DieResult;

namespace Assets.DiceApp.Scripts.Domain.Services
{
    public class DieResultCalculator
    {
        private readonly DieResultMetadataProvider dieResultMetadataProvider;

        public DieResultCalculator(DieResultMetadataProvider dieResultMetadataProvider)
        {
            this.dieResultMetadataProvider = dieResultMetadataProvider;
        }

        public bool IsExplodable(IReadOnlyDieResultSet resultSet)
        {
            // DieResult.DieResult is qualified because the namespace and the struct have the same
            // name.
            IReadOnlyList<DieResult.DieResult> results = resultSet.Results;
            for (int i = 0; i < results.Count; i++)
            {
                if (dieResultMetadataProvider.IsExplodable(results[i].Type))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
