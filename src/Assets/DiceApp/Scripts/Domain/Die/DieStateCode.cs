/*
 * Lifecycle states of a single die, each with its own state object.
 */
namespace Assets.DiceApp.Scripts.Domain.Die
{
    public enum DieStateCode
    {
        Despawned,
        Aligning,
        Rolling,
        Lifting
    }
}
