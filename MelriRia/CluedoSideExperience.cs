using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Cluedo (the suspect game): a spin that shows at least doorSymbolsToTrigger door symbols plays a
	/// round, in which one more of the suspects is ruled out. A game starts with all the configured
	/// suspects (the player picks one); when one suspect is left the game is over, and it is won with
	/// the chance "winChance" (in percent, from the configuration or the odds), which pays
	/// winTotalBetMultiplier total bets. The next round starts a new game. The door symbols carry
	/// CluedoSideExperienceSymbolData and the game state rides on the result data.
	/// </summary>
	public class CluedoSideExperience : SideExperienceHooks
	{
		private CluedoSideExperienceConfiguration m_Configuration;
		private SideExperienceValueOdds m_Odds;
		private int m_SuspectsLeft;

		public CluedoSideExperience(CluedoSideExperienceConfiguration configuration)
		{
			m_Configuration = configuration;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.CLUEDO, new Dictionary<string, float> { { "winChance", configuration.winChance } });
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			List<ResultSymbolData> doors = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().FindAll(s => s.IsOfType(m_Configuration.doorSymbol));
			if (doors.Count < m_Configuration.doorSymbolsToTrigger || m_Configuration.characters.Count < 2)
			{
				return;
			}
			foreach (ResultSymbolData door in doors)
			{
				door.AddSideExperienceData(new CluedoSideExperienceSymbolData());
			}

			var resultData = new CluedoSideExperienceResultData();
			if (m_SuspectsLeft <= 1)
			{
				resultData.isNewGame = true;
				m_SuspectsLeft = m_Configuration.characters.Count;
			}
			m_SuspectsLeft--;
			resultData.suspectsLeft = m_SuspectsLeft;
			if (m_SuspectsLeft == 1)
			{
				resultData.isGameOver = true;
				resultData.isWon = UnityEngine.Random.value * 100f < m_Odds.get("winChance");
				if (resultData.isWon)
				{
					// On a free spin the reported bet is 0, so the reward is counted from the bet the
					// balance was charged with.
					resultData.winAmount = betForBalanceChange * m_Configuration.winTotalBetMultiplier;
					m_Reward = resultData.winAmount;
				}
			}
			resultSet.AddSideExperienceResultData(resultData);
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
