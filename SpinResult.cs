using System.Collections.Generic;
using MelriRia;

/// <summary>
/// The result of one spin of a single reel machine, filled in by SpinResultsCalcualtor and the spin
/// service: the grid, the stake (bet per line and lines), the wins found and what they pay, and the
/// features the spin awarded.
/// </summary>
public class SpinResult : ISpinResult
{
	public bool shouldDisplayJackpotWinScreen { get; set; }
	public int[] buildUpSymbolPerReel { get; set; }
	public SPIN_RESULT_TYPE spinResultType { get; protected set; }
	public ResultSet resultSet { get; set; }

	public long bet { get; set; }
	public int lines { get; set; }
	public double featureTaxPercentage { get; set; }
	public long winAmount { get; set; }
	public long lineWinAmount { get; set; }
	public long score { get; set; }
	public long flyingSackWinAmount { get; set; }
	public BIG_WIN_TYPE bigWinType { get; set; }
	public int freeSpins { get; set; }
	public bool isFreeSpin { get; set; }
	public bool hasLevelUp { get; set; }
	public long levelUpAmount { get; set; }
	public List<WinningSymbolsCombination> lineWinsList { get; set; }
	public List<WinningSymbolsCombination> specialWins { get; set; }
	public string odds_id { get; set; }
	public bool hasSpecailSymbols { get; set; }
	public BonusResult bonusResult { get; set; }
	public bool hasBonus { get; set; }
	public bool hasJackpot { get; set; }
	public long jackpotWin { get; set; }
	public bool hasMysteryBox { get; set; }
	public long mysteryBoxWin { get; set; }
	public SackWinType sackWinType { get; set; }
	public int lowPayoutThreshold { get; set; }
	public int highPayoutThreshold { get; set; }
	public long sideExperincesWins { get; set; }
	public bool hasRespin { get; set; }
	public bool hasScatter { get; set; }
	public eJackpotType jackpotType { get; set; }

	public SpinResult(ResultSet resultSet)
	{
		this.resultSet = resultSet;
		spinResultType = SPIN_RESULT_TYPE.REGULAR;
		lineWinsList = new List<WinningSymbolsCombination>();
		specialWins = new List<WinningSymbolsCombination>();
		bigWinType = BIG_WIN_TYPE.NONE;
		sackWinType = SackWinType.NONE;
		odds_id = string.Empty;
		// One scatter build-up count per reel of the grid, filled by the win calculation.
		buildUpSymbolPerReel = new int[resultSet != null && resultSet.actualSymbolsArray != null ? resultSet.actualSymbols.Length : 0];
	}

	/// <summary>Bet per line times lines, e.g. 20 lines at 50 is 1000.</summary>
	public long getTotalBet()
	{
		return bet * lines;
	}

	/// <summary>The total bet reported for the spin; a free spin cost nothing, so it reports 0.</summary>
	public long getReportTotalBetAmount()
	{
		return isFreeSpin ? 0L : getTotalBet();
	}

	public void addLineWin(WinningSymbolsCombination lineWin)
	{
		lineWinsList.Add(lineWin);
	}

	public void addSpecialWin(WinningSymbolsCombination specialWin)
	{
		specialWins.Add(specialWin);
	}
}
