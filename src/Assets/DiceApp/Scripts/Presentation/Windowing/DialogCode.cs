/*
 * Identifies nine dialogs by code, such as the navigation drawer and preset dialogs.
 */
namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public enum DialogCode
    {
        NavigationDrawer,
        ChooseDice,
        CreatePreset,
        DeletePreset,
        OverwritePreset,
        FailedPreset,
        DiceLimit,
        ModifyResultsDialog,
        RadialMenu
    }
}
