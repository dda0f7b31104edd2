using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Free spin number generator: when a paid spin wins free spins, a number generator (shown by
	/// its own prefab) draws how many extra free spins the round gets, evenly from "minFreeSpins" to
	/// "maxFreeSpins" (its odds).
	/// </summary>
	public class FreeSpinNumberGeneratorSideExperience : SideExperienceHooks
	{
		private SideExperienceValueOdds m_Odds;
		private bool m_IsFreeSpin;
		private int m_AdditionalFreeSpins;

		public FreeSpinNumberGeneratorSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR, new Dictionary<string, float> { { "minFreeSpins", 1f }, { "maxFreeSpins", 10f } });
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_IsFreeSpin && resultSet.hasScatter)
			{
				m_AdditionalFreeSpins = UnityEngine.Random.Range((int)m_Odds.get("minFreeSpins"), (int)m_Odds.get("maxFreeSpins") + 1);
			}
		}

		public override bool canCompleteExperience()
		{
			return m_AdditionalFreeSpins > 0;
		}

		public override int GetAdditionalFreeSpins()
		{
			return m_AdditionalFreeSpins;
		}

		public override void Reset()
		{
			m_AdditionalFreeSpins = 0;
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
