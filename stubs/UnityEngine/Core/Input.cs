// Stand-in for Unity's UnityEngine.Input: the keys pressed and the accelerometer, as the stand-in driver sets them
// (Driver.PressKey makes GetKeyDown true during the next frame only; Driver.SetAcceleration sets acceleration).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressedNextFrame = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; } = Vector3.zero;

        public static bool GetKeyDown(KeyCode key)
        {
            return downThisFrame.Contains(key);
        }

        internal static void BeginFrame()
        {
            downThisFrame.Clear();
            downThisFrame.UnionWith(pressedNextFrame);
            pressedNextFrame.Clear();
        }

        internal static void EndFrame()
        {
            downThisFrame.Clear();
        }

        internal static void Reset()
        {
            pressedNextFrame.Clear();
            downThisFrame.Clear();
            acceleration = Vector3.zero;
        }
    }
}
