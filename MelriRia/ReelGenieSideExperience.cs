/*
 * Walks the result symbol's side experience list and stores the shown reel symbol in every entry
 * tagged genie that is genie data, so several such entries all get the same symbol.
 */
namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the genie data of its result symbol.
	/// </summary>
	public class ReelGenieSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;

		public ReelGenieSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
				{
					GenieSideExperienceSymbolData typedData = data as GenieSideExperienceSymbolData;
					// A genie-tagged entry of another class is skipped rather than causing an
					// error, and the loop goes on to the next entry.
					if (typedData == null)
					{
						continue;
					}
					typedData.Symbol = symbol;
				}
			}
		}
	}
}
