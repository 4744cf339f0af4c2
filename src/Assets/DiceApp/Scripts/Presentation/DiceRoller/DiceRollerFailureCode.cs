/*
 * Reasons a dice roller request can be refused.
 */
namespace Assets.DiceApp.Scripts.Presentation.DiceRoller
{
    public enum DiceRollerFailureCode
    {
        InvalidState,
        DiceLimitReached,
        DiceAreNotExplodable,
        DiceAreNotSameType
    }
}
