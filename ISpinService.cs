using MelriRia;

/// <summary>
/// Plays a machine's spins for the machine stage: draws and calculates each spin, charges and pays
/// the player, counts free spins, and settles what a spin leaves open (flying sack, bonus, gamble).
/// </summary>
public interface ISpinService
{
	ISpinResult spin(long bet, int lines, SpinOptions spinOptions = null);
	void setPlayer(IPlayer player);
	void setOddsService(IOddsService oddsService);
	/// <summary>A grid drawn from the current odds, e.g. for the reels shown when the machine opens.</summary>
	ResultSet getResultSet(int columns, int rows);
	void addInitialSideExperienceData(ResultSet result);
	int getCurrentFreeSpins();
	FOLLOW_UP_SPIN_TYPE hasFollowUpSpin();
	bool isFollowUpSpinScatter();
	/// <summary>What the last spin paid; during free spins, all the free spins paid so far.</summary>
	long LastWinAmount { get; }
	int lineNumberScoreFactor { get; set; }
	float premiumCoinScoreFactor { get; set; }
	ISpinResult addFlyingSackToSpinResult(bool didCatchSack, long win);
	ISpinResult addBonusToSpinResult(int bonusScore);
	ISpinResult addFreeSpinsToSpinResult(int freeSpins);
	void decreaseFreeSpinsFromSpinResult(int freeSpins);
	IGambleResult gamble(float odds, long bet);
	IPayTable getPayTable { get; }
	void enableReports(bool enableReports);
	long getTotalBetWithFeatureTax(long bet);
	void setCompositeActiveMachines(int[] activeMachinesIDs);
	void onMachineExit();
	void onApplicationPause(bool isApplicationPaused);
	bool shouldUseAverageBetNextSpin();
	long getAverageBetForNextSpin();
	void initBalanceTierComponent();
	SpinServiceBalanceTierComponent getBalanceTierComponent();
}
