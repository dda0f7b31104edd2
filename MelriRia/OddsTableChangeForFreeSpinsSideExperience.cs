using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Odds table change for free spins: when a paid spin wins free spins, one of the machine's
	/// symbol odds tables is picked at random and the whole round of free spins draws its symbols
	/// from it (the odds service asks this experience's odds for the table's identifier). Each free
	/// spin carries the picked table on its first symbol (OddsTableChangeForFreeSpinsSymbolData), so
	/// a follow-up spin can replay it. After the last free spin the regular odds come back.
	/// </summary>
	public class OddsTableChangeForFreeSpinsSideExperience : SideExperienceHooks
	{
		/// <summary>Gives the odds service the identifier of the picked table while it is in use.</summary>
		public class OddsTableChangeForFreeSpinsSideExperienceOdds : ISideExperienceOdds
		{
			public OddsTableFreeSpinsDefinition pickedTable;

			public void Parse(JSONObject jsonObject)
			{
			}

			public string getOddsUniqueName()
			{
				return SideExperienceDataType.ODDS_TABLE_CHANGE_DATA.ToString();
			}

			public SideExperienceDataType getDataType()
			{
				return SideExperienceDataType.ODDS_TABLE_CHANGE_DATA;
			}

			public string getOddsIdentifier()
			{
				return pickedTable != null ? pickedTable.symbolOddsIdentifier : null;
			}
		}

		private List<OddsTableFreeSpinsDefinition> m_Tables = new List<OddsTableFreeSpinsDefinition>();
		private OddsTableChangeForFreeSpinsSideExperienceOdds m_Odds = new OddsTableChangeForFreeSpinsSideExperienceOdds();
		private bool m_IsFreeSpin;
		private bool m_IsLastFreeSpin;

		public OddsTableChangeForFreeSpinsSideExperience(MachineSettings machineSettings)
		{
			if (machineSettings.symbolOddsTables != null)
			{
				foreach (SymbolOddsTableData table in machineSettings.symbolOddsTables)
				{
					// Only the tables the odds service loads can be asked for.
					if (DefaultOddsData.getOddsByIdentifier(machineSettings, table.symbolOddsIdentifier) != null)
					{
						m_Tables.Add(new OddsTableFreeSpinsDefinition(table.symbolOddsIdentifier));
					}
				}
			}
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			m_IsLastFreeSpin = isFreeSpin && currentFreeSpins == 0;
			if (isFreeSpin && m_Odds.pickedTable != null)
			{
				resultSet.actualSymbols[0][0].AddSideExperienceData(new OddsTableChangeForFreeSpinsSymbolData(m_Odds.pickedTable));
			}
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_IsFreeSpin && resultSet.hasScatter && m_Tables.Count > 0)
			{
				m_Odds.pickedTable = m_Tables[UnityEngine.Random.Range(0, m_Tables.Count)];
			}
			else if (m_IsLastFreeSpin && !resultSet.hasScatter)
			{
				m_Odds.pickedTable = null;
			}
		}

		public override void onMachineExit()
		{
			m_Odds.pickedTable = null;
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
