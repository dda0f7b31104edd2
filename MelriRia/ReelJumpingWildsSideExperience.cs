namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the jumping wilds data of its result symbol.
	/// </summary>
	public class ReelJumpingWildsSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private string m_ResourceRequestTag;
		private Reel m_Reel;

		public ReelJumpingWildsSideExperience(MachineSettings machineSettings, string resourceRequestTag, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_ResourceRequestTag = resourceRequestTag;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<JumpingWildsSideExperienceSymbolData>(symbolData, SideExperienceDataType.JUMPING_WILDS_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
			});
		}
	}
}
