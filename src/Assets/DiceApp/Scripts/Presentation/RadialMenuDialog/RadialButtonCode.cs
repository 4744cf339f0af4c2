/*
 * Names the radial menu's four buttons, with None for no button.
 */
namespace Assets.DiceApp.Scripts.Presentation.RadialMenuDialog
{
    public enum RadialButtonCode
    {
        None,
        TopButton,
        LeftButton,
        BottomButton,
        RightButton
    }
}
