/*
 * Unity component that plays the wild-path side experience. Create attaches it to a parent object
 * and stores the machine settings; Unity's Start then loads the WildPathExperience prefab for that
 * machine, parents an instance here and takes its IWildPathAnimationController.
 * DisplaySideExperience passes a wild-path win's symbol entries to that controller and reports the
 * win amount once the sequence ends. The spin-start, spin-end and initial-state hooks do nothing
 * for this experience.
 */
using System.Collections.Generic;
using SmartLocalization;
using System;
using UnityEngine;


namespace MelriRia{
	public class WildPathSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		private MachineSettings _machineSettings;
		private IWildPathAnimationController m_wildPathAnimationController;

		public void SetOnDisplayWinGain (Action<long> onWinGain)
		{}


		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{}

		public void DisplaySideExperienceOnSpinEnd()
		{}

		public void DisplayInitialState(ResultSet spinResult)
		{		
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{		
		}

		/// <summary>
		/// Claims only Wild Path side experience wins.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			return win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType () == SIDE_WIN_TYPE.WILD_PATH_WIN;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public void OnMachineExit ()
		{
			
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

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        public bool shouldDisableQuickSpin { get; set; }

        public bool shouldDisableStopSpin { get; set; }

        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{}

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			WildPathSideExperienceDisplayer displayer = parent.AddComponent<WildPathSideExperienceDisplayer>();
			displayer.Construct(machineSettings);
			return displayer;
		}

		private void Start()
		{
			SetupWildPathExperience();
		}
			
		/// <summary>
		/// The controller is only assigned here, so DisplaySideExperience depends on Start having
		/// run first.
		/// </summary>
		private void SetupWildPathExperience()
		{
			GameObject animPrefab = ResourceManager.sharedManager.LoadPrefab("WildPathExperience", _machineSettings.MACHINE_TAG);
			GameObject anim = Instantiate(animPrefab);
			anim.transform.parent = gameObject.transform;
			m_wildPathAnimationController = (IWildPathAnimationController) anim.GetComponent(typeof(IWildPathAnimationController));
		}

		private void Construct(MachineSettings machineSettings)
		{
			_machineSettings = machineSettings;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType () == SIDE_WIN_TYPE.WILD_PATH_WIN) {
					WildPathSideExperienceWin wildPathWin = (WildPathSideExperienceWin)win;
					// The win hands out a copy of its list, so the controller's work does not
					// change which entries the win holds.
					List<WildPathSideExperienceSymbolData> symbolsSideExperienceData = 
						wildPathWin.getSymbolsSideExperienceData ();
					// onWinEnd receives the win amount that the director took from the spin
					// result.
					Action OnSpinAnimationEnded = () => {
						onWinEnd(wildPathWin.getWinAmount());
					};
					m_wildPathAnimationController.RunWildPathAnimation (symbolsSideExperienceData, OnSpinAnimationEnded);
				}
			} else {
				// Only a win that is not a side-experience win is logged; a side-experience win of
				// another sub-type does nothing.
				LogManager.sharedManager.LogError ("Wrong win passed to side experience!");
			}
		}

		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}


	}
}
