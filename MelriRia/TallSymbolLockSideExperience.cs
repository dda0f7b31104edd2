/*
 * During free spins, locks each reel on which a configured symbol lands and fills that reel with
 * the symbol for the rest of the free-spins run. ModifyResultSetBeforeCalculation scans the grid
 * for newly hit reels, then updateReels rewrites the reels locked on earlier spins and the new
 * ones before merging them into the locked list. Each spin's result set receives a snapshot of the
 * locked reels, and newly locked cells carry their original identifiers in symbol data. The first
 * spin outside free spins clears all locks, while Reset leaves them untouched.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class TallSymbolLockSideExperience : ISideExperience
    {
        /// <summary>
        /// Reels locked on earlier free spins of the current run; persists between calls until a
        /// non-free spin clears it.
        /// </summary>
        private List<int> m_lockedReels;
        /// <summary>
        /// Scratch list of reels locked during the current call; it is empty between calls.
        /// </summary>
        private List<int> m_newlockedReels;
        private OddsData.SYMBOLS m_symbolToChange;
        /// <summary>
        /// Maps each locked reel to the item identifier of the first target cell found on it, which
        /// later spins write into every cell of that reel.
        /// </summary>
        private Dictionary<int, string> reelSymbolIdentifierDict;
        
        public TallSymbolLockSideExperience(OddsData.SYMBOLS symbolToChange)
        {
            m_lockedReels = new List<int>();
            m_newlockedReels = new List<int>();
            m_symbolToChange = symbolToChange;
            reelSymbolIdentifierDict = new Dictionary<int, string>();
        }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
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

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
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

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            if (inFreeSpins)
            {
                ResultSymbolData[][] resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                
                for (int reelIndex = 0; reelIndex < resultSymbols.Length; reelIndex++)
                {
                    for (int symbolIndex = 0; symbolIndex < resultSymbols[reelIndex].Length; symbolIndex++)
                    {
                        if (resultSymbols[reelIndex][symbolIndex].symbolIdentifier == (int)m_symbolToChange)
                        {
                            // Skipping known reels keeps each reel at one entry and prevents a
                            // duplicate-key exception from Dictionary.Add when a reel shows the
                            // symbol in several rows; the identifier recorded is the one at the
                            // lowest symbol index.
                            if (m_lockedReels.Contains(reelIndex) || m_newlockedReels.Contains(reelIndex))
                            {
                                continue;
                            }
                            m_newlockedReels.Add(reelIndex);
                            reelSymbolIdentifierDict.Add(reelIndex, resultSymbols[reelIndex][symbolIndex].itemIdentifier);
                        }
                    }
                }
                
                // Must run before the clear below, because updateReels reads m_newlockedReels and
                // appends it to m_lockedReels.
                updateReels(resultSymbols);

                // Emptying the scratch list readies it for the next spin; the snapshot added next
                // holds locks from this and earlier spins, since later spins keep appending to
                // m_lockedReels.
                m_newlockedReels.Clear();

                //this is very important for symbols data to survive 'clone'
                resultSet.AddSideExperienceResultData(new TallSymbolLockSideExperienceResultData(new List<int>(m_lockedReels)));
            }
            else
            {
                // Leaving free spins ends the lock, so the next free-spins run starts with no
                // locked reels.
                m_lockedReels.Clear();
                reelSymbolIdentifierDict.Clear();
            }
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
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

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {
        }

        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }


        private void updateReels(ResultSymbolData[][] resultSymbols)
        {
            // Reels locked on earlier spins are overwritten completely with the target symbol and
            // the stored item identifier and get no new symbol data; the grid must still have a
            // reel at every locked index.
            foreach(var reelIndex in m_lockedReels)
            {
                for (int i = 0; i < resultSymbols[reelIndex].Length; i++)
                {
                    resultSymbols[reelIndex][i].symbolIdentifier = (int)m_symbolToChange;
                    resultSymbols[reelIndex][i].itemIdentifier = reelSymbolIdentifierDict[reelIndex];
                }
            }

            // New cells first save their original identifiers, then take the target symbol id;
            // cells whose item identifier equals the recorded one keep it and the rest get the
            // enum name. If reel 2 shows the target as item T in row 1, rows 0 and 2 get the enum
            // name on this spin, while on the next free spin all three rows get T.
            foreach(var reelIndex in m_newlockedReels)
            {
                for (int i = 0; i < resultSymbols[reelIndex].Length; i++)
                {            
                    resultSymbols[reelIndex][i].AddSideExperienceData(new TallSymbolLockSideExperienceSymbolData(resultSymbols[reelIndex][i].itemIdentifier, resultSymbols[reelIndex][i].symbolIdentifier));                    
                    resultSymbols[reelIndex][i].symbolIdentifier = (int)m_symbolToChange;
                    if (resultSymbols[reelIndex][i].itemIdentifier != reelSymbolIdentifierDict[reelIndex])
                    {
                        resultSymbols[reelIndex][i].itemIdentifier = m_symbolToChange.ToString();
                    }
                }
            }
            // Merging only after both loops keeps new reels from also passing through the
            // earlier-locks loop on this spin.
            m_lockedReels.AddRange(m_newlockedReels);
        }
    }


    public class TallSymbolLockSideExperienceResultData : ISideExperienceResultData
    {
        public TallSymbolLockSideExperienceResultData(List<int> lockedReels)
        {            
            LockedReels = lockedReels;
        }

        /// <summary>
        /// Locked reel indices at the time the result was created, including reels locked on that
        /// spin.
        /// </summary>
        public List<int> LockedReels { get; set; }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.TALL_SYMBOL_LOCK; }
        }
    }

    public class TallSymbolLockSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public TallSymbolLockSideExperienceSymbolData(string origItemIdentifier, int origSymbolIdentifier)
        {
            this.origItemIdentifier = origItemIdentifier;
            this.origSymbolIdentifier = origSymbolIdentifier;
        }

        /// <summary>
        /// Identifiers the cell had before the lock rewrote it.
        /// </summary>
        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public Symbol symbol;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.TALL_SYMBOL_LOCK; }
        }

        public Reel reel { get; set; }
    }
}
