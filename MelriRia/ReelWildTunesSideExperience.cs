namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to its wild tunes data.
	/// </summary>
	public class ReelWildTunesSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;

		public ReelWildTunesSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<WildTunesCompositeSideExperienceSymbolData>(symbolData, SideExperienceDataType.WILD_TUNES_EXPERIENCE, typedData => typedData.symbol = symbol);
		}
	}
}
