using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// All ways wild: with the chance in its odds ("chance", 0..1) a spin turns one whole reel, picked
	/// at random among all but the first, wild before the win is calculated, so the reel completes
	/// every line that reaches it. The turned cells carry AllWaysWildSideExperienceSymbolData with
	/// their original identifiers.
	/// </summary>
	public class AllWaysWildSideExperience : SideExperienceHooks
	{
		private MachineSettings m_MachineSettings;
		private SideExperienceValueOdds m_Odds;

		public AllWaysWildSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE, new Dictionary<string, float> { { "chance", 0.05f } });
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int columns = m_MachineSettings.GetMachineTableDimensions().numOfColumns;
			if (columns < 2 || !m_Odds.roll("chance"))
			{
				return;
			}
			int reel = UnityEngine.Random.Range(1, columns);
			foreach (ResultSymbolData symbol in symbols[reel])
			{
				symbol.AddSideExperienceData(new AllWaysWildSideExperienceSymbolData(symbol.itemIdentifier, symbol.symbolIdentifier));
				symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
			}
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
