using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The view of a composite machine: one MachineView per machine of MACHINE_SETTINGS_LIST (its
	/// machineViewID is its index there) and a CompositeSpinDirector for the wins of the whole
	/// machine. show() raises onSpinStart once, shows each active machine's result on its own view
	/// (their line, scatter, bonus and side experience wins reach onWin with the child view), raises
	/// onSpinAnimationEnd and onDisplayResult with the combined result once every child has stopped,
	/// lets the director show the composite wins (big win, level up, composite side experiences) as
	/// wins of this view, then asks onNextSpinRequest for a follow-up spin; onSpinEnd ends it.
	/// Pauses are keyed as in MachineView and reach the children and the director, so a screen the
	/// machine opens holds the whole machine.
	/// </summary>
	public class CompositeMachineView : MonoBehaviour, IMachineView
	{
		private const string DEFAULT_PAUSE_KEY = "MachineViewPause";
		/// <summary>
		/// The key under which the director holds this view during its wins; it is not handed back to
		/// the director, which would then hold itself.
		/// </summary>
		private const string DIRECTOR_PAUSE_KEY = "CompositeDirectorPause";

		public event MachineViewDefinitions.OnDisplayResult onDisplayResult;
		public event MachineViewDefinitions.winCallback onWin;
		public event MachineViewDefinitions.spinEndCallback onSpinEnd;
		public event MachineViewDefinitions.spinStartCallback onSpinStart;
		public event MachineViewDefinitions.OnNextSpinRequest onNextSpinRequest;
		public event MachineViewDefinitions.OnStopSpinAvailable onStopSpinAvailable;
		public event MachineViewDefinitions.OnSpinAnimationEnd onSpinAnimationEnd;
		public Action<ePauseSpotPosition, IMachineView> onPauseSpot { get; set; }

		private MachineSettings m_MachineSettings;
		private List<MachineView> m_MachineViews = new List<MachineView>();
		private CompositeSpinDirector m_Director;
		private List<string> m_PauseKeys = new List<string>();
		private int[] m_ActiveMachines = new int[0];

		private ISpinResult m_CurrentSpinResult;
		private Coroutine m_SpinCoroutine;
		private List<MachineView> m_ShowingViews = new List<MachineView>();
		private int m_ViewsAnimating;
		private bool m_HasSpeedOverride;
		private SPIN_SPEED_SETTINGS m_SpeedOverride;
		private bool m_IsScatterEffectOn;

		/// <summary>
		/// Builds the composite view under parent with one MachineView per machine of the settings'
		/// MACHINE_SETTINGS_LIST (each takes the reels marked with its index) and the director of the
		/// composite wins.
		/// </summary>
		public static CompositeMachineView Create(MachineSettings machineSettings, Transform parent)
		{
			GameObject viewObject = new GameObject("CompositeMachineView");
			viewObject.transform.parent = parent;
			CompositeMachineView view = viewObject.AddComponent<CompositeMachineView>();
			view.m_MachineSettings = machineSettings;

			List<MachineSettings> settingsList = machineSettings.MACHINE_SETTINGS_LIST;
			for (int i = 0; i < settingsList.Count; i++)
			{
				MachineView machineView = MachineView.Create(settingsList[i], viewObject.transform, i);
				view.listenTo(machineView);
				view.m_MachineViews.Add(machineView);
			}
			// Until the spin service tells otherwise, every machine is active.
			view.m_ActiveMachines = new int[view.m_MachineViews.Count];
			for (int i = 0; i < view.m_ActiveMachines.Length; i++)
			{
				view.m_ActiveMachines[i] = i;
			}

			view.m_Director = viewObject.AddComponent<CompositeSpinDirector>();
			view.m_Director.construct(machineSettings, view);
			view.m_Director.onWinCallBack += view.onDirectorWin;
			view.m_Director.onPauseSpot = view.onDirectorPauseSpot;
			return view;
		}

		public List<MachineView> getMachineViews()
		{
			return m_MachineViews;
		}

		private void listenTo(MachineView machineView)
		{
			machineView.onWin += onChildWin;
			machineView.onStopSpinAvailable += onChildStopSpinAvailable;
			machineView.onSpinAnimationEnd += onChildSpinAnimationEnd;
			machineView.onSpinEnd += onChildSpinEnd;
			machineView.onPauseSpot = onChildPauseSpot;
		}

		#region child and director events

		private void onChildWin(IWin win, IMachineView machineView)
		{
			if (onWin != null)
			{
				onWin(win, machineView);
			}
		}

		private void onChildPauseSpot(ePauseSpotPosition position, IMachineView machineView)
		{
			if (onPauseSpot != null)
			{
				onPauseSpot(position, machineView);
			}
		}

		private void onChildStopSpinAvailable()
		{
		}

		private void onChildSpinAnimationEnd()
		{
			m_ViewsAnimating--;
		}

		private void onChildSpinEnd(IMachineView machineView)
		{
			m_ShowingViews.Remove(machineView as MachineView);
		}

		private void onDirectorWin(IWin win)
		{
			if (onWin != null)
			{
				onWin(win, this);
			}
		}

		private void onDirectorPauseSpot(ePauseSpotPosition position, IMachineView machineView)
		{
			if (onPauseSpot != null)
			{
				onPauseSpot(position, this);
			}
		}

		#endregion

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
			foreach (MachineView machineView in m_MachineViews)
			{
				machineView.Pause(pauseString);
			}
			if (pauseString != DIRECTOR_PAUSE_KEY)
			{
				m_Director.Pause(pauseString);
			}
		}

		public void Continue()
		{
			Continue(DEFAULT_PAUSE_KEY);
		}

		public void Continue(string pauseString)
		{
			m_PauseKeys.Remove(pauseString);
			foreach (MachineView machineView in m_MachineViews)
			{
				machineView.Continue(pauseString);
			}
			if (pauseString != DIRECTOR_PAUSE_KEY)
			{
				m_Director.Continue(pauseString);
			}
		}

		public bool isPaused()
		{
			return m_PauseKeys.Count > 0;
		}

		#endregion

		public void setIsAutoSpinOn(bool isAutoSpinOn)
		{
			foreach (MachineView machineView in m_MachineViews)
			{
				machineView.setIsAutoSpinOn(isAutoSpinOn);
			}
		}

		public void setScatterEffect(bool onOff)
		{
			m_IsScatterEffectOn = onOff;
			foreach (MachineView machineView in m_MachineViews)
			{
				machineView.setScatterEffect(onOff);
			}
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

		/// <summary>The new result's machines hand their results to their own views.</summary>
		public void changeSpinResult(ISpinResult spinResult)
		{
			m_CurrentSpinResult = spinResult;
			CompositeSpinResult compositeSpinResult = spinResult as CompositeSpinResult;
			if (compositeSpinResult == null || compositeSpinResult.serviceToResultDict == null)
			{
				return;
			}
			foreach (MachineView machineView in m_MachineViews)
			{
				if (compositeSpinResult.hasResultForID(machineView.machineViewID))
				{
					machineView.changeSpinResult(compositeSpinResult.getResultForID(machineView.machineViewID));
				}
			}
		}

		/// <summary>A composite machine takes its grids per machine (handleInitialCompositeData).</summary>
		public void handleInitialData(ResultSet resultSet)
		{
		}

		public void showSymbols(SymbolsArray actualSymbolsArray)
		{
		}

		/// <summary>Each machine's view takes the grid of its own machine.</summary>
		public void handleInitialCompositeData(CompositeResultSet compositeResultSet)
		{
			for (int i = 0; i < m_MachineViews.Count && i < compositeResultSet.resultSets.Count; i++)
			{
				if (compositeResultSet.resultSets[i] != null)
				{
					m_MachineViews[i].handleInitialData(compositeResultSet.resultSets[i]);
				}
			}
		}

		public void showCompositeSymbols(CompositeResultSet compositeResultSet)
		{
			for (int i = 0; i < m_MachineViews.Count && i < compositeResultSet.resultSets.Count; i++)
			{
				if (compositeResultSet.resultSets[i] != null)
				{
					m_MachineViews[i].showSymbols(compositeResultSet.resultSets[i].actualSymbolsArray);
				}
			}
		}

		/// <summary>The IDs (indices of the machine views) of the machines that spin from now on.</summary>
		public void onActiveMachinesChange(int[] activeMachines)
		{
			m_ActiveMachines = activeMachines;
		}

		private List<MachineView> getActiveMachineViews()
		{
			List<MachineView> activeViews = new List<MachineView>();
			foreach (int id in m_ActiveMachines)
			{
				if (id >= 0 && id < m_MachineViews.Count)
				{
					activeViews.Add(m_MachineViews[id]);
				}
			}
			return activeViews;
		}

		/// <summary>The reels of the first machine stand for the machine's symbols.</summary>
		public ReelSystem getReelSystem()
		{
			return m_MachineViews[0].getReelSystem();
		}

		/// <summary>Each active machine shows all its own lines.</summary>
		public void ShowAllActiveLines(int activeLines)
		{
			foreach (MachineView machineView in getActiveMachineViews())
			{
				machineView.ShowAllActiveLines((int)m_MachineSettings.MACHINE_SETTINGS_LIST[machineView.machineViewID].NUMBER_OF_LINES);
			}
		}

		public bool IsSpinAnimationInProgress()
		{
			foreach (MachineView machineView in m_MachineViews)
			{
				if (machineView.IsSpinAnimationInProgress())
				{
					return true;
				}
			}
			return false;
		}

		public bool IsDisplayingLineResults()
		{
			foreach (MachineView machineView in m_MachineViews)
			{
				if (machineView.IsDisplayingLineResults())
				{
					return true;
				}
			}
			return false;
		}

		public bool hasSpecialResultToDisplay()
		{
			foreach (MachineView machineView in m_MachineViews)
			{
				if (machineView.hasSpecialResultToDisplay())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Stops that reel on every active machine that has it.</summary>
		public void StopReelMovement(int reelIndex)
		{
			foreach (MachineView machineView in getActiveMachineViews())
			{
				if (reelIndex < machineView.getReelSystem().numberOfReels)
				{
					machineView.StopReelMovement(reelIndex);
				}
			}
		}

		public void StopWinCoroutine()
		{
			if (m_SpinCoroutine != null)
			{
				StopCoroutine(m_SpinCoroutine);
				m_SpinCoroutine = null;
			}
			foreach (MachineView machineView in m_MachineViews)
			{
				machineView.StopWinCoroutine();
			}
			m_ShowingViews.Clear();
			m_ViewsAnimating = 0;
		}

		/// <summary>The machines' views show the spin with the display behaviour (the auto-spin display).</summary>
		public void show(ISpinResult spinResult, DirectorDisplayBehaviour displayBehaviour, SPIN_SPEED_SETTINGS spinSpeed)
		{
			m_SpinCoroutine = StartCoroutine(spinRoutine(spinResult, spinSpeed, displayBehaviour));
		}

		public void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
		{
			m_SpinCoroutine = StartCoroutine(spinRoutine(spinResult, speed, null));
		}

		private IEnumerator spinRoutine(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed, DirectorDisplayBehaviour? displayBehaviour)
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

				// Each machine that spun this round shows its own result on its own view.
				CompositeSpinResult compositeSpinResult = spinResult as CompositeSpinResult;
				m_ShowingViews.Clear();
				if (compositeSpinResult != null && compositeSpinResult.serviceToResultDict != null)
				{
					foreach (MachineView machineView in m_MachineViews)
					{
						if (compositeSpinResult.hasResultForID(machineView.machineViewID))
						{
							m_ShowingViews.Add(machineView);
						}
					}
				}
				m_ViewsAnimating = m_ShowingViews.Count;
				foreach (MachineView machineView in m_ShowingViews.ToArray())
				{
					ISpinResult machineResult = compositeSpinResult.getResultForID(machineView.machineViewID);
					if (displayBehaviour.HasValue)
					{
						machineView.show(machineResult, displayBehaviour.Value, speedThisSpin);
					}
					else
					{
						machineView.show(machineResult, speedThisSpin);
					}
				}
				if (onStopSpinAvailable != null)
				{
					onStopSpinAvailable();
				}

				while (m_ViewsAnimating > 0)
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

				// The machines show their own wins; the whole machine's wins follow once all are done.
				while (m_ShowingViews.Count > 0)
				{
					yield return null;
				}
				yield return m_Director.StartCoroutine(m_Director.onEndSpinRoutine(m_CurrentSpinResult, this));
				while (isPaused())
				{
					yield return null;
				}

				spinResult = onNextSpinRequest != null && m_MachineViews.Count > 0 ? onNextSpinRequest(m_MachineViews[0]) : null;
			}

			m_SpinCoroutine = null;
			if (onSpinEnd != null)
			{
				onSpinEnd(this);
			}
		}
	}
}
