/// <summary>
/// Draws a bonus score between a least and a most value, as a multiple of the lowest bonus
/// denomination (so a server-given score can always be split by it).
/// </summary>
public class BonusScoreGenerator
{
	public static readonly int MAX_SCORE_MULTIPLYIER = 625;
	public static readonly int MIN_SCORE_MULTIPLYIER = 75;

	private readonly int lowestDenomination;
	private readonly int minScore;
	private readonly int maxScore;

	public BonusScoreGenerator(int lowestDenomination, int minScore, int maxScore)
	{
		this.lowestDenomination = lowestDenomination;
		this.minScore = minScore;
		this.maxScore = maxScore < minScore ? minScore : maxScore;
	}

	/// <summary>
	/// E.g. denomination 25 between 75 and 625 gives one of 75, 100, ..., 625, all equally likely.
	/// </summary>
	public int GenerateBonusScore()
	{
		if (lowestDenomination <= 0)
		{
			return UnityEngine.Random.Range(minScore, maxScore + 1);
		}
		int lowestStep = (minScore + lowestDenomination - 1) / lowestDenomination;
		int highestStep = maxScore / lowestDenomination;
		if (highestStep < lowestStep)
		{
			return lowestStep * lowestDenomination;
		}
		return UnityEngine.Random.Range(lowestStep, highestStep + 1) * lowestDenomination;
	}
}
