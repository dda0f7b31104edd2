using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Match any: with the chance in its odds ("chance", 0..1) a spin picks one of the machine's
	/// regular symbols and every cell of it on the reels turns wild before the win is calculated. The
	/// turned cells carry MatchAnySideExperienceSymbolData (NORMAL_WILD, their original identifiers);
	/// wilds already on the reels carry it too (WILD, unchanged) so the animation runners light them
	/// with the rest.
	/// </summary>
	public class MatchAnySideExperience : SideExperienceHooks
	{
		private SymbolDimensions[] m_RegularSymbols;
		private MachineSettings m_MachineSettings;
		private SideExperienceValueOdds m_Odds;

		public MatchAnySideExperience(SpinResultsCalcualtor calculator, SymbolDimensions[] regularSymbols, MachineSettings machineSettings)
		{
			m_RegularSymbols = regularSymbols;
			m_MachineSettings = machineSettings;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.MATCH_ANY_EXPERIENCE, new Dictionary<string, float> { { "chance", 0.1f } });
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			if (m_RegularSymbols == null || m_RegularSymbols.Length == 0 || !m_Odds.roll("chance"))
			{
				return;
			}
			SymbolDimensions matched = m_RegularSymbols[UnityEngine.Random.Range(0, m_RegularSymbols.Length)];
			foreach (ResultSymbolData symbol in resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions())
			{
				if (symbol.itemIdentifier == matched.itemIdentifier)
				{
					symbol.AddSideExperienceData(new MatchAnySideExperienceSymbolData(MatchAnySideExperienceSymbolData.matchExperienceType.NORMAL_WILD, true, symbol.itemIdentifier, symbol.symbolIdentifier));
					symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
				}
				else if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
				{
					symbol.AddSideExperienceData(new MatchAnySideExperienceSymbolData(MatchAnySideExperienceSymbolData.matchExperienceType.WILD, false, symbol.itemIdentifier, symbol.symbolIdentifier));
				}
			}
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
