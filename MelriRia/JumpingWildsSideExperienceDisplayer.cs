/*
 * Routes jumping wilds wins to an animation controller and reports each as ending with 0. Create
 * adds the displayer and keeps the controller found on the loaded prefab. DisplaySideExperience
 * checks the win and the controller, then starts a coroutine that yields each controller event in
 * turn before calling onWinEnd. The other interface members do nothing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the jumping wilds: its animation controller (the prefab ANIMATION_CONTROLLER_PREFAB_NAME
	/// of the machine, which the stage loads with the machine) plays the jump of the wilds at the
	/// start of a spin and the landing of new wilds at its end. The wins pay nothing, so each ends
	/// with 0.
	/// </summary>
	public class JumpingWildsSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		public const string ANIMATION_CONTROLLER_PREFAB_NAME = "JumpingWildsAnimationController";

		private IJumpingWildsSideExperienceAnimationController m_AnimationController;

		public bool shouldDisableQuickSpin { get; set; }
		public bool shouldDisableStopSpin { get; set; }
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings)
		{
			JumpingWildsSideExperienceDisplayer displayer = parent.AddComponent<JumpingWildsSideExperienceDisplayer>();
			// When the prefab is missing the displayer is still returned, and every win then ends
			// at once with 0.
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(ANIMATION_CONTROLLER_PREFAB_NAME, machineSettings.MACHINE_TAG);
			if (prefab != null)
			{
				GameObject controller = Instantiate(prefab);
				controller.transform.SetParent(parent.transform);
				// The as-cast leaves the controller null when the prefab has no component
				// implementing the interface.
				displayer.m_AnimationController = controller.GetComponent(typeof(IJumpingWildsSideExperienceAnimationController)) as IJumpingWildsSideExperienceAnimationController;
			}
			return displayer;
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// The && short-circuit means the cast runs only on SIDE_EXPERIENCE wins.
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.JUMPING_WILDS_WIN;
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			JumpingWildsSideExperienceWin jumpingWin = win as JumpingWildsSideExperienceWin;
			// A missing controller or a win of another class still calls onWinEnd, so the caller
			// never waits.
			if (jumpingWin == null || m_AnimationController == null)
			{
				onWinEnd(0);
				return;
			}
			StartCoroutine(displayRoutine(jumpingWin, onWinEnd));
		}

		private IEnumerator displayRoutine(JumpingWildsSideExperienceWin win, Action<long> onWinEnd)
		{
			if (win.eventType == JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_START)
			{
				// Each step is yielded, so the post-transform event starts only after the jump
				// finishes, and onWinEnd runs only after both.
				yield return StartCoroutine(m_AnimationController.SpinStartEvent(win));
				yield return StartCoroutine(m_AnimationController.PostSymbolsTransformedEvent(win));
			}
			else
			{
				yield return StartCoroutine(m_AnimationController.SpinEndEvent(win));
			}
			onWinEnd(0);
		}

		/// <summary>
		/// These members have no work here: stage data is null, and leaving the machine never asks
		/// about lost progress.
		/// </summary>
		public void onBetUpPressed() { }
		public void onBetDownPressed() { }
		public void onMaxBetPressed() { }
		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate) { }
		public void OnAutoSpinStatusChanged(bool isAutoSpinOn) { }
		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) { }
		public void SetOnDisplayWinGain(Action<long> onWinGain) { }
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) { }
		public void DisplaySideExperienceOnSpinEnd() { }
		public void DisplayInitialState(CompositeResultSet compResultSet) { }
		public void DisplayInitialState(ResultSet spinResult) { }
		public bool shouldPromptProgressLossOnExit() { return false; }
		public void OnMachineExit() { }
		public IStageData getStageDataByContext(MachineStageDataContext context) { return null; }
	}
}
