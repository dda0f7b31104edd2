using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows a side experience on the machine stage: its initial state, what happens at spin start,
	/// follow-up spin and spin end, and its wins; it also hears the bet buttons and auto spin.
	/// </summary>
	public interface ISideExperienceDisplayer
	{
		bool shouldDisableQuickSpin { get; }
		bool shouldDisableStopSpin { get; }
		void onBetUpPressed();
		void onBetDownPressed();
		void onMaxBetPressed();
		/// <summary>Set by the machine: queues a screen prefab to be opened, with a callback for the opened screen.</summary>
		Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }
		void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate);
		void OnAutoSpinStatusChanged(bool isAutoSpinOn);
		void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult);
		/// <summary>Set by the machine: called with each amount the displayer adds to the win shown.</summary>
		void SetOnDisplayWinGain(Action<long> onWinGain);
		/// <summary>Shows a win; onWinEnd gets the amount shown when the display ends.</summary>
		void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd);
		void DisplaySideExperienceOnSpinStart(ISpinResult spinResult);
		void DisplaySideExperienceOnSpinEnd();
		void DisplayInitialState(CompositeResultSet compResultSet);
		void DisplayInitialState(ResultSet spinResult);
		bool hasSideExperienceToDisplay(IWin win);
		/// <summary>True when leaving the machine now would lose the player's progress in the experience.</summary>
		bool shouldPromptProgressLossOnExit();
		void OnMachineExit();
		IStageData getStageDataByContext(MachineStageDataContext context);
	}
}
