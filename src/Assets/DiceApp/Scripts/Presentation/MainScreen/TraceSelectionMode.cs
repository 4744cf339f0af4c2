/*
 * Names whether a trace is idle, selecting or deselecting.
 */
namespace Assets.DiceApp.Scripts.Presentation.MainScreen
{
    public enum TraceSelectionMode
    {
        None,
        Selecting,
        Deselecting
    }
}
