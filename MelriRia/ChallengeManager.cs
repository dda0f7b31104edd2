using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Runs one trail challenge on its machine. The spin hooks count the challenge's progress by
	/// its type; each step is capped at the last milestone, pays the coins of every milestone it
	/// reaches, and saves the score on the player's trail data, where the trail reads it back.
	/// A reached milestone also sends the score to the server, and leaving the machine hands the
	/// trail a ChallengeStageResponse naming the milestones reached during the visit.
	/// </summary>
	public class ChallengeManager : IChallenge
	{
		/// <summary>
		/// Milestone rewards are rounded down to a multiple of this many coins.
		/// </summary>
		private const long REWARD_ROUNDING = 100;

		protected ChallengeConstructorData m_ChallengeData;
		protected string m_MachineTag;
		protected IPlayer m_Player;

		private int m_Accumulated;
		private bool[] m_MilestonesReachedThisVisit;

		/// <summary>
		/// Raised for every step of progress, after its rewards were paid and its score saved.
		/// </summary>
		public Action<ChallengeWin> onChallengeProgress;

		public ChallengeManager(ChallengeConstructorData challengeData, string machineTag, IPlayer player)
		{
			m_ChallengeData = challengeData;
			m_MachineTag = machineTag;
			m_Player = player;
			m_Accumulated = challengeData.accumulated;
			m_MilestonesReachedThisVisit = new bool[challengeData.targetMilestones.Length];
		}

		/// <summary>
		/// The coins a milestone pays: its reward factor times the trail's stage factor, as a share
		/// of the player's balance when it is reached, rounded down to a multiple of 100. Each
		/// milestone's factor sets its own share, so the index does not change the amount.
		/// </summary>
		public static long CalculateReward(float rewardFactor, int milestoneIndex, IPlayer player, float stageRewardFactor)
		{
			long reward = (long)(player.getBalance() * (double)rewardFactor * stageRewardFactor);
			return reward - reward % REWARD_ROUNDING;
		}

		public int accumulated
		{
			get { return m_Accumulated; }
			set { m_Accumulated = value; }
		}

		private int finalTarget
		{
			get
			{
				ChallengeConstructorData.ChallengeTargetMilestone[] milestones = m_ChallengeData.targetMilestones;
				return milestones.Length == 0 ? 0 : milestones[milestones.Length - 1].target;
			}
		}

		public bool IsChallengeComplete
		{
			get { return m_Accumulated >= finalTarget; }
		}

		public float ChallengeProgress
		{
			get { return finalTarget <= 0 ? 1f : Mathf.Clamp01((float)m_Accumulated / finalTarget); }
		}

		/// <summary>
		/// A spin that triggers a bonus game counts for TRIGGER_BONUS challenges.
		/// </summary>
		public void handleSpinResult(ISpinResult result)
		{
			if (m_ChallengeData.type == eChallengeType.TRIGGER_BONUS && result.hasBonus)
			{
				addProgress(1);
			}
		}

		/// <summary>
		/// The bonus game's win counts for WIN_COINS challenges once the bonus is over.
		/// </summary>
		public void handleSpinResultOnBonusEnd(ISpinResult result)
		{
			if (m_ChallengeData.type == eChallengeType.WIN_COINS && result.bonusResult != null)
			{
				addProgress(result.bonusResult.bonusWin);
			}
		}

		public void handleSpinResultOnFlyingSackEnd(ISpinResult result)
		{
			if (m_ChallengeData.type == eChallengeType.WIN_COINS)
			{
				addProgress(result.flyingSackWinAmount);
			}
		}

		/// <summary>
		/// Every cell showing the symbol to collect counts one for COLLECT_SYMBOL challenges.
		/// </summary>
		public void handleResultSet(ResultSet result)
		{
			if (m_ChallengeData.type != eChallengeType.COLLECT_SYMBOL)
			{
				return;
			}

			int collected = 0;
			foreach (ResultSymbolData[] reel in result.actualSymbols)
			{
				foreach (ResultSymbolData symbol in reel)
				{
					if (isSymbolToCollect(symbol))
					{
						collected++;
					}
				}
			}
			addProgress(collected);
		}

		/// <summary>
		/// Spins played, coins bet (free spins spend none) and coins won by the spin's lines. A cascade
		/// step is no spin of its own and comes with no total bet: only its win counts.
		/// </summary>
		public void handleSpinAfterCalculation(ResultSet result, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
		{
			switch (m_ChallengeData.type)
			{
				case eChallengeType.NUMBER_OF_SPINS:
					addProgress(totalBet > 0 ? 1 : 0);
					break;
				case eChallengeType.BET_COINS:
					addProgress(spentTotalBet);
					break;
				case eChallengeType.WIN_COINS:
					addProgress(winAmount);
					break;
			}
		}

		/// <summary>
		/// Symbols that drop in after a cascade count as well for COLLECT_SYMBOL challenges.
		/// </summary>
		public void HandleSpinResultAfterCascade(ResultSet result, List<ResultSymbolData> cascadedSymbols)
		{
			if (m_ChallengeData.type != eChallengeType.COLLECT_SYMBOL || cascadedSymbols == null)
			{
				return;
			}

			int collected = 0;
			foreach (ResultSymbolData symbol in cascadedSymbols)
			{
				if (isSymbolToCollect(symbol))
				{
					collected++;
				}
			}
			addProgress(collected);
		}

		/// <summary>
		/// A cell counts when its symbol type (its own or a secondary one, as a wild may be) is the
		/// one to collect; the item identifier only names the graphic.
		/// </summary>
		private bool isSymbolToCollect(ResultSymbolData symbol)
		{
			return symbol != null && symbol.IsOfType(m_ChallengeData.symbolToCollect);
		}

		/// <summary>
		/// Adds to the score, capped at the last milestone; a complete challenge no longer moves.
		/// Returns the step, or null when nothing was added.
		/// </summary>
		protected ChallengeWin addProgress(long amount)
		{
			if (amount <= 0 || IsChallengeComplete)
			{
				return null;
			}

			int previous = m_Accumulated;
			m_Accumulated = (int)Math.Min((long)finalTarget, previous + amount);

			List<int> reached = new List<int>();
			long reward = 0;
			for (int i = 0; i < m_ChallengeData.targetMilestones.Length; i++)
			{
				int target = m_ChallengeData.targetMilestones[i].target;
				if (previous < target && m_Accumulated >= target)
				{
					reached.Add(i);
					m_MilestonesReachedThisVisit[i] = true;
					reward += CalculateReward(m_ChallengeData.targetMilestones[i].reward, i, m_Player, m_ChallengeData.regularStageRewardFactor);
				}
			}

			if (reward > 0)
			{
				m_Player.addBalance(reward);
			}

			m_Player.trailData.setTrailChallengeAccumulatedScore(m_ChallengeData.id, m_ChallengeData.lobbyTag, m_Accumulated);

			if (reached.Count > 0)
			{
				sendUpdatePlayerChallengeDataToServer();
			}

			ChallengeWin win = new ChallengeWin(previous, m_Accumulated, reached.ToArray(), reward);
			if (onChallengeProgress != null)
			{
				onChallengeProgress(win);
			}
			return win;
		}

		/// <summary>
		/// What the trail is told when the player leaves the machine.
		/// </summary>
		public ChallengeStageResponse getStageResponse()
		{
			ChallengeStageResponse response = new ChallengeStageResponse(m_ChallengeData.id);
			response.didCompleteFirstMilestone = m_MilestonesReachedThisVisit.Length > 0 && m_MilestonesReachedThisVisit[0];
			response.didCompleteSecondMilestone = m_MilestonesReachedThisVisit.Length > 1 && m_MilestonesReachedThisVisit[1];
			response.didCompleteThirdMilestone = m_MilestonesReachedThisVisit.Length > 2 && m_MilestonesReachedThisVisit[2];
			return response;
		}

		public virtual void sendUpdatePlayerChallengeDataToServer()
		{
			TrailData.sendUpdatePlayerChallengeDataToServer(m_Player, m_ChallengeData.id, m_ChallengeData.lobbyTag, m_Accumulated);
		}
	}
}
