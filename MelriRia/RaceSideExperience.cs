namespace MelriRia
{
	/// <summary>
	/// Race: while a race runs, every spin played at a bet the race accepts (between its minimal and
	/// maximal race bet, a maximum of 0 meaning no cap) adds its total bet and its win to the race's
	/// totals and its win to the player's race score. The race reports them every few spins.
	/// </summary>
	public class RaceSideExperience : SideExperienceHooks
	{
		private RaceManager m_RaceManager;

		public RaceSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator, RaceManager raceManager)
		{
			m_RaceManager = raceManager;
		}

		public override void onSpinEnded(ISpinResult spinResult)
		{
			if (m_RaceManager == null || !m_RaceManager.isRaceEnabled)
			{
				return;
			}
			long bet = spinResult.bet;
			if (bet < m_RaceManager.minimalRaceBet || (m_RaceManager.maximalRaceBet > 0 && bet > m_RaceManager.maximalRaceBet))
			{
				return;
			}
			// Free spins and respins were paid by the spin that won them: only their wins count.
			if (!spinResult.isFreeSpin)
			{
				m_RaceManager.totalBetProperty += spinResult.getTotalBet();
			}
			m_RaceManager.totalWinsProperty += spinResult.winAmount;
			m_RaceManager.score += spinResult.winAmount;
			m_RaceManager.tryToReportOnInterval();
		}
	}
}
