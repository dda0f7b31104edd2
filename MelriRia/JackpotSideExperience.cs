/*
 * Adds a random quick-hit jackpot to spins that would otherwise pay nothing. Before the real
 * calculation, ModifyResultSetBeforeCalculation rejects bets below the first quick-hit tier and
 * runs a trial calculation. For a spin with no win, no bonus and no flying-sack win, it then rolls
 * against the configured probability. On success, it draws a tier by weight from those the bet
 * qualifies for and tags that tier's number of symbols with a JACKPOT secondary symbol. After
 * calculation, JACKPOT wins are kept out of win-line drawing, and every other interface member
 * does nothing or returns false, 0 or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
public class JackpotSideExperience : ISideExperience
{

    private MachineSettings jackpotMachineSettings;
    private SpinResultsCalcualtor m_SpinResultsCalculator;
    private int m_NumberOfLines = 0;
    private WinThresholdConfiguration m_WinThresholdConfiguration;
    private JackpotSideExperienceConfiguration jackpotSideExperienceConfiguration;
    private int minimalBetEligibleForJackpot;
    public JackpotSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor spinResultsCalculator, int numberOfLines, WinThresholdConfiguration winThresholdConfiguration)
    {
        jackpotMachineSettings = machineSettings;
        m_SpinResultsCalculator = spinResultsCalculator;
        m_NumberOfLines = numberOfLines;
        m_WinThresholdConfiguration = winThresholdConfiguration;
        jackpotSideExperienceConfiguration = machineSettings.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration;
        // Read from quickHitJackpots[0], so that entry's minimum bet is the threshold for the
        // whole feature.
        minimalBetEligibleForJackpot = jackpotMachineSettings.JACKPOT_CONFIGURATION.quickHitJackpotConfig.quickHitJackpots[0].minimumBet;
    }

    public bool shoudUseAverageBetNextSpin(){return false;}

    public long getAverageBetForNextSpin(){return 0;}
    
    public bool canCompleteExperience()
    {
        return false;
    }

    public bool canCompleteExperienceInCascade()
    {
        return false;
    }

    public long getReward()
    {
        return 0;
    }

    public void Reset(){}
    
    public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax){}
    
    public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols){}
    
    public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols){}
    
    public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false){}
    
    public void SetOddsData(List<OddsData> oddsData){}

    public void OnBeforeResultSetOddsGeneration(){}

    public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
    {

        if (betInCoins < minimalBetEligibleForJackpot)
        {
            return;
        }

        // Does a trial calculation before the real one, to find out whether the spin already pays
        // anything (a natural jackpot counts, through a jackpot of 1).
        SpinResult spinResult = m_SpinResultsCalculator.calculate(resultSet, 1, m_NumberOfLines, 0, m_WinThresholdConfiguration, new Jackpot(1), resultSet.SackWin);

        // The roll passes when the uniform value is at most the configured probability; for
        // example, 0.05 lets about one in twenty non-paying spins through.
        if (spinResult.winAmount == 0 && !spinResult.hasBonus && spinResult.flyingSackWinAmount == 0
            && jackpotMachineSettings.data.jackpotConfiguration.hasQuickHitJackpot
            && UnityEngine.Random.Range(0f, 1f) <= jackpotSideExperienceConfiguration.jackpotSideExperienceProbability)
        {
            QuickHitJackpotConfiguration quickhit = jackpotMachineSettings.data.jackpotConfiguration.quickHitJackpotConfig;
            QuickHitJackpotParams[] quickHitJP = quickhit.quickHitJackpots;
            // Only the number of qualifying tiers is used below: that many weights are taken from
            // the start of jackpotProbabilities. Example: with minimum bets of 100, 300 and 1000,
            // a bet of 500 qualifies for two tiers and uses weights[0] and weights[1].
            List<eJackpotType> availableJackpots = new List<eJackpotType>();
            foreach (QuickHitJackpotParams jp in quickHitJP)
            {
                if (jp.minimumBet <= betInCoins)
                {
                    availableJackpots.Add(jp.jackpotType);
                }
            }
            int[] weights = jackpotMachineSettings.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration.jackpotProbabilities;
            int[] eligibleWeights = new int[availableJackpots.Count];
            for (int i = 0; i < availableJackpots.Count; i++)
            {
                eligibleWeights[i] = weights[i];
            }

            // -1 means no index could be drawn, for instance when no tier qualified, and the spin
            // is left unchanged; an index past the end is clamped to the last eligible tier.
            int index = Tools.getRandomIndexFromWeightsArray(eligibleWeights);
            if (index == -1)
            {
                LogManager.sharedManager.LogError("FROM JACKPOTSIDEEXPERIENCE ---- SENT EMPTY WEIGHTS ARRAY WHEN CHOOSING JACKPOT");
                return;
            }
            else if (index >= eligibleWeights.Length)
            {
                index = eligibleWeights.Length - 1;
            }
            // The drawn index selects a tier in quickHitJP, whose numOfMatches says how many
            // symbols get tagged.
            int numberOfJackpots = quickHitJP[index].numOfMatches;

            List<ResultSymbolData> resultSymbolsList = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
            ResultSymbolData[][] resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            // Tags the first numberOfJackpots symbols in the order
            // getResultSymbolsListWithinDimensions returns them; for example, a numOfMatches of 3
            // tags list positions 0, 1 and 2.
            for (int i = 0; i < numberOfJackpots; i++)
            {
                resultSymbolsList[i]._secondarySymbols.Add(OddsData.SYMBOLS.JACKPOT);
            }
        }
    }

    public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
    {
        // For each JACKPOT win, hides the win line and adds every one of its positions to the
        // ignore list, so line drawing skips those symbols.
        foreach (WinningSymbolsCombination winningSymbol in specialWins)
        {
            if(winningSymbol.symbolType == OddsData.SYMBOLS.JACKPOT)
            {
                winningSymbol.doNotShowWinningLine = true;
                foreach(Vector2 symbol in winningSymbol.winningSymbols)
                {
                    winningSymbol.winningSymbolsToIgnoreOnLineDrawing.Add(symbol);
                }
            }
        }
    }

    public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
    {
        return false;
    }

    public bool hasFollowUpSpin()
    {
        return false;
    }

    public bool shouldRewardScatter(ResultSet resultSet)
    {
        return false;
    }
 
    public void addSideExperienceInitialData(ResultSet resultSet)
    {
    }

    public void OnAddedFreeSpins(int freeSpins){}

    public void OnAddFlyingSackToSpinResult(ISpinResult spinresult){}

    public void OnAddBonusToSpinResult(ISpinResult spinresult){}

    public void onSpinEnded(ISpinResult spinResult){}

    public int GetAdditionalFreeSpins()
    {
        return 0;
    }

    public void onMachineExit(){}

    public void onApplicationPause(bool isApplicationPaused){}

    public void onGambleEnd(long gambleWin, long gambleBet){}
    public bool shouldRewardBonus(ResultSet resultSet){return false;}
    public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType){return false;}
    public long getNewBet(long bet){return 0;}
    public ISideExperienceOdds getSideExperinceOddsParser(){      return null; }
    public void setCompositeActiveMachines(int[] activeMachinesIDs){}
}
}
