/*
 * Reel view of a machine that displays spin results at a chosen speed and display behaviour. It
 * shows initial and composite symbols, draws active lines, stops reels, and can be paused and
 * resumed, optionally with a string. Progress reaches callers through events for display, win,
 * spin start and end, next-spin requests, stop-spin availability and animation end.
 */
namespace MelriRia
{
	public interface IMachineView
	{
		void Pause();
		void Pause(string pauseString);
		void Continue();
		void Continue(string pauseString);
		void changeSpinResult(ISpinResult spinResultWithBonus);
		void setScatterEffect(bool onOff);
		bool isPaused();
		void setIsAutoSpinOn(bool isAutoSpinOn);
		event MachineViewDefinitions.OnDisplayResult onDisplayResult;
		event MachineViewDefinitions.winCallback onWin;
		event MachineViewDefinitions.spinEndCallback onSpinEnd;
		event MachineViewDefinitions.spinStartCallback onSpinStart;
		event MachineViewDefinitions.OnNextSpinRequest onNextSpinRequest;
		event MachineViewDefinitions.OnStopSpinAvailable onStopSpinAvailable;
		event MachineViewDefinitions.OnSpinAnimationEnd onSpinAnimationEnd;
		/// <summary>
		/// Unlike the events, onPauseSpot is a property, so assigning it replaces any earlier
		/// handler instead of adding one.
		/// </summary>
		System.Action<ePauseSpotPosition, IMachineView> onPauseSpot { get; set; }
		void handleInitialCompositeData(CompositeResultSet compositeResultSet);
		void showCompositeSymbols(CompositeResultSet compositeResultSet);
		void onActiveMachinesChange(int[] activeMachines);
		void handleInitialData(ResultSet resultSet);
		void showSymbols(SymbolsArray actualSymbolsArray);
		ReelSystem getReelSystem();
		void StopWinCoroutine();
		void ShowAllActiveLines(int m_nActiveLines);
		bool IsSpinAnimationInProgress();
		void StopReelMovement(int i);
		bool IsDisplayingLineResults();
		void show(ISpinResult spinResult, DirectorDisplayBehaviour aUTO_SPIN_DISPLAY, SPIN_SPEED_SETTINGS e_spinSpeed);
		void show(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed);
		void overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS dEFAULT);
		bool hasSpecialResultToDisplay();
	}
}
