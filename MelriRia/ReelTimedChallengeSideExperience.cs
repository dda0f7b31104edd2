namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to its timed challenge data, so the challenge animator can copy
	/// the symbol graphics.
	/// </summary>
	public class ReelTimedChallengeSideExperience : SideExperienceOnReelHooks
	{
		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<TimedChallengeSideExperienceSymbolData>(symbolData, SideExperienceDataType.TIMED_CHALLENGE_DATA, typedData => typedData.symbol = symbol);
		}
	}
}
