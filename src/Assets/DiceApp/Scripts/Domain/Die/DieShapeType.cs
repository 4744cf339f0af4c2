/*
 * Geometry kinds a die shape model can have.
 */
namespace Assets.DiceApp.Scripts.Domain.Die
{
    public enum DieShapeType
    {
        D6,
        D8,
        D12,
        D20
    }
}
