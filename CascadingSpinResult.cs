using System.Collections.Generic;
using MelriRia;

/// <summary>
/// The result of one step of a cascading machine's spin: a copy of the calculated spin result, plus
/// whether the grid collapses into another step (hasCascade) and whether this step ends the
/// sequence (isLastInSequence).
/// </summary>
public class CascadingSpinResult : SpinResult
{
	public bool hasCascade { get; set; }
	public bool isLastInSequence { get; set; }
	/// <summary>The symbols drawn into the cleared cells on a cascade step; null on the step that starts a spin.</summary>
	public List<ResultSymbolData> cascadedSymbols { get; set; }

	/// <summary>Copies every value of the calculated result; the lists are new lists of the same wins.</summary>
	public CascadingSpinResult(ISpinResult result) : base(result.resultSet)
	{
		spinResultType = SPIN_RESULT_TYPE.CASCADE;
		shouldDisplayJackpotWinScreen = result.shouldDisplayJackpotWinScreen;
		buildUpSymbolPerReel = result.buildUpSymbolPerReel;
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
}
