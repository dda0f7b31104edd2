/*
 * Computes a progressive jackpot payout for one bet. Among the configured tiers whose minimum bet
 * and match count are met, the highest-ranked bronze, silver or gold tier wins. Its pool is read
 * from the player under this machine's tag and can be scaled by a bet multiplier. The chosen tier
 * is kept in m_jackpotType, so JackpotType reflects a win only after getWinAmountByNumOfMatches
 * has run. Without a configuration, or with progressive jackpots off, the player's plain Jackpot
 * is returned.
 */
namespace MelriRia
{
	public class ProgressiveJackpot : IJackpot
	{
		private IPlayer m_Player;

		private ProgressiveJackpotConfiguration m_progressiveJackpotConfiguration;

		private long m_bet;

		private eJackpotType m_jackpotType;

		private MachineSettings m_machineSettings;

		public ProgressiveJackpot(ProgressiveJackpotConfiguration jackpotConfiguration, IPlayer player, long bet, MachineSettings machineSettings)
		{
			m_bet = bet;
			m_Player = player;
			m_progressiveJackpotConfiguration = jackpotConfiguration;
			m_machineSettings = machineSettings;
		}

		/// <summary>
		/// Passes numOfMatches + 1 on, so each tier's numOfMatches threshold is compared against
		/// the incremented count.
		/// </summary>
		public long getWinAmountByNumOfMatches(int numOfMatches)
		{
			return getJackpotByBet(numOfMatches + 1);
		}

		public eJackpotType JackpotType
		{
			get
			{
				return m_jackpotType;
			}
		}

		private long getJackpotByBet(int numOfMatches)
		{
			if (m_progressiveJackpotConfiguration != null && m_progressiveJackpotConfiguration.hasProgressiveJackpot)
			{
				long jackpotWin = 0L;
				m_jackpotType = eJackpotType.REGULAR;
				foreach (ProgressiveJackpotParams progressiveJackpot in m_progressiveJackpotConfiguration.progressiveJackpots)
				{
					if (m_bet < progressiveJackpot.minimumBet || numOfMatches < progressiveJackpot.numOfMatches)
					{
						continue;
					}
					switch (progressiveJackpot.jackpotType)
					{
					case eJackpotType.BRONZE:
						// The > test relies on the enum's declared order, so a tier only replaces
						// one of lower rank, whatever order the list is in.
						if (eJackpotType.BRONZE > m_jackpotType)
						{
							jackpotWin = m_Player.getBronzeJackpot(m_machineSettings.MACHINE_TAG);
							m_jackpotType = eJackpotType.BRONZE;
						}
						break;
					case eJackpotType.SILVER:
						if (eJackpotType.SILVER > m_jackpotType)
						{
							jackpotWin = m_Player.getSilverJackpot(m_machineSettings.MACHINE_TAG);
							m_jackpotType = eJackpotType.SILVER;
						}
						break;
					case eJackpotType.GOLD:
						if (eJackpotType.GOLD > m_jackpotType)
						{
							jackpotWin = m_Player.getGoldJackpot(m_machineSettings.MACHINE_TAG);
							m_jackpotType = eJackpotType.GOLD;
						}
						break;
					}
				}
				if (m_progressiveJackpotConfiguration.hasBetMultiplier)
				{
					jackpotWin *= GetJackpotMultiplierByBet(m_bet, m_progressiveJackpotConfiguration);
				}
				return jackpotWin;
			}
			return m_Player.Jackpot;
		}

		public void onSpin()
		{
		}

		public static long GetJackpotMultiplierByBet(long bet, ProgressiveJackpotConfiguration config)
		{
			// Integer ratio of the bet to the first listed tier's minimum bet, never below 1: bet
			// 250 with minimum 100 gives 2, and bet 80 gives 1.
			int minimumBet = config.progressiveJackpots[0].minimumBet;
			long result = 1L;
			if (bet > minimumBet)
			{
				result = bet / minimumBet;
			}
			return result;
		}

		public bool shouldDisplayJackpotWinScreen
		{
			get
			{
				return true;
			}
		}
	}
}
