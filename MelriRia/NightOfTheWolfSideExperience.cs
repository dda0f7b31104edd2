using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Night of the wolf: every moon (a BONUS symbol) that lands is collected and carries a value of
	/// a few total bets (MOON_VALUES). When MOONS_TARGET moons are collected the night is full: it
	/// pays the values of all its moons and a new night starts. The moons carry
	/// NightOfTheWolfSideExperienceSymbolData; the moons collected, the target and the reward ride on
	/// the result data.
	/// </summary>
	public class NightOfTheWolfSideExperience : SideExperienceHooks
	{
		public const int MOONS_TARGET = 12;
		public static readonly int[] MOON_VALUES = { 1, 1, 2, 3, 5 };

		private int m_CollectedMoons;
		private long m_CollectedValue;

		public NightOfTheWolfSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			List<ResultSymbolData> moons = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().FindAll(s => s.symbolIdentifier == (int)OddsData.SYMBOLS.BONUS);
			if (moons.Count == 0)
			{
				return;
			}
			foreach (ResultSymbolData moon in moons)
			{
				// On a free spin the reported bet is 0; moons are valued at the bet the balance was charged with.
				long moonValue = MOON_VALUES[UnityEngine.Random.Range(0, MOON_VALUES.Length)] * betForBalanceChange;
				moon.AddSideExperienceData(new NightOfTheWolfSideExperienceSymbolData(moonValue));
				m_CollectedMoons++;
				m_CollectedValue += moonValue;
			}
			var resultData = new NightOfTheWolfSideExperienceResultData();
			resultData.moonsTarget = MOONS_TARGET;
			resultData.collectedMoons = m_CollectedMoons;
			if (m_CollectedMoons >= MOONS_TARGET)
			{
				m_Reward = m_CollectedValue;
				resultData.reward = m_Reward;
				m_CollectedMoons = 0;
				m_CollectedValue = 0;
			}
			resultSet.AddSideExperienceResultData(resultData);
		}

	}
}
