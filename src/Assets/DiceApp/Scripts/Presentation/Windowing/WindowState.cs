/*
 * The four states a window passes through, with Opening and Closing as the transitions.
 */
namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    public enum WindowState
    {
        Closed,
        Opening,
        Open,
        Closing
    }
}
