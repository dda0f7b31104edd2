/// <summary>
/// What a mystery box pays: a whole number of total bets drawn from one up to the pay table value of
/// the mystery box symbols.
/// </summary>
public class MysteryBoxResult
{
	public long Result { get; private set; }

	public MysteryBoxResult(long totalBet, int maxMultiplier)
	{
		int multiplier = maxMultiplier < 1 ? 1 : UnityEngine.Random.Range(1, maxMultiplier + 1);
		Result = totalBet * multiplier;
	}
}
