using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Runs a trail challenge on the machine it was opened with. Each spin and follow-up spin is
	/// handed to the challenge (ChallengeManager) when it starts; when the spin ends and the
	/// challenge is complete, the challenge win screen is queued, and closing it with exit leaves
	/// the machine through the given callback. Leaving the machine hands the challenge's response to the trail.
	/// </summary>
	public class ChallengeDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string WIN_SCREEN_PREFAB_NAME = "ChallengeWinScreen";

		/// <summary>Set by the machine: what the win screen's Facebook connect button does.</summary>
		public Action OnFBConnect { get; set; }

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public bool shouldDisableQuickSpin { get { return false; } }
		public bool shouldDisableStopSpin { get { return false; } }

		private Player m_Player;
		private MachineSettings m_MachineSettings;
		private ChallengeConstructorData m_ChallengeData;
		private string m_ResourceRequestTag;
		private Action m_OnExitStage;
		private ChallengeManager m_ChallengeManager;
		private ChallengeWin m_LastWin;
		private bool m_WinScreenShown;
		private Action m_OnFreeSpinsUpdate;
		private Action<long> m_OnDisplayWinGain;

		public static ChallengeDisplayer Create(Player player, MachineSettings machineSettings, ChallengeConstructorData challengeData, string resourceRequestTag, GameObject parent, Action onExitStage)
		{
			ChallengeDisplayer displayer = parent.AddComponent<ChallengeDisplayer>();
			displayer.Construct(player, machineSettings, challengeData, resourceRequestTag, onExitStage);
			return displayer;
		}

		private void Construct(Player player, MachineSettings machineSettings, ChallengeConstructorData challengeData, string resourceRequestTag, Action onExitStage)
		{
			m_Player = player;
			m_MachineSettings = machineSettings;
			m_ChallengeData = challengeData;
			m_ResourceRequestTag = resourceRequestTag;
			m_OnExitStage = onExitStage;
			m_ChallengeManager = new ChallengeManager(challengeData, resourceRequestTag, player);
			m_ChallengeManager.onChallengeProgress += onChallengeProgress;
		}

		public ChallengeManager challengeManager
		{
			get { return m_ChallengeManager; }
		}

		private void onChallengeProgress(ChallengeWin win)
		{
			m_LastWin = win;
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			m_ChallengeManager.handleResultSet(spinResult.resultSet);
			m_ChallengeManager.handleSpinAfterCalculation(spinResult.resultSet, spinResult.getReportTotalBetAmount(), false, spinResult.lineWinAmount, spinResult.getTotalBet());
			m_ChallengeManager.handleSpinResult(spinResult);
		}

		/// <summary>
		/// A cascade step counts only the symbols that dropped into the cleared cells, and its win:
		/// it is part of the spin that started it, so it comes with no total bet of its own. Any other
		/// follow-up spin (a free spin, a respin) shows a whole new grid and is a spin played that
		/// spends nothing.
		/// </summary>
		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			CascadingSpinResult cascade = spinResult as CascadingSpinResult;
			bool isCascadeStep = cascade != null && cascade.cascadedSymbols != null;
			if (isCascadeStep)
			{
				m_ChallengeManager.HandleSpinResultAfterCascade(spinResult.resultSet, cascade.cascadedSymbols);
			}
			else
			{
				m_ChallengeManager.handleResultSet(spinResult.resultSet);
			}
			m_ChallengeManager.handleSpinAfterCalculation(spinResult.resultSet, 0, false, spinResult.lineWinAmount, isCascadeStep ? 0 : spinResult.getTotalBet());
		}

		/// <summary>Called by the machine with the spin result once the bonus game's win is added to it.</summary>
		public void DisplaySideExperienceOnBonusEnd(ISpinResult spinResult)
		{
			m_ChallengeManager.handleSpinResultOnBonusEnd(spinResult);
		}

		/// <summary>Called by the machine with the spin result once a caught flying sack's win is added to it.</summary>
		public void DisplaySideExperienceOnFlyingSackEnd(ISpinResult spinResult)
		{
			m_ChallengeManager.handleSpinResultOnFlyingSackEnd(spinResult);
		}

		/// <summary>
		/// Once the challenge is complete its win screen is queued (once). The machine calls this
		/// while it still counts itself in the spin, when a queued screen would wait for the next
		/// spin's pause spot, so the screen is queued a frame later, once the spin is over, and
		/// the machine opens it then.
		/// </summary>
		public void DisplaySideExperienceOnSpinEnd()
		{
			if (!m_ChallengeManager.IsChallengeComplete || m_WinScreenShown || addScreenToScreenLaunchingQueue == null)
			{
				return;
			}
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(WIN_SCREEN_PREFAB_NAME, m_ResourceRequestTag);
			if (prefab == null)
			{
				return;
			}
			m_WinScreenShown = true;
			StartCoroutine(queueWinScreen(prefab, m_LastWin));
		}

		private IEnumerator queueWinScreen(GameObject prefab, ChallengeWin win)
		{
			yield return null;
			addScreenToScreenLaunchingQueue(prefab, (Screen screen) =>
			{
				IChallengeWinScreen winScreen = screen != null ? (IChallengeWinScreen)screen.GetComponent(typeof(IChallengeWinScreen)) : null;
				if (winScreen == null)
				{
					return;
				}
				winScreen.Create(win, m_ChallengeData, null, () =>
				{
					if (m_OnExitStage != null)
					{
						m_OnExitStage();
					}
				});
				// The challenge is complete, so the screen only leaves the machine.
				winScreen.lockMachinePlay();
				winScreen.setupLeaderboardForWinScreen(m_ChallengeData, m_Player, OnFBConnect);
			});
		}

		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			if (context == MachineStageDataContext.EXIT_MACHINE)
			{
				return m_ChallengeManager.getStageResponse();
			}
			return null;
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
			m_OnFreeSpinsUpdate = onFreeSpinsUpdate;
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
			m_OnDisplayWinGain = onWinGain;
		}

		/// <summary>The challenge has no spin win of its own to show.</summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			return false;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (onWinEnd != null)
			{
				onWinEnd(0);
			}
		}

		public void onBetUpPressed()
		{
		}

		public void onBetDownPressed()
		{
		}

		public void onMaxBetPressed()
		{
		}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit()
		{
		}
	}
}
