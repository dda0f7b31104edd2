using MelriRia;

/// <summary>
/// Draws the flying sack of a spin. The big (diamond) sack is tried first, then the small (flying)
/// one; each only when enabled, when enough spins passed since the last sack of its kind, and then
/// with a one in N chance (N the sack's odds; 0 or less never). The win is a whole number of total
/// bets between the sack's least and most.
/// </summary>
public class FlyingSackGenerator
{
	/// <summary>A drawn sack: what it pays, in total bets, and its kind.</summary>
	public class SackWin
	{
		public int winAmount;
		public SackWinType sackType;

		public SackWin(int winAmount, SackWinType sackType)
		{
			this.winAmount = winAmount;
			this.sackType = sackType;
		}
	}

	private readonly bool enableFlyingSack;
	private readonly bool enableDiamondSack;

	public FlyingSackGenerator(bool enableFlyingSack, bool enableDiamondSack)
	{
		this.enableFlyingSack = enableFlyingSack;
		this.enableDiamondSack = enableDiamondSack;
	}

	/// <summary>The sack of this spin, or null when there is none.</summary>
	public SackWin GenerateSackWin(FlyingSackData odds, int spinsSinceFlyingSack, int spinsSinceDiamondSack)
	{
		if (odds == null)
		{
			return null;
		}
		if (enableDiamondSack && spinsSinceDiamondSack >= odds.diamond_minIntervalBetweenSacks && isDrawn(odds.diamond_probability))
		{
			return new SackWin(drawWin(odds.diamond_minWinAmount, odds.diamond_maxWinAmount), SackWinType.BIG);
		}
		if (enableFlyingSack && spinsSinceFlyingSack >= odds.minIntervalBetweenSacks && isDrawn(odds.probability))
		{
			return new SackWin(drawWin(odds.minWinAmount, odds.maxWinAmount), SackWinType.SMALL);
		}
		return null;
	}

	private static bool isDrawn(int oneIn)
	{
		if (oneIn <= 0)
		{
			return false;
		}
		return UnityEngine.Random.Range(0, oneIn) == 0;
	}

	private static int drawWin(int min, int max)
	{
		if (max < min)
		{
			max = min;
		}
		return UnityEngine.Random.Range(min, max + 1);
	}
}
