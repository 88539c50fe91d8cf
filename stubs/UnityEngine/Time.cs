// Stand-in for UnityEngine.Time: the clock of the stand-in's frame loop (fixed step Engine.DeltaTime per frame, scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time;
        internal static float s_FixedTime;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;

        public static float timeScale = 1f;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Reset()
        {
            s_Time = 0f;
            s_FixedTime = 0f;
            s_DeltaTime = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
        }
    }
}
