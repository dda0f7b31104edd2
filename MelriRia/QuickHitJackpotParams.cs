using System;

namespace MelriRia
{
	/// <summary>
	/// One quick-hit jackpot of a machine: its kind (by number of quick-hit symbols), the least bet and
	/// matches that win it, its starting pool, whether it pays a multiple of the bet instead of a pool,
	/// and whether its win screen is shown. A struct: QuickHitJackpot takes
	/// default(QuickHitJackpotParams) as "no jackpot picked".
	/// </summary>
	[Serializable]
	public struct QuickHitJackpotParams
	{
		public eJackpotType jackpotType;
		public long initialJackpot;
		public int minimumBet;
		public int numOfMatches;
		public QuickHitJackpotBetMultiplierConfiguration QuickHitJackpotBetMultiplierConfig = new QuickHitJackpotBetMultiplierConfiguration();
		public QuickHitJackpotDisplayConfig QuickHitJackpotDisplayConfig = new QuickHitJackpotDisplayConfig();

		public QuickHitJackpotParams()
		{
		}
	}

	/// <summary>A quick-hit jackpot that pays betMultiplier times the bet rather than a pool.</summary>
	[Serializable]
	public class QuickHitJackpotBetMultiplierConfiguration
	{
		public bool hasBetMultiplier;
		public long betMultiplier;
	}
}
