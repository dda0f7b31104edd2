using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's default flying sack odds, as set in its MachineSettings.xml: a "one in N" chance
	/// per spin for the small (flying) and the big (diamond) sack, the least spins between two sacks,
	/// and the least and most each pays in total bets.
	/// </summary>
	[Serializable]
	public class FlyingSackOdds : IFlyingSackOdds
	{
		public int DEFAULT_ODDS_FLYING_SACK { get; set; } = 30;
		public int DEFAULT_SPINS_BETWEEEN_FLYING_SACK { get; set; } = 10;
		public int DEFAULT_FLYING_SACK_MIN_WIN { get; set; } = FlyingSackData.DEFAULT_FLYING_SACK_MIN_WIN;
		public int DEFAULT_FLYING_SACK_MAX_WIN { get; set; } = FlyingSackData.DEFAULT_FLYING_SACK_MAX_WIN;
		public int DEFAULT_ODDS_DIAMOND { get; set; } = 200;
		public int DEFAULT_SPINS_BETWEEEN_DIAMOND { get; set; } = 50;
		public int DEFAULT_DIAMOND_MIN_WIN { get; set; } = FlyingSackData.DEFAULT_DIAMOND_MIN_WIN;
		public int DEFAULT_DIAMOND_MAX_WIN { get; set; } = FlyingSackData.DEFAULT_DIAMOND_MAX_WIN;
	}
}
