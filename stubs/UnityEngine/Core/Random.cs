// Stand-in for Unity's UnityEngine.Random (engine not rebuilt): a process-wide generator, seeded per run as the engine does.
using System;

namespace UnityEngine
{
	public static partial class Random
	{
		static System.Random s_Generator = new System.Random();

		// Max is exclusive; when max is below min the range is reversed, as in Unity.
		public static int Range(int min, int max)
		{
			if (max > min) return min + s_Generator.Next(max - min);
			if (max < min) return min - s_Generator.Next(min - max);
			return min;
		}

		// Both ends are inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return s_Generator.Next(0x1000000 + 1) / (float)0x1000000; }
		}
	}
}
