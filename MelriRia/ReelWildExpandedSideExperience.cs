namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the expanded wild data of its result symbol.
	/// </summary>
	public class ReelWildExpandedSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelWildExpandedSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<WildExpandedSideExperienceSymbolData>(symbolData, SideExperienceDataType.EXPANDED_WILD_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reel = m_Reel;
			});
		}
	}
}
