namespace MelriRia
{
	/// <summary>
	/// Result data telling that enough target symbols appeared to give the free spins.
	/// </summary>
	public class SymbolsRewardFreeSpinsData : ISideExperienceResultData
	{
		public bool rewarded;

		public SymbolsRewardFreeSpinsData(bool rewarded)
		{
			this.rewarded = rewarded;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOLS_REWARD_FREE_SPINS; }
		}
	}
}
