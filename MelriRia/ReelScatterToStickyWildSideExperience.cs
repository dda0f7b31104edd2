namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the scatter-to-sticky-wild data of its result
	/// symbol, so the displayer can turn those symbols into wilds on the last free spin.
	/// </summary>
	public class ReelScatterToStickyWildSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelScatterToStickyWildSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<ScatterToStickyWildSideExperienceSymbolData>(symbolData, SideExperienceDataType.SCATTER_TO_STICKY_WILD, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
