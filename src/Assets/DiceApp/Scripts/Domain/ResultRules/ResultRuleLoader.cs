/*
 * Registers four result rules with a processor in a fixed order. Triumphs add successes and
 * despairs add failures. Then successes cancel against failures and advantages against threats.
 * Each rule edits the set in place.
 */
using Assets.DiceApp.Scripts.Domain.DieResult;

namespace Assets.DiceApp.Scripts.Domain.ResultRules
{
    public class ResultRuleLoader
    {
        public void LoadRules(ResultRuleProcessor processor)
        {
            // The order of registration is the order of processing, so triumphs and despairs are
            // counted before any cancelling. Example: 1 Triumph, 1 Success and 2 Failures become 2
            // Successes and 2 Failures, which then cancel to none of either.
            processor.AddRule(ResultRuleCode.GenesysAddSuccessForTriumph, AddSuccessForTriumph);
            processor.AddRule(ResultRuleCode.GenesysAddFailureForDespair, AddFailureForDespair);
            processor.AddRule(ResultRuleCode.GenesysSubtractFailures, SubtractFailures);
            processor.AddRule(ResultRuleCode.GenesysSubtractThreats, SubtractThreats);
        }

        private static void AddSuccessForTriumph(DieResultSet resultSet)
        {
            int triumphs = resultSet.GetValueFor(DieResultType.Triumph);
            resultSet.SetValueFor(DieResultType.Success, resultSet.GetValueFor(DieResultType.Success) + triumphs);
        }

        private static void AddFailureForDespair(DieResultSet resultSet)
        {
            int despairs = resultSet.GetValueFor(DieResultType.Despair);
            resultSet.SetValueFor(DieResultType.Failure, resultSet.GetValueFor(DieResultType.Failure) + despairs);
        }

        private static void SubtractFailures(DieResultSet resultSet)
        {
            Cancel(resultSet, DieResultType.Success, DieResultType.Failure);
        }

        private static void SubtractThreats(DieResultSet resultSet)
        {
            Cancel(resultSet, DieResultType.Advantage, DieResultType.Threat);
        }

        // Each result of one type cancels one result of the opposing type.
        private static void Cancel(DieResultSet resultSet, DieResultType type, DieResultType opposingType)
        {
            int value = resultSet.GetValueFor(type);
            int opposingValue = resultSet.GetValueFor(opposingType);
            // Example: 3 Advantages and 5 Threats cancel 3 each, which leaves no Advantage entry
            // and 2 Threats.
            int cancelled = value < opposingValue ? value : opposingValue;

            resultSet.SetValueFor(type, value - cancelled);
            resultSet.SetValueFor(opposingType, opposingValue - cancelled);
        }
    }
}
