namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the thunder cat data of its result symbol.
	/// </summary>
	public class ReelThunderCatSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelThunderCatSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.THUNDERCAT_DATA)
				{
					ThunderCatSideExperienceSymbolData typedData = data as ThunderCatSideExperienceSymbolData;
					if (typedData == null)
					{
						continue;
					}
					typedData.Symbol = symbol;
					typedData.Reel = m_Reel;
				}
			}
		}
	}
}
