// Stand-in for the GoKit tween engine's easing equations (plug-in not shipped): the Penner curves behind GoEaseType.
using System;

namespace GoEasing
{
	/// <summary>
	/// Robert Penner's easing equations. Each takes the elapsed time t, the start value b, the
	/// change c and the duration d, and returns the eased value.
	/// </summary>
	internal static class GoEaseFunctions
	{
		private const float PI = (float)Math.PI;
		private const float HALF_PI = PI / 2f;

		/// <summary>The equation for an ease type.</summary>
		public static Func<float, float, float, float, float> get(GoEaseType easeType)
		{
			switch (easeType)
			{
				case GoEaseType.Linear: return Linear;
				case GoEaseType.SineIn: return SineIn;
				case GoEaseType.SineOut: return SineOut;
				case GoEaseType.SineInOut: return SineInOut;
				case GoEaseType.QuadIn: return QuadIn;
				case GoEaseType.QuadOut: return QuadOut;
				case GoEaseType.QuadInOut: return QuadInOut;
				case GoEaseType.CubicIn: return CubicIn;
				case GoEaseType.CubicOut: return CubicOut;
				case GoEaseType.CubicInOut: return CubicInOut;
				case GoEaseType.QuartIn: return QuartIn;
				case GoEaseType.QuartOut: return QuartOut;
				case GoEaseType.QuartInOut: return QuartInOut;
				case GoEaseType.QuintIn: return QuintIn;
				case GoEaseType.QuintOut: return QuintOut;
				case GoEaseType.QuintInOut: return QuintInOut;
				case GoEaseType.ExpoIn: return ExpoIn;
				case GoEaseType.ExpoOut: return ExpoOut;
				case GoEaseType.ExpoInOut: return ExpoInOut;
				case GoEaseType.CircIn: return CircIn;
				case GoEaseType.CircOut: return CircOut;
				case GoEaseType.CircInOut: return CircInOut;
				case GoEaseType.ElasticIn: return ElasticIn;
				case GoEaseType.ElasticOut: return ElasticOut;
				case GoEaseType.ElasticInOut: return ElasticInOut;
				case GoEaseType.BackIn: return BackIn;
				case GoEaseType.BackOut: return BackOut;
				case GoEaseType.BackInOut: return BackInOut;
				case GoEaseType.BounceIn: return BounceIn;
				case GoEaseType.BounceOut: return BounceOut;
				case GoEaseType.BounceInOut: return BounceInOut;
				case GoEaseType.Punch: return Punch;
				default: return Linear;
			}
		}

		public static float Linear(float t, float b, float c, float d)
		{
			return c * t / d + b;
		}

		public static float SineIn(float t, float b, float c, float d)
		{
			return -c * (float)Math.Cos(t / d * HALF_PI) + c + b;
		}

		public static float SineOut(float t, float b, float c, float d)
		{
			return c * (float)Math.Sin(t / d * HALF_PI) + b;
		}

		public static float SineInOut(float t, float b, float c, float d)
		{
			return -c / 2f * ((float)Math.Cos(PI * t / d) - 1f) + b;
		}

		public static float QuadIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t + b;
		}

		public static float QuadOut(float t, float b, float c, float d)
		{
			t /= d;
			return -c * t * (t - 2f) + b;
		}

		public static float QuadInOut(float t, float b, float c, float d)
		{
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * t * t + b;
			t -= 1f;
			return -c / 2f * (t * (t - 2f) - 1f) + b;
		}

