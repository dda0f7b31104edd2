using System.Collections.Generic;
using MelriRia;
using UnityEngine;

/// <summary>
/// Puts a blank between the symbols of every reel, as on classic reel strips: on each reel every
/// other cell of the drawn grid becomes the blank symbol. Whether a reel starts with a blank or
/// with a symbol is drawn per reel with firstSymbolBlankOnReelOdds. A blank has no symbol type
/// (-1), so it never takes part in a win.
/// </summary>
public class BlankSymbolsPadding : ISideExperience
{
    private string m_BlankItemIdentifier;
    private float m_FirstSymbolBlankOnReelOdds;

    public BlankSymbolsPadding(string blankItemIdentifier, float firstSymbolBlankOnReelOdds)
    {
        m_BlankItemIdentifier = blankItemIdentifier;
        m_FirstSymbolBlankOnReelOdds = firstSymbolBlankOnReelOdds;
    }

    public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool isCascade, bool isFreeSpin, long bet, int currentFreeSpins)
    {
        ResultSymbolData[][] symbols = resultSet.actualSymbols;
        for (int reel = 0; reel < symbols.Length; reel++)
        {
            bool startsWithBlank = Random.value < m_FirstSymbolBlankOnReelOdds;
            for (int row = 0; row < symbols[reel].Length; row++)
            {
                bool isBlankRow = (row % 2 == 0) == startsWithBlank;
                if (isBlankRow)
                {
                    symbols[reel][row] = new ResultSymbolData(m_BlankItemIdentifier, -1, null);
                }
            }
        }
    }

    public bool hasFollowUpSpin() { return false; }
    public void ModifyResultSetAfterCalculation(ResultSet results, long reportBet, bool isCascade, long winForInitialBet, long betForBalanceChange, long totalBetByCustomer) { }
    public bool shouldRewardBonus(ResultSet resultSet) { return false; }
    public bool canCompleteExperience() { return false; }
    public bool canCompleteExperienceInCascade() { return false; }
    public long getReward() { return 0; }
    public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) { }
    public void SetOddsData(List<OddsData> oddsData) { }
    public void Reset() { }
    public void OnBeforeResultSetOddsGeneration() { }
    public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) { }
    public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) { return false; }
    public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) { }
    public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) { }
    public bool shouldRewardScatter(ResultSet resultSet) { return false; }
    public void addSideExperienceInitialData(ResultSet resultSet) { }
    public void OnAddedFreeSpins(int freeSpins) { }
    public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) { }
    public void OnAddBonusToSpinResult(ISpinResult spinresult) { }
    public void onSpinEnded(ISpinResult spinResult) { }
    public int GetAdditionalFreeSpins() { return 0; }
    public void onMachineExit() { }
    public void onApplicationPause(bool isApplicationPaused) { }
    public void onGambleEnd(long gambleWin, long gambleBet) { }
    public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { return false; }
    public long getNewBet(long bet) { return bet; }
    public ISideExperienceOdds getSideExperinceOddsParser() { return null; }
    public bool shoudUseAverageBetNextSpin() { return false; }
    public long getAverageBetForNextSpin() { return 0; }
    public void setCompositeActiveMachines(int[] activeMachinesIDs) { }
}
