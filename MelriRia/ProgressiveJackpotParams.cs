using System;

namespace MelriRia
{
	/// <summary>
	/// One progressive jackpot of a machine (bronze, silver or gold by jackpotType): the amount it
	/// starts from, how much it rises per tick, and what a spin needs to win it (at least
	/// minimumBet and numOfMatches matching symbols).
	/// </summary>
	[Serializable]
	public class ProgressiveJackpotParams
	{
		public eJackpotType jackpotType;
		public long initialJackpot;
		public int jackpotRisePerTick;
		public int minimumBet;
		public int numOfMatches;
	}
}
