/*
 * Computes quick-hit jackpot payouts and grows the player's per-machine quick-hit pools. On a win,
 * getWinAmountByNumOfMatches picks a tier, either from a bet-multiplier rule or as the
 * highest-ranked pool tier that the bet and match count qualify for. It records that tier's type
 * and display choice in fields, resets that tier's pool to its initial value and returns the pool
 * scaled by the bet. onSpin adds a share of the stake to every pool the machine's configuration
 * lists. JackpotType and shouldDisplayJackpotWinScreen are only meaningful after a win has been
 * computed.
 */
using UnityEngine;

namespace MelriRia
{
	public class QuickHitJackpot : IJackpot
	{
		private IPlayer m_Player;

		private QuickHitJackpotConfiguration m_QuickHitJackpotConfiguration;

		private long m_bet;

		private eJackpotType m_jackpotType;

		/// <summary>
		/// Machine-level jackpot configuration: its hasQuickHitJackpot flag gates payouts, and its
		/// first quick-hit entry's minimum bet sets betRatio.
		/// </summary>
		private JackpotConfiguration m_machineJackpotConfig;

		/// <summary>
		/// Starts true and is overwritten only when the winning tier carries a display config.
		/// </summary>
		private bool m_ShouldDisplayJackpot = true;

		private MachineSettings m_machineSettings;

		public QuickHitJackpot(QuickHitJackpotConfiguration jackpotConfiguration, IPlayer player, long bet, JackpotConfiguration machineConfig, MachineSettings machineSettings)
		{
			m_machineSettings = machineSettings;
			m_machineJackpotConfig = machineConfig;
			m_bet = bet;
			m_Player = player;
			m_QuickHitJackpotConfiguration = jackpotConfiguration;
		}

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

		public bool shouldDisplayJackpotWinScreen
		{
			get
			{
				return m_ShouldDisplayJackpot;
			}
		}

