/*
 * Identifies the wallpapers the table offers: Example and Felt.
 */
namespace Assets.DiceApp.Scripts.Presentation.Table
{
    public enum WallpaperCode
    {
        Example,
        Felt
    }
}
