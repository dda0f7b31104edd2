using System;

namespace MelriRia
{
	/// <summary>
	/// Passes the machine's events (spin start and end, wins, bet buttons, auto spin, exit) to the side
	/// experience displayers of a machine (or of each machine of a composite one).
	/// </summary>
	public interface ISideExperienceDisplayHandler
	{
		void displayInitialState(ResultSet resultSet);
		void addStageData(ISideExperienceDisplayer sideExperienceDisplayer);
		void handleSpinEnd();
		void handleAutoSpin(bool isAutoSpinOn);
		void handleBetDownPressed();
		void handleBetUpPressed();
		void handleMaxBetPressed();
		bool shouldPromptProgressLoss();
		void handleMachineExit();
		IStageData handleExitStageData();
		void handleSpinStart(ISpinResult spinResult);
		void handleNextSpinRequest(ISpinResult spinResult, Action shouldDisableQuickspin, Action shouldDisableStopSpin);
		void handleWin(IMachineView machineView, Action<ISideExperienceDisplayer, IMachineView> winAction);
	}
}
