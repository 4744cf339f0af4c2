/*
 * Kinds of die the app can build, plus None.
 */
namespace Assets.DiceApp.Scripts.Domain.Die
{
    public enum DieType
    {
        None,
        D6,
        D20,
        Boost,
        Setback,
        Ability,
        Difficulty,
        Proficiency,
        Challenge
    }
}
