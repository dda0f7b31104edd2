namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the all-ways-wild data of its result symbol.
	/// </summary>
	public class ReelAllWaysWildSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;

		public ReelAllWaysWildSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<AllWaysWildSideExperienceSymbolData>(symbolData, SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE, typedData => typedData.symbol = symbol);
		}
	}
}
