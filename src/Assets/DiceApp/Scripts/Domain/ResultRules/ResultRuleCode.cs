/*
 * Keys for the optional result rules that ResultRuleProcessor applies.
 */
namespace Assets.DiceApp.Scripts.Domain.ResultRules
{
    public enum ResultRuleCode
    {
        GenesysAddSuccessForTriumph,
        GenesysAddFailureForDespair,
        GenesysSubtractFailures,
        GenesysSubtractThreats
    }
}
