using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The reels of a (non-composite) machine and the show of a spin on them. show() raises
	/// onSpinStart, runs the reels to the result (ReelSystem and SpinAnimator), raises
	/// onSpinAnimationEnd and onDisplayResult, then hands the spin's wins to onWin one by one in a
	/// fixed order (side experience wins before the lines, the line win, side experience wins after
	/// the lines, flying sack, mystery box, jackpot, big win, level up, scatter, bonus), asking
	/// onPauseSpot at the big win, level up and scatter points. A listener that pauses the view holds
	/// the show until it continues it (pauses are keyed, one Continue per key). When the wins are
	/// shown, onNextSpinRequest may hand a follow-up spin, shown the same way; onSpinEnd ends it.
	/// </summary>
	public class MachineView : MonoBehaviour, IMachineView
	{
		private const string DEFAULT_PAUSE_KEY = "MachineViewPause";

		public event MachineViewDefinitions.OnDisplayResult onDisplayResult;
		public event MachineViewDefinitions.winCallback onWin;
		public event MachineViewDefinitions.spinEndCallback onSpinEnd;
		public event MachineViewDefinitions.spinStartCallback onSpinStart;
		public event MachineViewDefinitions.OnNextSpinRequest onNextSpinRequest;
		public event MachineViewDefinitions.OnStopSpinAvailable onStopSpinAvailable;
		public event MachineViewDefinitions.OnSpinAnimationEnd onSpinAnimationEnd;
		public Action<ePauseSpotPosition, IMachineView> onPauseSpot { get; set; }

		/// <summary>Index of this view's machine among a composite machine's settings (0 for a plain machine).</summary>
		public int machineViewID { get; private set; }

		private MachineSettings m_MachineSettings;
		private ReelSystem m_ReelSystem;
		private SpinAnimator m_SpinAnimator;
		private List<ISideExperienceDirector> m_Directors = new List<ISideExperienceDirector>();
		private List<string> m_PauseKeys = new List<string>();
		private Vector3[] m_ReelTopPositions;

		private ISpinResult m_CurrentSpinResult;
		private Coroutine m_SpinCoroutine;
		private bool m_IsSpinAnimating;
		private bool m_IsDisplayingLineResults;
		private bool m_IsAutoSpinOn;
		private bool m_IsScatterEffectOn;
		private bool m_HasSpeedOverride;
		private SPIN_SPEED_SETTINGS m_SpeedOverride;
		private int m_ActiveLinesShown;

		/// <summary>
		/// Builds the view under parent: its reel system takes the machine's reels (the Reel
		/// components of parent's hierarchy), and its spin animator moves them.
		/// </summary>
		public static MachineView Create(MachineSettings machineSettings, Transform parent)
		{
			return Create(machineSettings, parent, 0);
		}

		public static MachineView Create(MachineSettings machineSettings, Transform parent, int machineViewID)
		{
			GameObject viewObject = new GameObject("MachineView");
			viewObject.transform.parent = parent;
			MachineView view = viewObject.AddComponent<MachineView>();
			view.machineViewID = machineViewID;
			view.m_MachineSettings = machineSettings;
			view.m_ReelSystem = viewObject.AddComponent<ReelSystem>();
			// The machine's prefab carries the player of its side experience display graph (if any).
			SideExperienceGraphPlayer graphPlayer = parent.root.GetComponentInChildren<SideExperienceGraphPlayer>(true);
			view.m_ReelSystem.Construct(machineSettings, machineViewID, graphPlayer != null ? graphPlayer.graph : null);
			view.m_SpinAnimator = viewObject.AddComponent<SpinAnimator>();
			view.m_SpinAnimator.Construct(view.m_ReelSystem, machineSettings);
			view.m_SpinAnimator.onAnimationEnd = view.onReelsAnimationEnd;
			view.m_ReelTopPositions = new Vector3[view.m_ReelSystem.reelsList.Count];
			for (int i = 0; i < view.m_ReelTopPositions.Length; i++)
			{
				view.m_ReelTopPositions[i] = view.m_ReelSystem.reelsList[i].symbolList[0].transform.position;
			}
			view.createDirectors();
			return view;
		}

		/// <summary>The directors of the side experiences the machine's settings turn on.</summary>
		private void createDirectors()
		{
			SideExperiencesConfiguration config = m_MachineSettings.data.sideExperiencesConfiguration;
			if (config.hasGenieSideExperience) m_Directors.Add(new GenieSideExperienceDirector());
			if (config.hasWildPathSideExperience) m_Directors.Add(new WildPathSideExperienceDirector());
			if (config.hasStickySymbolsSideExperience) m_Directors.Add(new StickySymbolsSideExperienceDirector(m_ReelSystem, false));
			if (config.hasWildMultiplierSideExperience) m_Directors.Add(new WildMultiplierSideExperienceDirector());
			if (config.hasSelectConstReelSideExprerience) m_Directors.Add(new SelectConstReelByItemSideExperienceDirector());
			if (config.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol) m_Directors.Add(new AdditionalFreeSpinsSymbolDirector(m_MachineSettings.MACHINE_TYPE));
			if (config.CluedoSideExperienceConfiguration.hasCluedoSideExperience) m_Directors.Add(new CluedoSideExperienceDirector());
			if (config.bunnyHopSideExperienceConfiguration.hasBunnyHopSideExperience) m_Directors.Add(new BunnyHopSideExperienceDirector());
			if (config.hasScatterToStickyWildSideExperience) m_Directors.Add(new ScatterToStickyWildSideExperienceDirector());
			if (config.hasSecondStrikeSideExperience) m_Directors.Add(new SecondStrikeDirector());
			if (config.hasJumpingWildsExperience) m_Directors.Add(new JumpingWildsSideExperienceDirector());
			if (config.hasNightOfTheWolfExperience) m_Directors.Add(new NightOfTheWolfSideExperienceDirector());
			if (config.wonderlandMagicSideExperienceConfigurations.hasExperience) m_Directors.Add(new WonderlandMagicSideExperienceDirector());
			if (config.HotRoadExperienceConfigutarions.HasHotRoadExperience) m_Directors.Add(new HotRoadExperienceDirector());
			if (config.hasAllWaysWildSideExperience) m_Directors.Add(new AllwaysWildSideExperienceDirector());
			if (config.hasWildTunesSideExperience) m_Directors.Add(new WildTunesSideExperienceDirector());
			if (config.useSymbolCollectAndRevealSideExperience) m_Directors.Add(new SymbolCollectAndRevealSideExperienceDirector());
			if (config.hasSymbolSwappingSideExperience) m_Directors.Add(new SymbolSwappingSideExperienceDirector());
			if (config.useNodeSideExperience) m_Directors.Add(new NodeSideExperienceDirector());
		}

		public ReelSystem getReelSystem()
		{
			return m_ReelSystem;
		}

		#region pause

		public void Pause()
		{
			Pause(DEFAULT_PAUSE_KEY);
		}

		public void Pause(string pauseString)
		{
			if (!m_PauseKeys.Contains(pauseString))
			{
				m_PauseKeys.Add(pauseString);
			}
		}

		public void Continue()
		{
			Continue(DEFAULT_PAUSE_KEY);
		}

		public void Continue(string pauseString)
		{
			m_PauseKeys.Remove(pauseString);
		}

		public bool isPaused()
		{
			return m_PauseKeys.Count > 0;
		}

		private IEnumerator waitWhilePaused()
		{
			while (isPaused())
			{
				yield return null;
			}
		}

		/// <summary>Asks the machine at a pause spot (unless already paused), then waits while paused.</summary>
		private IEnumerator pauseSpot(ePauseSpotPosition position)
		{
			if (!isPaused() && onPauseSpot != null)
			{
				onPauseSpot(position, this);
			}
			yield return waitWhilePaused();
		}

		#endregion

		public void setIsAutoSpinOn(bool isAutoSpinOn)
		{
			m_IsAutoSpinOn = isAutoSpinOn;
		}

		public void setScatterEffect(bool onOff)
		{
			m_IsScatterEffectOn = onOff;
		}

		public bool isScatterEffectOn
		{
			get { return m_IsScatterEffectOn; }
		}

		public void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS speed)
		{
			m_HasSpeedOverride = true;
			m_SpeedOverride = speed;
		}

		/// <summary>The wins still to be shown come from the new result (e.g. with its bonus).</summary>
		public void changeSpinResult(ISpinResult spinResult)
		{
			m_CurrentSpinResult = spinResult;
		}

		public void handleInitialData(ResultSet resultSet)
		{
			m_SpinAnimator.handleInitialresultSetData(resultSet);
		}

		public void showSymbols(SymbolsArray actualSymbolsArray)
		{
			m_ReelSystem.showSymbols(actualSymbolsArray);
		}

		/// <summary>A plain machine has no composite data; its composite view takes it.</summary>
		public void handleInitialCompositeData(CompositeResultSet compositeResultSet)
		{
		}

		public void showCompositeSymbols(CompositeResultSet compositeResultSet)
		{
		}

		public void onActiveMachinesChange(int[] activeMachines)
		{
		}

		public void ShowAllActiveLines(int activeLines)
		{
			m_ActiveLinesShown = activeLines;
		}

		public bool IsSpinAnimationInProgress()
		{
			return m_SpinAnimator.IsAnimatingSpin();
		}

		public bool IsDisplayingLineResults()
		{
			return m_IsDisplayingLineResults;
		}

		/// <summary>A special result (a side experience win) is still to be shown for the spin.</summary>
		public bool hasSpecialResultToDisplay()
		{
			if (m_CurrentSpinResult == null)
			{
				return false;
			}
			foreach (ISideExperienceDirector director in m_Directors)
			{
				if (director.getExperienceWinBeforeLineDisplay(m_CurrentSpinResult) != null || director.getExperienceWinAfterLines(m_CurrentSpinResult) != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Stops the reel now, on the strip symbols that show at its top.</summary>
		public void StopReelMovement(int reelIndex)
		{
			if (!m_SpinAnimator.CanStopReelAnimation(reelIndex))
			{
				return;
			}
			m_SpinAnimator.StopReelAnimation(reelIndex, getFirstVisibleStripSymbol(reelIndex));
		}

		private int getFirstVisibleStripSymbol(int reelIndex)
		{
			Reel reel = m_ReelSystem.reelsList[reelIndex];
			int rows = m_MachineSettings.GetMachineTableDimensions().numOfRows;
			int best = 0;
			float bestDistance = float.MaxValue;
			for (int i = 0; i + rows <= reel.stripList.Count; i++)
			{
				float distance = Mathf.Abs(reel.stripList[i].transform.position.y - m_ReelTopPositions[reelIndex].y);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = i;
				}
			}
			return best;
		}

		public void StopWinCoroutine()
		{
			if (m_SpinCoroutine != null)
			{
				StopCoroutine(m_SpinCoroutine);
				m_SpinCoroutine = null;
			}
			m_IsDisplayingLineResults = false;
		}

		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed)
		{
			show(spinResult, spinSpeed);
		}

		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			m_SpinCoroutine = StartCoroutine(spinRoutine(spinResult, speed));
		}

		private void onReelsAnimationEnd()
		{
			m_IsSpinAnimating = false;
		}

		private IEnumerator spinRoutine(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			while (spinResult != null)
			{
				m_CurrentSpinResult = spinResult;
				SPIN_SPEED_SETTINGS speedThisSpin = m_HasSpeedOverride ? m_SpeedOverride : speed;
				m_HasSpeedOverride = false;

				if (onSpinStart != null)
				{
					onSpinStart(spinResult);
				}
				yield return showDirectorWins(SideExperienceWinPosition.AT_SPIN_START);

				m_IsSpinAnimating = true;
				m_SpinAnimator.animateSpin(spinResult, speedThisSpin);
				if (onStopSpinAvailable != null)
				{
					onStopSpinAvailable();
				}
				while (m_IsSpinAnimating)
				{
					yield return null;
				}
				if (onSpinAnimationEnd != null)
				{
					onSpinAnimationEnd();
				}
				if (onDisplayResult != null)
				{
					onDisplayResult(m_CurrentSpinResult);
				}

				yield return showWins();

				spinResult = onNextSpinRequest != null ? onNextSpinRequest(this) : null;
			}

			m_IsDisplayingLineResults = false;
			m_SpinCoroutine = null;
			if (onSpinEnd != null)
			{
				onSpinEnd(this);
			}
		}

		private IEnumerator showWins()
		{
			foreach (ISideExperienceDirector director in m_Directors)
			{
				yield return showWin(director.getExperienceWinBeforeLineDisplay(m_CurrentSpinResult));
			}
			yield return showDirectorWins(SideExperienceWinPosition.BEFORE_LINE_DISPLAY);

			if (m_CurrentSpinResult.lineWinAmount > 0 || (m_CurrentSpinResult.lineWinsList != null && m_CurrentSpinResult.lineWinsList.Count > 0))
			{
				m_IsDisplayingLineResults = true;
				yield return showWin(new LineWin(m_CurrentSpinResult.lineWinAmount));
			}

			foreach (ISideExperienceDirector director in m_Directors)
			{
				IWin win = director.getExperienceWinAfterLines(m_CurrentSpinResult);
				if (win != null)
				{
					yield return showWin(win);
					yield return pauseSpot(ePauseSpotPosition.SIDE_EXPERIENCE_WIN);
				}
			}
			yield return showDirectorWins(SideExperienceWinPosition.AFTER_LINE_DISPLAY);

			if (m_CurrentSpinResult.flyingSackWinAmount > 0)
			{
				yield return showWin(new FlyingSackWin(m_CurrentSpinResult.flyingSackWinAmount, m_CurrentSpinResult.sackWinType));
			}
			if (m_CurrentSpinResult.hasMysteryBox)
			{
				yield return showWin(new MysteryBoxWin(m_CurrentSpinResult.mysteryBoxWin));
			}
			if (m_CurrentSpinResult.hasJackpot)
			{
				yield return showWin(new JackpotWin(m_CurrentSpinResult.jackpotWin, m_CurrentSpinResult.jackpotType, m_CurrentSpinResult.shouldDisplayJackpotWinScreen));
			}

			yield return pauseSpot(ePauseSpotPosition.BEFORE_BIG_WIN);
			if (m_CurrentSpinResult.bigWinType != BIG_WIN_TYPE.NONE)
			{
				yield return showWin(new BigWin(m_CurrentSpinResult.winAmount, m_CurrentSpinResult.bigWinType));
			}

			yield return pauseSpot(ePauseSpotPosition.BEFORE_LEVEL_UP);
			if (m_CurrentSpinResult.hasLevelUp)
			{
				yield return showWin(new LevelUp(m_CurrentSpinResult.levelUpAmount));
			}

			yield return showDirectorWins(SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY);
			yield return pauseSpot(ePauseSpotPosition.BEFORE_SCATTER);
			if (m_CurrentSpinResult.freeSpins > 0)
			{
				// A scatter win's amount is the number of free spins it gives.
				yield return showWin(new ScatterWin(m_CurrentSpinResult.freeSpins));
			}
			yield return showDirectorWins(SideExperienceWinPosition.AFTER_SCATTER_DISPLAY);

			if (m_CurrentSpinResult.hasBonus && m_CurrentSpinResult.bonusResult != null)
			{
				BonusResult bonus = m_CurrentSpinResult.bonusResult;
				yield return showWin(new BonusWin(bonus.bonusWin, bonus.bonusScore, bonus.bonusMultiplier, bonus.bonusResultData));
			}
			yield return showDirectorWins(SideExperienceWinPosition.BEFORE_SPIN_END);
		}

		private IEnumerator showDirectorWins(SideExperienceWinPosition position)
		{
			foreach (ISideExperienceDirector director in m_Directors)
			{
				yield return showWin(director.getExperienceWinForPosition(m_CurrentSpinResult, position));
			}
		}

		/// <summary>
		/// Hands a win to the machine (with the data the directors add to it) and waits while the
		/// machine holds the view paused for it.
		/// </summary>
		private IEnumerator showWin(IWin win)
		{
			if (win == null)
			{
				yield break;
			}
			foreach (ISideExperienceDirector director in m_Directors)
			{
				director.addExperienceDataToWin(m_CurrentSpinResult, win);
			}
			if (onWin != null)
			{
				onWin(win, this);
			}
			yield return waitWhilePaused();
		}
	}
}
