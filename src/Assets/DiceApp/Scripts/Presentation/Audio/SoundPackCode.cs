/*
 * Sets of sound effects a user can select.
 */
namespace Assets.DiceApp.Scripts.Presentation.Audio
{
    public enum SoundPackCode
    {
        Standard,
        Retro
    }
}
