namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the wild dragon data of its result symbol.
	/// </summary>
	public class ReelWildDragonSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;

		public ReelWildDragonSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<WildDragonSideExperienceSymbolData>(symbolData, SideExperienceDataType.WILD_DRAGON_EXPERIENCE, typedData => typedData.symbol = symbol);
		}
	}
}