		private long getJackpotByBet(int numOfMatches)
		{
			if (m_QuickHitJackpotConfiguration != null && m_machineJackpotConfig.hasQuickHitJackpot)
			{
				long jackpotWin = 0L;
				// Holds the chosen tier and is left at its default value when no tier qualifies.
				QuickHitJackpotParams quickHitJackpotParams = default(QuickHitJackpotParams);
				m_jackpotType = eJackpotType.REGULAR;
				int minimumBet = m_machineJackpotConfig.quickHitJackpotConfig.quickHitJackpots[0].minimumBet;
				// betRatio is the bet divided by the machine config's first quick-hit minimum bet,
				// using integer division, and is at least 1: bet 300 with minimum 100 gives 3.
				long betRatio = 1L;
				if (m_bet > minimumBet)
				{
					betRatio = m_bet / minimumBet;
				}
				long winningInitialJackpot = 0L;
				foreach (QuickHitJackpotParams current in m_QuickHitJackpotConfiguration.quickHitJackpots)
				{
					// Bet-multiplier tiers pay betMultiplier × bet and win by amount, not rank:
					// with multiplier 50 and bet 300 the candidate is 15000, kept only if it is
					// above the current jackpotWin. Pool tiers below win by rank instead, so which
					// path prevails can depend on list order.
					if (m_bet >= current.minimumBet && numOfMatches >= current.numOfMatches && current.QuickHitJackpotBetMultiplierConfig.hasBetMultiplier)
					{
						long betMultiplierWin = current.QuickHitJackpotBetMultiplierConfig.betMultiplier * m_bet;
						if (betMultiplierWin > jackpotWin)
						{
							winningInitialJackpot = current.initialJackpot;
							jackpotWin = betMultiplierWin;
							m_jackpotType = current.jackpotType;
							quickHitJackpotParams = current;
						}
					}
					else
					{
						// Only qualifying tiers without a bet multiplier reach the switch;
						// ineligible tiers of either kind are skipped.
						if (m_bet < current.minimumBet || numOfMatches < current.numOfMatches || current.QuickHitJackpotBetMultiplierConfig.hasBetMultiplier)
						{
							continue;
						}
						switch (current.jackpotType)
						{
						// Each case takes the player's current pool for that tier and remembers
						// its initialJackpot, replacing the current choice only if the tier ranks
						// above m_jackpotType in enum order.
						case eJackpotType.QUICK_HIT_JACKPOT_3:
							if (eJackpotType.QUICK_HIT_JACKPOT_3 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotThree;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_3;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_4:
							if (eJackpotType.QUICK_HIT_JACKPOT_4 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotFour;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_4;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_5:
							if (eJackpotType.QUICK_HIT_JACKPOT_5 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotFive;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_5;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_6:
							if (eJackpotType.QUICK_HIT_JACKPOT_6 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotSix;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_6;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_7:
							if (eJackpotType.QUICK_HIT_JACKPOT_7 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotSeven;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_7;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_8:
							if (eJackpotType.QUICK_HIT_JACKPOT_8 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotEight;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_8;
								quickHitJackpotParams = current;
							}
							break;
						case eJackpotType.QUICK_HIT_JACKPOT_9:
							if (eJackpotType.QUICK_HIT_JACKPOT_9 > m_jackpotType)
							{
								winningInitialJackpot = current.initialJackpot;
								jackpotWin = m_Player.quickHitJackpotNine;
								m_jackpotType = eJackpotType.QUICK_HIT_JACKPOT_9;
								quickHitJackpotParams = current;
							}
							break;
						}
					}
				}
				if (quickHitJackpotParams.QuickHitJackpotDisplayConfig != null)
				{
					m_ShouldDisplayJackpot = quickHitJackpotParams.QuickHitJackpotDisplayConfig.ShouldDisplayJackpotWinScreen;
				}
				// The pool is reset before returning, so the pool value must already be held in
				// jackpotWin at this point.
				resetWinningJackpot(quickHitJackpotParams);
				// Only the initial part of the pool is scaled by betRatio, and growth on top is
				// paid as is. Pool 1500 with initial 1000 and betRatio 3 pays 1500 - 1000 + 3000 =
				// 3500. With no tier chosen all terms are zero, giving 0.
				return jackpotWin - winningInitialJackpot + winningInitialJackpot * betRatio;
			}
			return m_Player.Jackpot;
		}

		/// <summary>
		/// Puts the winning tier's pool for this machine tag back to its initialJackpot; a type
		/// outside the seven quick-hit tiers matches no case and changes nothing.
		/// </summary>
		private void resetWinningJackpot(QuickHitJackpotParams winningJackpot)
		{
			switch (winningJackpot.jackpotType)
			{
			case eJackpotType.QUICK_HIT_JACKPOT_3:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_3, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_4:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_4, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_5:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_5, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_6:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_6, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_7:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_7, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_8:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_8, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			case eJackpotType.QUICK_HIT_JACKPOT_9:
				m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_9, m_machineSettings.MACHINE_TAG, winningJackpot.initialJackpot);
				break;
			}
		}

		public void onSpin()
		{
			// The per-spin growth is a hundredth of the total stake, truncated to a whole amount:
			// 20 lines at bet 500 stake 10000 and give poolGrowth 100.
			long totalStake = (long)m_machineSettings.NUMBER_OF_LINES * m_bet;
			long poolGrowth = (long)((float)totalStake * 0.01f);
			// Iterates the machine settings' own jackpot list rather than
			// m_QuickHitJackpotConfiguration. Each listed tier gets a floored share of poolGrowth,
			// and higher tiers get equal or larger shares: with poolGrowth 100, tier 3 gains 5 and
			// tier 9 gains 38.
			foreach (QuickHitJackpotParams quickHitJackpot in m_machineSettings.JACKPOT_CONFIGURATION.quickHitJackpotConfig.quickHitJackpots)
			{
				switch (quickHitJackpot.jackpotType)
				{
				case eJackpotType.QUICK_HIT_JACKPOT_3:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_3, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotThree + (long)Mathf.Floor(0.0555555559f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_4:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_4, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotFour + (long)Mathf.Floor(0.0555555559f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_5:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_5, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotFive + (long)Mathf.Floor(0.0555555559f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_6:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_6, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotSix + (long)Mathf.Floor(0.111111112f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_7:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_7, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotSeven + (long)Mathf.Floor(0.166666672f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_8:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_8, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotEight + (long)Mathf.Floor(0.222222224f * (float)poolGrowth));
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_9:
					m_Player.setQuickHitJackpot(eJackpotType.QUICK_HIT_JACKPOT_9, m_machineSettings.MACHINE_TAG, m_Player.quickHitJackpotNine + (long)Mathf.Floor(0.388888896f * (float)poolGrowth));
					break;
				}
			}
		}
	}
}
