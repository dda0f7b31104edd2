using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace MelriRia
{
	/// <summary>
	/// The reels of a (non-composite) machine and the show of a spin on them. show() raises
	/// onSpinStart, runs the reels to the result (ReelSystem and SpinAnimator; on a cascading machine
	/// the cascade animator of its cascade type drops the grid in or collapses a cascade step), raises
	/// onSpinAnimationEnd and onDisplayResult, then hands the spin's wins to onWin one by one in a
	/// fixed order (side experience wins before the lines, the line win, side experience wins after
	/// the lines, flying sack, mystery box, jackpot, big win, level up, scatter, bonus), asking
	/// onPauseSpot at the big win, level up and scatter points. A listener that pauses the view holds
	/// the show until it continues it (pauses are keyed, one Continue per key). When the wins are
	/// shown, onNextSpinRequest may hand a follow-up spin, shown the same way; onSpinEnd ends it.
	/// The pay lines (the machine table's LineDefinitions through the reels' symbols) are drawn
	/// by the LineDrawer: all active lines when the player changes lines; at the line win every
	/// winning line with its symbols' ON_WINNING_LINE_DRAWING animations; after the spin each
	/// winning line in turn with its symbols' ON_LINE_DISPLAY_WIN animations, until the next spin,
	/// unless a director disables the spin end lines or the spin was shown for auto spin (then
	/// the show holds the winning lines a while at the line win).
	/// </summary>
	public class MachineView : MonoBehaviour, IMachineView
	{
		private const string DEFAULT_PAUSE_KEY = "MachineViewPause";
		private const float WINNING_LINES_DISPLAY_SECONDS = 1f;
		private const float SPIN_END_LINE_DISPLAY_SECONDS = 1f;
		private const float ACTIVE_LINES_DISPLAY_SECONDS = 2f;
		private const float LINE_WIDTH = 1f;
		// Lines are drawn in front of the symbols.
		private static readonly Vector3 LINE_DEPTH_OFFSET = new Vector3(0f, 0f, -1f);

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
		private ICascadingAnimatorComponent m_CascadingAnimator;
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
		private LineDefinitions m_LineDefinitions;
		private LineDrawer m_LineDrawer;
		private List<VectorLine> m_ShownLines = new List<VectorLine>();
		private Coroutine m_LinesCoroutine;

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
			if (machineSettings.MACHINE_TYPE == MachineType.CASCADE)
			{
				view.m_CascadingAnimator = machineSettings.CASCADE_TYPE == CascadeType.MATCH_ANY ? (ICascadingAnimatorComponent)new CascadingMatchAnyAnimatorComponent() : new CascadingAnimatorComponent();
				view.m_CascadingAnimator.setResourceRequestTag(machineSettings.MACHINE_TAG);
			}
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

		/// <summary>Draws the first activeLines pay lines for a while.</summary>
		public void ShowAllActiveLines(int activeLines)
		{
			stopLineDisplay();
			for (int line = 0; line < Mathf.Min(activeLines, lineDefinitions.lines.Length); line++)
			{
				drawLine(line);
			}
			m_LinesCoroutine = StartCoroutine(clearLinesAfter(ACTIVE_LINES_DISPLAY_SECONDS));
		}

		private LineDefinitions lineDefinitions
		{
			get
			{
				if (m_LineDefinitions == null)
				{
					m_LineDefinitions = new LineDefinitions(m_MachineSettings.MACHINE_TABLE_TYPE);
				}
				return m_LineDefinitions;
			}
		}

		private Symbol getSymbol(Vector2 cell)
		{
			return m_ReelSystem.reelsList[(int)cell.x].symbolList[(int)cell.y];
		}

		private void drawLine(int lineIndex)
		{
			if (m_LineDrawer == null)
			{
				m_LineDrawer = new LineDrawer(m_MachineSettings.MACHINE_TAG, false);
			}
			Vector2[] cells = lineDefinitions.lines[lineIndex];
			Vector3[] points = new Vector3[cells.Length];
			for (int i = 0; i < cells.Length; i++)
			{
				points[i] = getSymbol(cells[i]).getSymbolPosition() + LINE_DEPTH_OFFSET;
			}
			m_ShownLines.Add(m_LineDrawer.DrawLine("Line " + (lineIndex + 1), points, lineDefinitions.m_LineColors[lineIndex], LINE_WIDTH));
		}

		/// <summary>
		/// Draws the pay line of each win (on a machine that pays by lines) and starts the
		/// animation its symbols have for the event; the cells the win ignores on line drawing
		/// are not animated.
		/// </summary>
		private void showWinningLines(List<WinningSymbolsCombination> wins, SymbolAnimationEvents animationEvent)
		{
			foreach (WinningSymbolsCombination win in wins)
			{
				if (m_MachineSettings.CALCULATION_TYPE == CalculationType.LINES && !win.doNotShowWinningLine && win.winningLine < lineDefinitions.lines.Length)
				{
					drawLine(win.winningLine);
				}
				foreach (Vector2 cell in win.winningSymbols)
				{
					if (win.winningSymbolsToIgnoreOnLineDrawing.Contains(cell))
					{
						continue;
					}
					IEnumerator animation = getSymbol(cell).getAnimationForEvent(animationEvent, (int)cell.x);
					if (animation != null)
					{
						StartCoroutine(animation);
					}
				}
			}
		}

		/// <summary>
		/// Leaves the winning lines drawn at the line win a while, then shows them one after
		/// another, over and over.
		/// </summary>
		private IEnumerator showSpinEndLines(List<WinningSymbolsCombination> wins)
		{
			yield return new WaitForSeconds(WINNING_LINES_DISPLAY_SECONDS);
			while (true)
			{
				foreach (WinningSymbolsCombination win in wins)
				{
					clearLines();
					showWinningLines(new List<WinningSymbolsCombination> { win }, SymbolAnimationEvents.ON_LINE_DISPLAY_WIN);
					yield return new WaitForSeconds(SPIN_END_LINE_DISPLAY_SECONDS);
				}
			}
		}

		private bool shouldShowSpinEndLines(ISpinResult spinResult, bool isAutoSpinDisplay)
		{
			if (spinResult == null || spinResult.lineWinsList == null || spinResult.lineWinsList.Count == 0 || (isAutoSpinDisplay && m_IsAutoSpinOn))
			{
				return false;
			}
			foreach (ISideExperienceDirector director in m_Directors)
			{
				if (director.disableSpinEndLines(spinResult))
				{
					return false;
				}
			}
			return true;
		}

		private IEnumerator clearLinesAfter(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			clearLines();
			m_LinesCoroutine = null;
		}

		private void clearLines()
		{
			for (int i = 0; i < m_ShownLines.Count; i++)
			{
				VectorLine line = m_ShownLines[i];
				VectorLine.Destroy(ref line);
			}
			m_ShownLines.Clear();
		}

		private void OnDestroy()
		{
			clearLines();
		}

		private void stopLineDisplay()
		{
			if (m_LinesCoroutine != null)
			{
				StopCoroutine(m_LinesCoroutine);
				m_LinesCoroutine = null;
			}
			clearLines();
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
			stopLineDisplay();
		}

		/// <summary>The auto-spin display shows no spin end lines while auto spin is on.</summary>
		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed)
		{
			m_SpinCoroutine = StartCoroutine(spinRoutine(spinResult, spinSpeed, displayBehaviour == DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY));
		}

		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			m_SpinCoroutine = StartCoroutine(spinRoutine(spinResult, speed, false));
		}

		private void onReelsAnimationEnd()
		{
			m_IsSpinAnimating = false;
		}

		private IEnumerator spinRoutine(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed, bool isAutoSpinDisplay)
		{
			while (spinResult != null)
			{
				stopLineDisplay();
				ISpinResult previousSpinResult = m_CurrentSpinResult;
				m_CurrentSpinResult = spinResult;
				SPIN_SPEED_SETTINGS speedThisSpin = m_HasSpeedOverride ? m_SpeedOverride : speed;
				m_HasSpeedOverride = false;

				if (onSpinStart != null)
				{
					onSpinStart(spinResult);
				}
				yield return showDirectorWins(SideExperienceWinPosition.AT_SPIN_START);

				m_IsSpinAnimating = true;
				if (m_CascadingAnimator != null)
				{
					animateCascade(previousSpinResult, spinResult, speedThisSpin);
				}
				else
				{
					m_SpinAnimator.animateSpin(spinResult, speedThisSpin);
				}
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

				yield return showWins(isAutoSpinDisplay);

				spinResult = onNextSpinRequest != null ? onNextSpinRequest(this) : null;
			}

			m_IsDisplayingLineResults = false;
			m_SpinCoroutine = null;
			if (shouldShowSpinEndLines(m_CurrentSpinResult, isAutoSpinDisplay))
			{
				m_LinesCoroutine = StartCoroutine(showSpinEndLines(m_CurrentSpinResult.lineWinsList));
			}
			if (onSpinEnd != null)
			{
				onSpinEnd(this);
			}
		}

		/// <summary>
		/// A fresh spin drops the whole result grid in; a cascade step (one with cascaded symbols)
		/// collapses the previous grid's cleared cells and drops the new symbols in. The reels then
		/// show the result and every symbol is shown again.
		/// </summary>
		private void animateCascade(ISpinResult previousSpinResult, ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			m_CascadingAnimator.setDelayFactor = speed == SPIN_SPEED_SETTINGS.QUICK ? 0.5f : 1f;
			Action onComplete = () =>
			{
				m_ReelSystem.showSymbols(spinResult.resultSet.actualSymbolsArray);
				foreach (Reel reel in m_ReelSystem.reelsList)
				{
					reel.symbolList.ForEach(symbol => symbol.gameObject.SetActive(true));
				}
				onReelsAnimationEnd();
			};
			CascadingSpinResult step = spinResult as CascadingSpinResult;
			if (step != null && step.cascadedSymbols != null && previousSpinResult != null)
			{
				m_CascadingAnimator.CascadeCollapsingSymbols(m_ReelSystem, m_MachineSettings, previousSpinResult, spinResult, null, onComplete);
			}
			else
			{
				m_ReelSystem.showSymbols(spinResult.resultSet.actualSymbolsArray);
				m_CascadingAnimator.CascadeAllSymbols(m_ReelSystem, m_MachineSettings, spinResult, null, onComplete);
			}
		}

		private IEnumerator showWins(bool isAutoSpinDisplay)
		{
			foreach (ISideExperienceDirector director in m_Directors)
			{
				yield return showWin(director.getExperienceWinBeforeLineDisplay(m_CurrentSpinResult));
			}
			yield return showDirectorWins(SideExperienceWinPosition.BEFORE_LINE_DISPLAY);

			if (m_CurrentSpinResult.lineWinAmount > 0 || (m_CurrentSpinResult.lineWinsList != null && m_CurrentSpinResult.lineWinsList.Count > 0))
			{
				m_IsDisplayingLineResults = true;
				bool hasLines = m_CurrentSpinResult.lineWinsList != null && m_CurrentSpinResult.lineWinsList.Count > 0;
				if (hasLines)
				{
					showWinningLines(m_CurrentSpinResult.lineWinsList, SymbolAnimationEvents.ON_WINNING_LINE_DRAWING);
				}
				yield return showWin(new LineWin(m_CurrentSpinResult.lineWinAmount));
				// Without spin end lines (auto spin) the show holds the winning lines here a while.
				if (hasLines && !shouldShowSpinEndLines(m_CurrentSpinResult, isAutoSpinDisplay))
				{
					yield return new WaitForSeconds(WINNING_LINES_DISPLAY_SECONDS);
					clearLines();
				}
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
