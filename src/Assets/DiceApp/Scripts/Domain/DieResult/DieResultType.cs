/*
 * Kinds of outcome a die face can show, summed per type.
 */
namespace Assets.DiceApp.Scripts.Domain.DieResult
{
    public enum DieResultType
    {
        Number,
        Success,
        Failure,
        Advantage,
        Threat,
        Triumph,
        Despair,
        Explosion
    }
}
