using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Symbol odds scatter change: when a paid spin wins free spins, one regular symbol is chosen
	/// at random and, for the whole round of free spins, its odds on every reel grow by
	/// "oddsIncreasePercent" percent (its odds). The choosing spin carries the chosen symbol on its
	/// result data (the popup shows it); every free spin carries it on its first symbol, with the
	/// increase, so the reel system grows the symbol's stacks on the strips as well.
	/// </summary>
	public class SymbolOddsScatterChangeSideExperience : SideExperienceHooks
	{
		private MachineSettings m_MachineSettings;
		private SideExperienceValueOdds m_Odds;
		private int m_ChosenSymbol = -1;
		private bool m_IsFreeSpin;
		private bool m_IsLastFreeSpin;

		public SymbolOddsScatterChangeSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE, new Dictionary<string, float> { { "oddsIncreasePercent", 50f } });
		}

		public override void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
			if (!inFreeSpins || m_ChosenSymbol < 0)
			{
				return;
			}
			foreach (OddsData reelOdds in oddsData)
			{
				foreach (SymbolOddsData symbolOdds in reelOdds.odds)
				{
					if ((int)symbolOdds.symbolIdentifier == m_ChosenSymbol)
					{
						symbolOdds.probability += (int)(symbolOdds.probability * m_Odds.get("oddsIncreasePercent") / 100f);
					}
				}
			}
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			m_IsLastFreeSpin = isFreeSpin && currentFreeSpins == 0;
			if (isFreeSpin && m_ChosenSymbol >= 0)
			{
				resultSet.actualSymbols[0][0].AddSideExperienceData(new SymbolOddsScatterChangeSideExperienceSymbolData(m_ChosenSymbol, (int)m_Odds.get("oddsIncreasePercent")));
			}
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			SymbolDimensions[] regularSymbols = m_MachineSettings.HEIGHT_CONFIGURATION.regularSymbols;
			if (!m_IsFreeSpin && resultSet.hasScatter && regularSymbols.Length > 0)
			{
				m_ChosenSymbol = (int)regularSymbols[UnityEngine.Random.Range(0, regularSymbols.Length)].symbolIdentifier;
				resultSet.AddSideExperienceResultData(new SymbolOddsScatterChangeSideExperienceResultData(m_ChosenSymbol));
			}
			else if (m_IsLastFreeSpin && !resultSet.hasScatter)
			{
				m_ChosenSymbol = -1;
			}
		}

		public override void onMachineExit()
		{
			m_ChosenSymbol = -1;
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
