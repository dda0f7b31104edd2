namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the symbols-to-wild data of its result symbol.
	/// </summary>
	public class ReelSymbolsToWildSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelSymbolsToWildSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<SymbolsToWildSideExperienceSymbolData>(symbolData, SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reel = m_Reel;
			});
		}
	}
}
