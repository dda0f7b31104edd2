/*
 * Awards extra free spins for chosen symbols on the visible grid. Before each spin's calculation,
 * ModifyResultSetBeforeCalculation resets the running total. When the free-spins restriction
 * allows, it rolls a weighted free-spin count for each matching cell, attaches that count to the
 * cell as side-experience data and adds the count minus one to m_additionalFreeSpins. After
 * calculation, the total is added to the first scatter win, and canCompleteExperience reports
 * whether any extra spins were gained. Cascade passes repeat the grid pass with the free-spins
 * flag saved from the last full spin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
public class AdditionalFreeSpinsFromSymbolSideExperience : ISideExperience
{
    /// <summary>
    /// Symbol types that can carry extra free spins, matched by casting each cell's
    /// symbolIdentifier to OddsData.SYMBOLS.
    /// </summary>
    private List<OddsData.SYMBOLS> m_symbolsList;
    private bool m_isOnlyDuringFreeSpins;
    private int m_additionalFreeSpins;
    /// <summary>
    /// Free-spins flag saved by ModifyResultSetBeforeCalculation so that cascade passes can reuse
    /// it.
    /// </summary>
    private bool m_InFreeSpins;
    private AdditionalFreeSpinsFromSymbolSideExperienceOdds oddsData;
    
    /// <summary>
    /// Grid positions (outer index, inner index) of cells that rolled a positive count; cleared at
    /// the start of each grid pass.
    /// </summary>
    private List<Vector2> winningSymbols = new List<Vector2>();
    
    /// <summary>
    /// Splits config.Oddslist into two arrays that share an index, so entry k pairs m_Odds with
    /// m_FreeSpins. The weights array is passed to the odds object first.
    /// </summary>
    public AdditionalFreeSpinsFromSymbolSideExperience(List<OddsData.SYMBOLS> symbolsList, bool isOnlyDuringFreeSpins, AdditionalFreeSpinsFromSymbolConfiguration config)
    {
        List<int> NumberOfFreeSpins = new List<int>();
        List<int> OddsPerFreeSpins = new List<int>();

        foreach (var item in config.Oddslist)
        {
            NumberOfFreeSpins.Add(item.m_FreeSpins);
            OddsPerFreeSpins.Add(item.m_Odds);
        }

        this.oddsData = new AdditionalFreeSpinsFromSymbolSideExperienceOdds(OddsPerFreeSpins.ToArray(),NumberOfFreeSpins.ToArray());

        this.m_symbolsList = symbolsList;
        this.m_isOnlyDuringFreeSpins = isOnlyDuringFreeSpins;
    }

    public bool shouldRewardBonus(ResultSet resultSet)
    {
	    return false;
    }

    public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
    {
        return false;
    }

    public long getNewBet(long bet)
    {
        return 0;
    }

    public void OnBeforeResultSetOddsGeneration()
    {
        
    }
    
    public void onMachineExit()
    {
        
    }
    public void onApplicationPause(bool isApplicationPaused)
    {
        
    }
    public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
    {
        return false;
    }

    public bool shouldRewardScatter(ResultSet resultSet)
    {
        return false;
    }
    
    public void setCompositeActiveMachines(int[] activeMachinesIDs)
    {
      
    }

    public bool shoudUseAverageBetNextSpin()
    {
        return false;
    }

    public long getAverageBetForNextSpin()
    {
        return 0;
    }

    /// <summary>
    /// True once the last grid pass added at least one extra spin; a cell that rolled 1 adds
    /// nothing to the total.
    /// </summary>
    public bool canCompleteExperience()
    {
        return m_additionalFreeSpins > 0; 
    }

    public bool canCompleteExperienceInCascade()
    {
        return m_additionalFreeSpins > 0;
    }

    public long getReward()
    {
        return 0;
    }

    public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
    {
    }

    public void SetOddsData(List<OddsData> oddsData)
    {
    }

    public void Reset()
    {
        m_additionalFreeSpins = 0;
    }

    /// <summary>
    /// Adds the current total to the winAmount of only the first SCATTER entry, replacing that
    /// entry with a new combination; lineWins are untouched. With a total of 3 and a scatter
    /// winAmount of 10, the entry becomes 13.
    /// </summary>
    public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
    {
        for (int i = 0; i < specialWins.Count; i++)
        {
            if (specialWins[i].symbolType == OddsData.SYMBOLS.SCATTER)
            {
                WinningSymbolsCombination temp = new WinningSymbolsCombination(
                    specialWins[i].winningLine,
                    specialWins[i].winningSymbols,
                    specialWins[i].winAmount + m_additionalFreeSpins,
                    specialWins[i].symbolType);
                specialWins[i] = temp;
                break;
            }
        }
    }

    public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins,
        long betInCoins, int currentFreeSpins)
    {
        this.m_InFreeSpins = inFreeSpins;
        this.m_additionalFreeSpins = 0;
        this.winningSymbols.Clear();
        
        // Runs the grid pass when it is not limited to free spins, or when it is limited and a
        // free-spins round is in progress.
        if ((this.m_isOnlyDuringFreeSpins && inFreeSpins) || !this.m_isOnlyDuringFreeSpins)
        {
            ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
            for (int i = 0; i < symbols.Length; i++)
            {
                // Null rows are skipped by the loop condition instead of being indexed.
                for (int j = 0; symbols[i] != null && j < symbols[i].Length; j++)
                {
                    if (this.m_symbolsList.Contains((OddsData.SYMBOLS) symbols[i][j].symbolIdentifier))
                    {
                        int symbolFreeSpins = this.generateFreeSpinsPerSymbol((OddsData.SYMBOLS)symbols[i][j].symbolIdentifier);
                        if (symbolFreeSpins > 0)
                        {
                            symbols[i][j].AddSideExperienceData(new AdditionalFreeSpinsSymbolDataSideExperience(symbolFreeSpins));
                            // The cell keeps the full rolled count while the total gets one less,
                            // so rolls of 2 and 1 on two cells add 1 + 0 = 1.
                            symbolFreeSpins--;
                            this.winningSymbols.Add(new Vector2(i,j));
                            m_additionalFreeSpins += symbolFreeSpins;
                        }
                    }
                }
            }
        }
    }

    public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
    {
        
    }

    public bool hasFollowUpSpin()
    {
        return false;
    }

    public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
    {
        
    }

    public void addSideExperienceInitialData(ResultSet resultSet)
    {
        
    }

    public void OnAddedFreeSpins(int freeSpins)
    {
    }

    public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
    {
  
    }

    public void OnAddBonusToSpinResult(ISpinResult spinresult)
    {
       
    }

    public void onSpinEnded(ISpinResult spinResult)
    {

    }

    /// <summary>
    /// Repeats the full grid pass with the stored flag, so the total is rebuilt from the grid after
    /// the cascade rather than added to the earlier total.
    /// </summary>
    public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
    {
        this.ModifyResultSetBeforeCalculation(resultSet,0, false, this.m_InFreeSpins, betInCoins, 0);
    }

    public int GetAdditionalFreeSpins()
    {
        return m_additionalFreeSpins;
    }

    public void onGambleEnd(long gambleWin, long gambleBet)
    {
        
    }

    public ISideExperienceOdds getSideExperinceOddsParser()
    {
        return this.oddsData;
    }

    /// <summary>
    /// Weighted pick: sums all weights, rolls an integer in [0, sum) with Random.Range, and returns
    /// the count whose running weight first exceeds the roll. Weights 60, 30 and 10 with counts 1,
    /// 2 and 5 give a sum of 100; a roll of 75 passes 60 and stops at 90, which returns 2. The
    /// symbol argument does not change the result.
    /// </summary>
    private int generateFreeSpinsPerSymbol(OddsData.SYMBOLS symbol)
    {
        int sum = 0;
        for (int i = 0; i < this.oddsData.OddsPerFreeSpins.Length; i++)
        {
            sum += this.oddsData.OddsPerFreeSpins[i];
        }
        var roll = Random.Range(0, sum);
        int currentSum = 0;
        for (int i = 0; i < this.oddsData.OddsPerFreeSpins.Length; i++)
        {
            currentSum += this.oddsData.OddsPerFreeSpins[i];
            if (roll < currentSum)
            {
                return this.oddsData.NumberOfFreeSpins[i];
            }
        }

        // Reached only when no running bound exceeded the roll, as when every weight is zero; it
        // then falls back to the first count, and empty arrays throw here.
        return this.oddsData.NumberOfFreeSpins[0];
    }
}
}
