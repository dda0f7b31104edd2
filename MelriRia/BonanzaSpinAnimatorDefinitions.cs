namespace MelriRia
{
	/// <summary>
	/// Timing of the stepped (bonanza) reel spin. The animator ticks every reel once per interval:
	/// a reel speeds up by its acceleration up to its maximal speed until it passes its target, then
	/// walks through the stop array, which brings it back up in shrinking steps and lands it.
	/// Quick spins populate fewer symbols and move faster.
	/// </summary>
	public static class BonanzaSpinAnimatorDefinitions
	{
		/// <summary>Time step, in seconds, used to integrate the speed of a reel.</summary>
		public const float TIME_INTERVAL = 0.02f;

		/// <summary>
		/// Steps (in m_EaseMultiplier units, subtracted from the reel's height) of the landing.
		/// They add up to -25, so with the multiplier they lift the reel the 2.5 symbol heights it
		/// was sent past its result.
		/// </summary>
		public static readonly int[] m_nStopArray = { -5, -5, -4, -4, -3, -2, -1, -1 };
		public const int STOP_ARRAY_NUM = 8;
		public const float m_EaseMultiplier = 0.1f;

		public static float getTimeInterval(SPIN_SPEED_SETTINGS speed)
		{
			return speed == SPIN_SPEED_SETTINGS.QUICK ? 0.015f : TIME_INTERVAL;
		}

		/// <summary>Speed gained per second, in units per second.</summary>
		public static float getReelAcceleration(SPIN_SPEED_SETTINGS speed)
		{
			return speed == SPIN_SPEED_SETTINGS.QUICK ? 600f : 350f;
		}

		/// <summary>Top speed of a reel, in units per second.</summary>
		public static float getMaxReelSpeed(SPIN_SPEED_SETTINGS speed)
		{
			return speed == SPIN_SPEED_SETTINGS.QUICK ? 60f : 40f;
		}

		/// <summary>Symbols added to the first reel's strip for a spin.</summary>
		public static int getNumOfPopulatedSymbol(SPIN_SPEED_SETTINGS speed)
		{
			return speed == SPIN_SPEED_SETTINGS.QUICK ? 12 : 20;
		}

		/// <summary>Extra symbols each next reel gets, so the reels land one after another.</summary>
		public static int getPopulateSymbolsStep(SPIN_SPEED_SETTINGS speed)
		{
			return speed == SPIN_SPEED_SETTINGS.QUICK ? 2 : 4;
		}
	}
}
