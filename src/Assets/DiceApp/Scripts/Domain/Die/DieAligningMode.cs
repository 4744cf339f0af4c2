/*
 * Easing modes a die's context stores for its aligning moves.
 */
namespace Assets.DiceApp.Scripts.Domain.Die
{
    public enum DieAligningMode
    {
        Linear,
        Accelerating
    }
}
