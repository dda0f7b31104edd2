namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the wild multiplier data of its result symbol.
	/// </summary>
	public class ReelWildMultiplierSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelWildMultiplierSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<WildMultiplierSideExperienceSymbolData>(symbolData, SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
