namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the data of the const-reel change made during
	/// free spins.
	/// </summary>
	public class ReelConstReelChangeSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelConstReelChangeSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<ConstReelsChangedDuringFreeSpinsSymbolData>(symbolData, SideExperienceDataType.CONST_REELS_CHANGED_DATA, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
