using System.Collections.Generic;
using MelriRia;

/// <summary>
/// What one spin came to: the grid (resultSet), the stake, the line and special wins, the win amounts
/// by source, the big-win tier, and the features it awarded (free spins, bonus, jackpot, flying sack,
/// mystery box, level up).
/// </summary>
public interface ISpinResult
{
	bool shouldDisplayJackpotWinScreen { get; set; }
	/// <summary>Number of scatter build-up symbols on each reel, for the anticipation display.</summary>
	int[] buildUpSymbolPerReel { get; set; }
	ResultSet resultSet { get; set; }
	/// <summary>Bet per line.</summary>
	long bet { get; set; }
	int lines { get; set; }
	double featureTaxPercentage { get; set; }
	/// <summary>Everything the spin paid.</summary>
	long winAmount { get; set; }
	long lineWinAmount { get; set; }
	/// <summary>Experience points the spin gave.</summary>
	long score { get; set; }
	long flyingSackWinAmount { get; set; }
	BIG_WIN_TYPE bigWinType { get; set; }
	int freeSpins { get; set; }
	bool isFreeSpin { get; set; }
	bool hasLevelUp { get; set; }
	long levelUpAmount { get; set; }
	List<WinningSymbolsCombination> lineWinsList { get; set; }
	List<WinningSymbolsCombination> specialWins { get; set; }
	string odds_id { get; set; }
	bool hasSpecailSymbols { get; set; }
	BonusResult bonusResult { get; set; }
	bool hasBonus { get; set; }
	bool hasJackpot { get; set; }
	long jackpotWin { get; set; }
	bool hasMysteryBox { get; set; }
	long mysteryBoxWin { get; set; }
	SackWinType sackWinType { get; set; }
	int lowPayoutThreshold { get; set; }
	int highPayoutThreshold { get; set; }
	long sideExperincesWins { get; set; }
	bool hasRespin { get; set; }
	bool hasScatter { get; set; }
	eJackpotType jackpotType { get; set; }
	/// <summary>Bet per line times lines.</summary>
	long getTotalBet();
	/// <summary>The total bet reported for the spin: zero on a free spin.</summary>
	long getReportTotalBetAmount();
	void addLineWin(WinningSymbolsCombination lineWin);
	void addSpecialWin(WinningSymbolsCombination specialWin);
}