		public static float CubicIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t + b;
		}

		public static float CubicOut(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return c * (t * t * t + 1f) + b;
		}

		public static float CubicInOut(float t, float b, float c, float d)
		{
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * t * t * t + b;
			t -= 2f;
			return c / 2f * (t * t * t + 2f) + b;
		}

		public static float QuartIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t * t + b;
		}

		public static float QuartOut(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return -c * (t * t * t * t - 1f) + b;
		}

		public static float QuartInOut(float t, float b, float c, float d)
		{
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * t * t * t * t + b;
			t -= 2f;
			return -c / 2f * (t * t * t * t - 2f) + b;
		}

		public static float QuintIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t * t * t + b;
		}

		public static float QuintOut(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return c * (t * t * t * t * t + 1f) + b;
		}

		public static float QuintInOut(float t, float b, float c, float d)
		{
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * t * t * t * t * t + b;
			t -= 2f;
			return c / 2f * (t * t * t * t * t + 2f) + b;
		}

		public static float ExpoIn(float t, float b, float c, float d)
		{
			return t == 0f ? b : c * (float)Math.Pow(2.0, 10.0 * (t / d - 1f)) + b;
		}

		public static float ExpoOut(float t, float b, float c, float d)
		{
			return t == d ? b + c : c * (-(float)Math.Pow(2.0, -10.0 * t / d) + 1f) + b;
		}

		public static float ExpoInOut(float t, float b, float c, float d)
		{
			if (t == 0f)
				return b;
			if (t == d)
				return b + c;
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * (float)Math.Pow(2.0, 10.0 * (t - 1f)) + b;
			t -= 1f;
			return c / 2f * (-(float)Math.Pow(2.0, -10.0 * t) + 2f) + b;
		}

		/// <summary>
		/// The Math.Max(0f, …) under each square root in the three Circ equations makes a time
		/// outside 0 to d give a finite value, where Penner's and GoKit's Circ equations take the
		/// square root unclamped and give NaN there; for example, CircIn at t/d = 1.2 gives 1 −
		/// 1.44 = −0.44 inside the root, which becomes 0 here and yields b + c.
		/// </summary>
		public static float CircIn(float t, float b, float c, float d)
		{
			t /= d;
			return -c * ((float)Math.Sqrt(Math.Max(0f, 1f - t * t)) - 1f) + b;
		}

		public static float CircOut(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return c * (float)Math.Sqrt(Math.Max(0f, 1f - t * t)) + b;
		}

		public static float CircInOut(float t, float b, float c, float d)
		{
			t /= d / 2f;
			if (t < 1f)
				return -c / 2f * ((float)Math.Sqrt(Math.Max(0f, 1f - t * t)) - 1f) + b;
			t -= 2f;
			return c / 2f * ((float)Math.Sqrt(Math.Max(0f, 1f - t * t)) + 1f) + b;
		}

		public static float ElasticIn(float t, float b, float c, float d)
		{
			if (t == 0f)
				return b;
			t /= d;
			if (t == 1f)
				return b + c;
			float p = d * 0.3f;
			float s = p / 4f;
			t -= 1f;
			return -(c * (float)Math.Pow(2.0, 10.0 * t) * (float)Math.Sin((t * d - s) * (2f * PI) / p)) + b;
		}

		public static float ElasticOut(float t, float b, float c, float d)
		{
			if (t == 0f)
				return b;
			t /= d;
			if (t == 1f)
				return b + c;
			float p = d * 0.3f;
			float s = p / 4f;
			return c * (float)Math.Pow(2.0, -10.0 * t) * (float)Math.Sin((t * d - s) * (2f * PI) / p) + c + b;
		}

		public static float ElasticInOut(float t, float b, float c, float d)
		{
			if (t == 0f)
				return b;
			t /= d / 2f;
			if (t == 2f)
				return b + c;
			float p = d * (0.3f * 1.5f);
			float s = p / 4f;
			t -= 1f;
			if (t < 0f)
				return -0.5f * (c * (float)Math.Pow(2.0, 10.0 * t) * (float)Math.Sin((t * d - s) * (2f * PI) / p)) + b;
			return c * (float)Math.Pow(2.0, -10.0 * t) * (float)Math.Sin((t * d - s) * (2f * PI) / p) * 0.5f + c + b;
		}

		private const float BACK_OVERSHOOT = 1.70158f;

		public static float BackIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * ((BACK_OVERSHOOT + 1f) * t - BACK_OVERSHOOT) + b;
		}

		public static float BackOut(float t, float b, float c, float d)
		{
			t = t / d - 1f;
			return c * (t * t * ((BACK_OVERSHOOT + 1f) * t + BACK_OVERSHOOT) + 1f) + b;
		}

		public static float BackInOut(float t, float b, float c, float d)
		{
			float s = BACK_OVERSHOOT * 1.525f;
			t /= d / 2f;
			if (t < 1f)
				return c / 2f * (t * t * ((s + 1f) * t - s)) + b;
			t -= 2f;
			return c / 2f * (t * t * ((s + 1f) * t + s) + 2f) + b;
		}

		public static float BounceOut(float t, float b, float c, float d)
		{
			t /= d;
			if (t < 1f / 2.75f)
				return c * (7.5625f * t * t) + b;
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return c * (7.5625f * t * t + 0.75f) + b;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return c * (7.5625f * t * t + 0.9375f) + b;
			}
			t -= 2.625f / 2.75f;
			return c * (7.5625f * t * t + 0.984375f) + b;
		}

		public static float BounceIn(float t, float b, float c, float d)
		{
			return c - BounceOut(d - t, 0f, c, d) + b;
		}

		public static float BounceInOut(float t, float b, float c, float d)
		{
			if (t < d / 2f)
				return BounceIn(t * 2f, 0f, c, d) * 0.5f + b;
			return BounceOut(t * 2f - d, 0f, c, d) * 0.5f + c * 0.5f + b;
		}

		/// <summary>
		/// Reaches the full change within the first fifth of the time, then swings back and forth
		/// around the start with a shrinking amplitude and ends exactly on the start value.
		/// </summary>
		public static float Punch(float t, float b, float c, float d)
		{
			if (t <= 0f || t >= d)
				return b;
			float p = t / d;
			float decay = (float)Math.Pow(1f - p, 2.0);
			// At p = 0.2 the decay is 0.64 and the sine is 1, so dividing by 0.64 makes that peak c.
			return c * decay * (float)Math.Sin(p * PI * 2.5f) / 0.64f + b;
		}
	}
}
