/*
 * Merges the per-view spin results of a multi-view machine into one result. The constructor sums
 * wins, scores, lines and free spins across every child in serviceToResultDict and joins their
 * odds ids. It sets the free-spin, level-up and scatter flags when any child has them, then grades
 * the total into a big-win tier. Each child's bigWinType is reset to NONE and its hasLevelUp is
 * cleared along the way, so those outcomes are carried by the composite alone. The dictionary
 * stays keyed by machine view id for lookups, removal and total-bet sums.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class CompositeSpinResult : ISpinResult
{
    public bool shouldDisplayJackpotWinScreen { get; set; }
    public int[] buildUpSymbolPerReel { get ; set; }
    public SPIN_RESULT_TYPE spinResultType { get; private set; }
    public ResultSet resultSet { get ; set ; }
    public Dictionary<int, ISpinResult> serviceToResultDict;
    #region variables

    public long bet { get; set; }
    public int lines { get; set; }
    public double featureTaxPercentage { get; set; }
    public long winAmount { get ; set; }
    public long lineWinAmount { get; set; }
    public long score { get; set; }
    public long flyingSackWinAmount { get; set; }
    public BIG_WIN_TYPE bigWinType { get; set; }
    public int freeSpins { get; set; }
    public bool isFreeSpin { get; set; }
    public bool hasLevelUp { get; set; }
    public long levelUpAmount { get; set; }
    public List< WinningSymbolsCombination > lineWinsList { get ; set ; }
    public  List< WinningSymbolsCombination > specialWins{ get; set ; }
    public string odds_id { get; set ; }
    public bool hasSpecailSymbols { get; set ; }
    public BonusResult bonusResult { get ; set ; }
    public bool hasBonus { get; set ; }
    public bool hasJackpot { get ; set ; }
    public long jackpotWin { get; set ; }
    public bool hasMysteryBox { get ; set ; }
    public long mysteryBoxWin { get; set ; }
    public SackWinType sackWinType { get ; set ; }
    public int lowPayoutThreshold { get; set ; }
    public int highPayoutThreshold { get; set ; }
    public long sideExperincesWins { get; set ; }
    public bool hasRespin { get ; set ; }
    public bool hasScatter { get ; set ; }
    public eJackpotType jackpotType { get; set; }
    #endregion



    #region methods

    public CompositeSpinResult(ResultSet resultSet)
    {
    }
    public CompositeSpinResult(Dictionary<int, ISpinResult> spinServiceToResultDict, CurrencyType currencyType, WinThresholdConfiguration winThresholdConfig)
    {
        serviceToResultDict = spinServiceToResultDict;
        odds_id = string.Empty;
        foreach (ISpinResult spinResult in serviceToResultDict.Values)
        {
            // Clearing the child's tier leaves the composite as the only source of a big-win grade
            // for this spin.
            spinResult.bigWinType = BIG_WIN_TYPE.NONE;
            odds_id = odds_id + spinResult.odds_id + ",";
            lineWinAmount += spinResult.lineWinAmount;
            // This is overwritten on each pass, as levelUpAmount is below, so both end up holding
            // the last enumerated result's value rather than a sum.
            bet = spinResult.bet;
            score += spinResult.score;
            winAmount += spinResult.winAmount;
            flyingSackWinAmount += spinResult.flyingSackWinAmount;
            freeSpins += spinResult.freeSpins;
            // The free-spin flag is read only when the runtime type is exactly SpinResult or
            // CascadingSpinResult; a subclass of either fails the GetType comparison.
            if (spinResult.GetType() == typeof(SpinResult))
            {
                if ((spinResult as SpinResult).isFreeSpin)
                {
                    isFreeSpin = true;
                }
            }
            else if (spinResult.GetType() == typeof(CascadingSpinResult))
            {
                if((spinResult as CascadingSpinResult).isFreeSpin)
                {
                    isFreeSpin=true;
                }
            }
            if(spinResult.hasLevelUp)
            {
                hasLevelUp = true;
                // The flag moves from the child to the composite, so one level-up is carried even
                // when several views report one.
                spinResult.hasLevelUp = false;
            }

            if (spinResult.hasScatter)
            {
                hasScatter = true;
            }
            lines += spinResult.lines;
            levelUpAmount = spinResult.levelUpAmount;
            // Only positive side-experience wins are added, so a negative child value cannot lower
            // the total.
            if (spinResult.sideExperincesWins > 0)
            {
                sideExperincesWins += spinResult.sideExperincesWins;
            }
        }
        // This drops the trailing comma: ids a and b build a,b, and then become a,b.
        odds_id = odds_id.Remove(odds_id.LastIndexOf(','), 1);
        // Both operands are long, so the quotient is a whole number before it becomes a float; a
        // win of 250 on a total bet of 100 gives 2.
        float winRatio = winAmount / getTotalBet();
        setBigWinStatusAccordingToCurrency(currencyType, winRatio, winThresholdConfig);

    }
    /// <summary>
    /// Gets the total bet.
    /// </summary>
    /// <returns>The total bet.</returns>
    public long getTotalBet()
    {
        long totalBet = 0;
        foreach (ISpinResult spinResult in serviceToResultDict.Values)
        {
            // Each child contributes its own bet times its own lines; views betting 2 on 50 lines
            // and 5 on 20 lines give 100 + 100 = 200.
            totalBet += spinResult.bet * spinResult.lines;
        }
        return totalBet;
    }
    /// <summary>
    /// Gets the total bet that we should report to hall of fame.
    /// </summary>
    /// <returns>The total bet according to the report logic of the machine.</returns>
    public long getReportTotalBetAmount()
    {
        // During a free spin the reported bet is 0; otherwise it is the full sum from getTotalBet.
        if (isFreeSpin)
        {
            return 0L;
        }
        else
        {
            return getTotalBet();
        }
    }
    /// <summary>
    /// Adds the line win.
    /// </summary>
    /// <param name="lineWin">The line win.</param>
    public void addLineWin(WinningSymbolsCombination lineWin)
    {
        return;
    }

    public void addSpecialWin(WinningSymbolsCombination specialWin)
    {

        return;
    }
    /// <summary>
    /// Sets the state of the big win status according to the winRatio / Average Bet.
    /// </summary>
    /// <param name="winRatio">win ratio. (Win amount / current bet)</param>
    void setBigWinStatusAccordingToCurrency(CurrencyType currencyType, float winRatio, WinThresholdConfiguration winThresholdConfig)
    {
        // With the threshold configuration, the line win is graded against multiples of the
        // current bet and each extra win source against its configured average; otherwise one
        // ladder on winRatio picks the tier by currency.
        if (winThresholdConfig.shouldUseThresholdConfiguration) //if we use the new format
        {
            // This is the last child's bet times the summed lines, which can differ from
            // getTotalBet when views bet different amounts.
            float currentBet = bet * lines;
            if (lineWinAmount > 0)
            {
                // With currentBet 100, a win of 2600 is ULTRA_WIN, 1800 is MEGA_WIN, 1200 is
                // BIG_WIN and 900 leaves the tier unchanged.
                if (winAmount >= currentBet * 25)
                {
                    this.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winAmount >= currentBet * 15)
                {
                    // Lower tiers are written only when no higher tier is already set, so each
                    // later block can raise the grade but never lower it.
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                    }
                }
                else if (winAmount >= currentBet * 10)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN && this.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                    }
                }
            }

            if (bonusResult != null && bonusResult.bonusWin > 0)
            {
                // Each extra source uses its average, the average plus 3 and the average plus 7
                // for BIG_WIN, MEGA_WIN and ULTRA_WIN; an average of 5 and a ratio of 9 gives
                // MEGA_WIN.
                if (winRatio >= winThresholdConfig.averageBonusWin + 7)
                {
                    this.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageBonusWin + 3)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                    }
                }
                else if (winRatio >= winThresholdConfig.averageBonusWin)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN && this.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                    }
                }
            }
            if (sideExperincesWins > 0)
            {
                if (winRatio >= winThresholdConfig.averageSideExperienceWin + 7)
                {
                    this.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageSideExperienceWin + 3)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                    }
                }
                else if (winRatio >= winThresholdConfig.averageSideExperienceWin)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN && this.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                    }
                }
            }
            if (flyingSackWinAmount > 0)
            {
                if (winRatio >= winThresholdConfig.averageFlyingSackWin + 7)
                {
                   this. bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageFlyingSackWin + 3)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                    }
                }
                else if (winRatio >= winThresholdConfig.averageFlyingSackWin)
                {
                    if (this.bigWinType != BIG_WIN_TYPE.ULTRA_WIN && this.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                    {
                        this.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                    }
                }
            }
        }
        else
        {
            // The fixed steps are 24, 16 and 8 for dollars and 4, 2 and 1 otherwise; a non-dollar
            // ratio of 3 gives MEGA_WIN, and a ratio below the lowest step leaves the tier as it
            // was.
            if (winRatio >= ((currencyType == CurrencyType.dollars) ? 24 : 4))
            {
                this.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
            }
            else if (winRatio >= ((currencyType == CurrencyType.dollars) ? 16 : 2))
            {
                this.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
            }
            else if (winRatio >= ((currencyType == CurrencyType.dollars) ? 8 : 1))
            {
                this.bigWinType = BIG_WIN_TYPE.BIG_WIN;
            }
        }
    }

    public ISpinResult getResultForID(int i)
    {
       // The Dictionary indexer throws KeyNotFoundException for an absent id, and hasResultForID
       // can check first.
       return serviceToResultDict[i];
    }

    public bool hasResultForID(int machineViewID)
    {
        return serviceToResultDict.ContainsKey(machineViewID);
    }

    public void removeResultForID(int machineViewID)
    {
        // Removing an entry changes later getTotalBet sums but not the totals summed in the
        // constructor; a missing id is ignored.
        serviceToResultDict.Remove(machineViewID);
    }

    public bool isResultEmpty()
    {
        return serviceToResultDict.Count == 0;
    }
    #endregion
}
