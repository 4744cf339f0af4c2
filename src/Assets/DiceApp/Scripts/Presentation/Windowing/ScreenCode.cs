/*
 * Identifies the app's screens; Startup opens Main or ChooseGame first.
 */
namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public enum ScreenCode
    {
        Main,
        ChooseGame,
        Settings,
        Theme,
        ChooseWallpaper,
        ChooseSoundPack,
        Shop,
        Help,
        Credits
    }
}
