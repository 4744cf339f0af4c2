/*
 * Groups the four window states into two halves, so callers can ask whether a window is showing or
 * going away without checking each state.
 */
namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public static class WindowExtensions
    {
        public static bool IsOpenOrOpening(this Window window)
        {
            return window.CurrentState == WindowState.Open || window.CurrentState == WindowState.Opening;
        }

        public static bool IsClosedOrClosing(this Window window)
        {
            return window.CurrentState == WindowState.Closed || window.CurrentState == WindowState.Closing;
        }
    }
}
