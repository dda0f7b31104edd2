namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the reward-from-symbol data of its result symbol.
	/// </summary>
	public class ReelRewardFromSymbolSideExperience : SideExperienceOnReelHooks
	{
		private Reel m_Reel;

		public ReelRewardFromSymbolSideExperience(Reel reel)
		{
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<RewardFromSymbolSideExperienceSymbolData>(symbolData, SideExperienceDataType.REWARD_FROM_SYMBOL, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reel = m_Reel;
			});
		}
	}
}
