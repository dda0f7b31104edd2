/*
 * Unity component that plays the genie animation for a genie win. Create adds it to a parent
 * object and stores the machine settings. Unity's Start then loads the machine's
 * GenieSideExperience prefab, parents an instance under this object and sets up its
 * IGenieAnimationController. DisplaySideExperience hands that controller the symbols to replace
 * and all affected symbols. It reports the win amount only from the controller's completion
 * callback, so display must not be requested before Start has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class GenieSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		private MachineSettings m_machineSettings;
		private IGenieAnimationController m_genieAnimationController;

		public bool shouldDisableQuickSpin {
			get;
			set;
		}

		public bool shouldDisableStopSpin {
			get;
			set;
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
		
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue {
			get;
			set;
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}
		
		/// <summary>
		/// Construct runs right after AddComponent and before Unity calls Start, so
		/// m_machineSettings is already set when Start needs the machine tag.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			GenieSideExperienceDisplayer genieSideExperienceDisplayer = parent.AddComponent<GenieSideExperienceDisplayer>();
			genieSideExperienceDisplayer.Construct(machineSettings);
			return genieSideExperienceDisplayer;
		}
		
		private void Construct(MachineSettings machineSettings)
		{
			m_machineSettings = machineSettings;
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			DisplaySideExperienceCoroutine(win, isStopSpinPressed, onWinEnd);
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		/// <summary>
		/// Claims only side-experience wins of the GENIE_WIN kind.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.GENIE_WIN)
				{
					return true;
				}
			}

			return false;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}
		
		public void OnMachineExit()
		{
		}

		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}

		/// <summary>
		/// The cast to GenieSideExperienceWin relies on GENIE_WIN wins being of that class. A
		/// side-experience win of another kind is silently ignored; only wins that are not side
		/// experiences are logged.
		/// </summary>
		void DisplaySideExperienceCoroutine(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.GENIE_WIN)
				{
					GenieSideExperienceWin genieWin = (GenieSideExperienceWin)win;
					List<GenieSideExperienceSymbolData> genieSymbols = genieWin.getSymbolsSideExperienceData();
					List<Symbol> symbolsThatNeedToBeReplaced  = new List<Symbol>();
					List<Symbol> affectedSymbols = new List<Symbol>();
					foreach(GenieSideExperienceSymbolData genieSymbol in genieSymbols)
					{
						// Symbol references come from the records: the replaced list holds the
						// changed subset, and the affected list holds every cell that has a
						// record.
						symbolsThatNeedToBeReplaced.Add(genieSymbol.Symbol);
					}

					foreach(GenieSideExperienceSymbolData genieSymbol in genieWin.getAllSymbolsSideExperienceData())
					{
						affectedSymbols.Add(genieSymbol.Symbol);
					}

					// onWinEnd fires only when the controller calls back, and it passes the win's
					// stored amount.
					Action affectedSymbolsOnComplete = () =>
					{
						onWinEnd(genieWin.getWinAmount());	
					};

					m_genieAnimationController.RunGenieAnimation(symbolsThatNeedToBeReplaced,affectedSymbols, affectedSymbolsOnComplete);
				}
			}
			else
			{
				LogManager.sharedManager.LogError("Wrong win passed to side experience!");
			}
		}

		void Start()
		{

			GameObject geniePrefab = ResourceManager.sharedManager.LoadPrefab("GenieSideExperience", m_machineSettings.MACHINE_TAG);
			GameObject genie = (GameObject)Instantiate(geniePrefab);
			// Parenting under this object keeps the genie inside this component's hierarchy.
			genie.transform.parent = transform;
			m_genieAnimationController = (IGenieAnimationController)genie.GetComponent(typeof(IGenieAnimationController));
			m_genieAnimationController.SetupGenie(m_machineSettings);
		}
	}
}
