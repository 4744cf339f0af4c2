/*
 * Groups a die can belong to, as set in die metadata.
 */
namespace Assets.DiceApp.Scripts.Domain.Die
{
    public enum DiceGroupCode
    {
        Numbered,
        Genesys
    }
}
