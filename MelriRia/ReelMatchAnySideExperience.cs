namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the match-any data of its result symbol, so the
	/// animation runners can turn those symbols into wilds.
	/// </summary>
	public class ReelMatchAnySideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelMatchAnySideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<MatchAnySideExperienceSymbolData>(symbolData, SideExperienceDataType.MATCH_ANY_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
