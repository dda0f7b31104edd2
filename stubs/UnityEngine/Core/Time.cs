// Stand-in for Unity's UnityEngine.Time (engine not rebuilt): clocks driven by EngineLoop.Step.
using System;

namespace UnityEngine
{
	public static partial class Time
	{
		// Scaled game time at the start of the current frame, kept in double so long runs stay exact.
		internal static double s_Time;
		internal static float s_DeltaTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }

		public static float deltaTime { get { return s_DeltaTime; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative");
				s_TimeScale = value;
			}
		}

		internal static void ResetClock()
		{
			s_Time = 0.0;
			s_DeltaTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
