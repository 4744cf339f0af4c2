/*
 * States of the dice roller as a whole: aligning, rolling or lifting.
 */
namespace Assets.DiceApp.Scripts.Domain.DiceRoller
{
    public enum DiceRollerStateCode
    {
        Aligning,
        Rolling,
        Lifting
    }
}
