namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the tesla data of its result symbol.
	/// </summary>
	public class ReelTeslaSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelTeslaSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<TeslaSideExperienceSymbolData>(symbolData, SideExperienceDataType.TESLA_DATA, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
