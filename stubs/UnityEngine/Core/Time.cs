// Stand-in for Unity's UnityEngine.Time: game time advanced by the stand-in driver, one 1/60 s frame at a time
// (deltaTime = fixedDeltaTime = 1/60, one fixed step per frame).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameDuration = 1f / 60f;

        public static int frameCount { get; internal set; }

        public static float time
        {
            get { return (float)(frameCount / 60.0); }
        }

        public static float deltaTime
        {
            get { return FrameDuration; }
        }

        public static float fixedDeltaTime
        {
            get { return FrameDuration; }
        }
    }
}
