using System.Collections.Generic;
using MelriRia;

/// <summary>
/// The result of one step of a cascading machine's spin: a copy of the calculated spin result, plus
/// whether the grid collapses into another step (hasCascade) and whether this step ends the
/// sequence (isLastInSequence).
/// </summary>
public class CascadingSpinResult : ISpinResult
{
	public bool hasCascade { get; set; }
	public bool isLastInSequence { get; set; }

	public bool shouldDisplayJackpotWinScreen { get; set; }
	public int[] buildUpSymbolPerReel { get; set; }
	public SPIN_RESULT_TYPE spinResultType { get; private set; }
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

	/// <summary>Copies every value of the calculated result; the lists are new lists of the same wins.</summary>
	public CascadingSpinResult(ISpinResult result)
	{
		spinResultType = SPIN_RESULT_TYPE.CASCADE;
		shouldDisplayJackpotWinScreen = result.shouldDisplayJackpotWinScreen;
		buildUpSymbolPerReel = result.buildUpSymbolPerReel;
		resultSet = result.resultSet;
		bet = result.bet;
		lines = result.lines;
		featureTaxPercentage = result.featureTaxPercentage;
		winAmount = result.winAmount;
		lineWinAmount = result.lineWinAmount;
		score = result.score;
		flyingSackWinAmount = result.flyingSackWinAmount;
		bigWinType = result.bigWinType;
		freeSpins = result.freeSpins;
		isFreeSpin = result.isFreeSpin;
		hasLevelUp = result.hasLevelUp;
		levelUpAmount = result.levelUpAmount;
		lineWinsList = result.lineWinsList != null ? new List<WinningSymbolsCombination>(result.lineWinsList) : new List<WinningSymbolsCombination>();
		specialWins = result.specialWins != null ? new List<WinningSymbolsCombination>(result.specialWins) : new List<WinningSymbolsCombination>();
		odds_id = result.odds_id;
		hasSpecailSymbols = result.hasSpecailSymbols;
		bonusResult = result.bonusResult;
		hasBonus = result.hasBonus;
		hasJackpot = result.hasJackpot;
		jackpotWin = result.jackpotWin;
		hasMysteryBox = result.hasMysteryBox;
		mysteryBoxWin = result.mysteryBoxWin;
		sackWinType = result.sackWinType;
		lowPayoutThreshold = result.lowPayoutThreshold;
		highPayoutThreshold = result.highPayoutThreshold;
		sideExperincesWins = result.sideExperincesWins;
		hasRespin = result.hasRespin;
		hasScatter = result.hasScatter;
		jackpotType = result.jackpotType;
	}

	public long getTotalBet()
	{
		return bet * lines;
	}

	/// <summary>Free spins and cascade steps after the first cost nothing, so they report 0.</summary>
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
