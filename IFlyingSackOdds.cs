/// <summary>
/// Default flying sack odds of a machine. The odds are "one in N" chances per spin, allowed once
/// the spins since the last sack reach the interval; wins are multiples of the total bet.
/// </summary>
public interface IFlyingSackOdds
{
	int DEFAULT_ODDS_FLYING_SACK { get; }
	int DEFAULT_SPINS_BETWEEEN_FLYING_SACK { get; }
	int DEFAULT_FLYING_SACK_MIN_WIN { get; }
	int DEFAULT_FLYING_SACK_MAX_WIN { get; }
	int DEFAULT_ODDS_DIAMOND { get; }
	int DEFAULT_SPINS_BETWEEEN_DIAMOND { get; }
	int DEFAULT_DIAMOND_MIN_WIN { get; }
	int DEFAULT_DIAMOND_MAX_WIN { get; }
}
