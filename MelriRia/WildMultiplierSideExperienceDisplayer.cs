/*
 * Unity component that plays the wild-multiplier animation for the reels. Create attaches it to a
 * parent object and stores the machine settings; Unity's Start then loads the
 * WildMultiplierExperience prefab for that machine, parents an instance under this object and
 * keeps its animation controller. Spin-start and follow-up-spin calls trigger the controller's
 * start event. DisplaySideExperience hands a multiplier win to the controller and reports the win
 * amount when the end animation finishes.
 */
using SmartLocalization;
using System;
using UnityEngine;

namespace MelriRia{
	public class WildMultiplierSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
        public bool shouldDisableQuickSpin { get; set; }
        public bool shouldDisableStopSpin { get; set; }
        private MachineSettings _machineSettings;

		private IWildMultiplierSideExperienceAnimationController m_WildMultiplierAnimationController;
		private GameObject _background;
		private GameObject _symbolsCollection;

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

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{}

		public void SetOnDisplayWinGain (Action<long> onWinGain)
		{}

		public void OnMachineExit ()
		{
	
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			// Start runs later than this call, so the settings are already stored when the prefab
			// is loaded.
			WildMultiplierSideExperienceDisplayer displayer = parent.AddComponent<WildMultiplierSideExperienceDisplayer>();
			displayer.Construct(machineSettings);
			return displayer;
		}

		private void Construct(MachineSettings machineSettings)
		{
			_machineSettings = machineSettings;
		}

		private void Start()
		{
			SetupMultiplierWild();
		}

		/// <summary>
		/// The controller is only assigned here, so display and spin-start calls need Start to have
		/// run first.
		/// </summary>
		private void SetupMultiplierWild()
		{
			GameObject animPrefab = ResourceManager.sharedManager.LoadPrefab("WildMultiplierExperience", _machineSettings.MACHINE_TAG);
			GameObject anim = Instantiate(animPrefab);
			anim.transform.parent = gameObject.transform;
			m_WildMultiplierAnimationController = anim.GetComponent<IWildMultiplierSideExperienceAnimationController>();
			m_WildMultiplierAnimationController.SetMachineSettings(_machineSettings);
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// Claims only side-experience wins whose sub-type is the multiplier-wilds win.
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType () == SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN) {
					return true;
				}
			}
			return false;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType () == SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN) {
					WildMultiplierSideExperienceWin wildMultWin = (WildMultiplierSideExperienceWin)win;
					// Once the controller finishes its end animation, the callback reports the
					// amount stored in the win.
					Action OnSpinAnimationEnded = () => {
						onWinEnd(wildMultWin.getWinAmount());
					};
					m_WildMultiplierAnimationController.OnSpinEndEvent (wildMultWin, OnSpinAnimationEnded);
				}
			} else {
				// Only a win that is not a side-experience win is logged; a side-experience win of
				// another sub-type does nothing.
				LogManager.sharedManager.LogError ("Wrong win passed to side experience!");
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			m_WildMultiplierAnimationController.OnSpinStartEvent();
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			m_WildMultiplierAnimationController.OnSpinStartEvent();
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

		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}
	}
}
