namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the night of the wolf (moon) data of its result
	/// symbol.
	/// </summary>
	public class ReelNightOfTheWolfSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelNightOfTheWolfSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<NightOfTheWolfSideExperienceSymbolData>(symbolData, SideExperienceDataType.NIGHT_OF_THE_WOLF, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
