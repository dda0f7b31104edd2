using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The quick-hit jackpot bar of a machine. It shows each configured quick-hit jackpot at the
	/// current bet (a pool's seeded part grows with the bet over the first jackpot's minimum bet, a
	/// bet-multiplier jackpot shows its multiple of the bet) and whether the bet qualifies for it.
	/// The pools themselves grow and reset in QuickHitJackpot; this only shows them again after
	/// a spin, a bet change, a win, and on every rise tick.
	/// </summary>
	public class QuickHitJackpotMachineComponent : IJackpotMachineComponent
	{
		public GameObject jackpotMachineGUIObjet { get; set; }

		private IPlayer m_Player;
		private MachineSettings m_MachineSettings;
		private QuickHitJackpotGUI m_JackpotGUI;
		private long m_Bet;

		public QuickHitJackpotMachineComponent(IPlayer player, MachineSettings machineSettings)
		{
			m_Player = player;
			m_MachineSettings = machineSettings;
		}

		private QuickHitJackpotParams[] jackpots
		{
			get
			{
				QuickHitJackpotParams[] configured = m_MachineSettings.data.jackpotConfiguration.quickHitJackpotConfig.quickHitJackpots;
				return configured != null ? configured : new QuickHitJackpotParams[0];
			}
		}

		public void setJackpotGUI()
		{
			m_JackpotGUI = jackpotMachineGUIObjet != null ? jackpotMachineGUIObjet.GetComponentInChildren<QuickHitJackpotGUI>() : null;
			if (m_JackpotGUI != null)
			{
				m_JackpotGUI.setJackpotsBetRequirements(jackpots, (int)m_MachineSettings.NUMBER_OF_LINES, m_MachineSettings.FEATURE_TAX_PERCENTAGE);
			}
		}

		public void setJackpots(long bet)
		{
			m_Bet = bet;
			if (m_JackpotGUI == null)
			{
				return;
			}
			foreach (QuickHitJackpotParams jackpot in jackpots)
			{
				m_JackpotGUI.setQuickHitJackpotAmount(jackpot.jackpotType, getJackpotValue(jackpot, bet));
				m_JackpotGUI.setQuickHitJackpotStatus(jackpot.jackpotType, bet >= jackpot.minimumBet);
			}
		}

		public void setJackpotsOnJackpotWin(JackpotWin jackpotWin, long bet)
		{
			setJackpots(bet);
		}

		public void refreshJackpots(long bet)
		{
			setJackpots(bet);
		}

		/// <summary>
		/// True once the running counter passes the rise interval (the machine then takes the
		/// interval off the counter); the bar is shown again at that tick.
		/// </summary>
		public bool updateOnTick(float jackpotTickCounter)
		{
			if (jackpotTickCounter > m_MachineSettings.data.jackpotConfiguration.quickHitJackpotConfig.jackpotRiseIntervalSeconds)
			{
				setJackpots(m_Bet);
				return true;
			}
			return false;
		}

		public void updateOnSpin(long bet)
		{
			setJackpots(bet);
		}

		/// <summary>
		/// The amount a jackpot pays at this bet, as QuickHitJackpot works it out.
		/// </summary>
		private long getJackpotValue(QuickHitJackpotParams jackpot, long bet)
		{
			if (jackpot.QuickHitJackpotBetMultiplierConfig != null && jackpot.QuickHitJackpotBetMultiplierConfig.hasBetMultiplier)
			{
				return jackpot.QuickHitJackpotBetMultiplierConfig.betMultiplier * bet;
			}
			long betRatio = 1;
			int minimumBet = jackpots[0].minimumBet;
			if (minimumBet > 0 && bet > minimumBet)
			{
				betRatio = bet / minimumBet;
			}
			long pool = getPool(jackpot.jackpotType);
			return pool - jackpot.initialJackpot + jackpot.initialJackpot * betRatio;
		}

		private long getPool(eJackpotType jackpotType)
		{
			switch (jackpotType)
			{
				case eJackpotType.QUICK_HIT_JACKPOT_3: return m_Player.quickHitJackpotThree;
				case eJackpotType.QUICK_HIT_JACKPOT_4: return m_Player.quickHitJackpotFour;
				case eJackpotType.QUICK_HIT_JACKPOT_5: return m_Player.quickHitJackpotFive;
				case eJackpotType.QUICK_HIT_JACKPOT_6: return m_Player.quickHitJackpotSix;
				case eJackpotType.QUICK_HIT_JACKPOT_7: return m_Player.quickHitJackpotSeven;
				case eJackpotType.QUICK_HIT_JACKPOT_8: return m_Player.quickHitJackpotEight;
				case eJackpotType.QUICK_HIT_JACKPOT_9: return m_Player.quickHitJackpotNine;
			}
			return 0;
		}
	}
}
