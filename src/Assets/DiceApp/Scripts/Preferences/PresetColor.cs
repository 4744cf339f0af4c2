/*
 * Colours a saved preset can be given.
 */
namespace Assets.DiceApp.Scripts.Preferences
{
    public enum PresetColor
    {
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        Purple
    }
}
