namespace MelriRia
{
	/// <summary>
	/// Reel hook added for a timed challenge stage: links each shown reel symbol to its timed challenge
	/// data.
	/// </summary>
	public class ReelChallengeExperience : SideExperienceOnReelHooks
	{
		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<TimedChallengeSideExperienceSymbolData>(symbolData, SideExperienceDataType.TIMED_CHALLENGE_DATA, typedData => typedData.symbol = symbol);
		}
	}
}
