/*
 * Runs a per-machine timed challenge: collect a symbol, reach a spin count, hit five-of-a-kind
 * line wins, or fill the grid with one symbol. The constructor resumes a challenge saved in player
 * preferences or starts a new one. After each spin, progress is advanced by type, a tenth of the
 * bet is added to the prize, and state is saved. On completion, a bonus is added when finished in
 * time. Pause and resume save and reload the state, and the receiver starts the next challenge
 * through the callback handed over in the initial result data.
 */
using System;

namespace MelriRia
{
    public class TimedChallengeSideExperience : ISideExperience, IOrderableSideExperience
    {
        /// <summary>
        /// Every preference key is the machine tag followed by one of these suffixes. For example,
        /// tag "M1" stores the index under "M1_timed_challenge_index".
        /// </summary>
        private const string TIMED_CHALLENGE_KEY_SUFFIX = "_timed_challenge";
        private const string TAG_CHALLENGE_INDEX = TIMED_CHALLENGE_KEY_SUFFIX + "_index";
        private const string TAG_END_DATE = TIMED_CHALLENGE_KEY_SUFFIX + "_end_date";
        private const string TAG_LAST_PLAYED_DATE = TIMED_CHALLENGE_KEY_SUFFIX + "_last_played_date";
        private const string TAG_COLLECT_SYMBOL = TIMED_CHALLENGE_KEY_SUFFIX + "_symbol_to_collect";
        private const string TAG_PROGRESS = TIMED_CHALLENGE_KEY_SUFFIX + "_progress";
        private const string TAG_PRIZE = TIMED_CHALLENGE_KEY_SUFFIX + "_prize";

        private MachineSettings settings;
        private TimedChallenge m_ActiveChallenge;
        private int m_NumOfLines;
        private SpinResultsCalcualtor m_SpinResultsCalcualtor;
        private long m_ActiveChallengePrize;
        private long m_ActiveChallengeBonus;
        /// <summary>
        /// Reward returned by getReward; reset to zero at the start of every spin and set only when
        /// the challenge completes.
        /// </summary>
        private long m_ActiveReward;
        /// <summary>
        /// Index into the configured definitions; persisted so a resumed challenge rebuilds from
        /// the same definition.
        /// </summary>
        private int m_ActiveChallengeDefinitionIndex;
        /// <summary>
        /// Which symbolsToCollect entry a collect-symbol challenge uses; persisted alongside the
        /// definition index.
        /// </summary>
        private int m_ActiveChallengeDefinitionSymbolIndex;

        private TimedChallengeResultData spinResultData;

        public Action<TimedChallenge> refreshChallengeAction;
        /// <summary>
        /// Kept so onApplicationPause can reach the refresh callback; addSideExperienceInitialData
        /// must run before any resume, or this is null there.
        /// </summary>
        private TimedChallengeResultData initialResultData;
        private const string TAG_SPINS_COUNT = TIMED_CHALLENGE_KEY_SUFFIX + "_spins_count";
        private int m_NumberOfSpins;
        /// <summary>
        /// Absolute deadline in local time; remainingDuration is recomputed from it when a
        /// challenge is resumed.
        /// </summary>
        private DateTime m_CurrentChallengeEndDate;

        public TimedChallengeSideExperience(MachineSettings machineSettings, int numOfLines, SpinResultsCalcualtor spinResultsCalcualtor)
        {
            settings = machineSettings;
            m_NumOfLines = numOfLines;
            m_SpinResultsCalcualtor = spinResultsCalcualtor;
            resumeSavedChallenge();
        }

        #region ISideExperience implementation

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            spinResultData = new TimedChallengeResultData();
            spinResultData.startNewChallenge = startNewChallenge;
            initialResultData = spinResultData;
            spinResultData.challenge = m_ActiveChallenge;
            // Seconds left as stored in the challenge; for a resumed challenge this may already be
            // negative.
            spinResultData.challengeTimeLeftInSeconds = m_ActiveChallenge.remainingDuration;
            resultSet.AddSideExperienceResultData(spinResultData);
        }

        private TimedChallenge startNewChallenge()
        {
            TimeChallengeDefinition def;
            if (settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.randomChallenges)
            {
                // Random.Range with ints excludes the upper bound, so any definition index can be
                // drawn.
                m_ActiveChallengeDefinitionIndex = UnityEngine.Random.Range(0, settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions.Length);
                def = settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions[m_ActiveChallengeDefinitionIndex];

            }
            else
            {
                // Steps through definitions in order and wraps. For example, with 3 definitions
                // index 2 moves to 0; with no definitions the modulo throws DivideByZeroException.
                m_ActiveChallengeDefinitionIndex = (m_ActiveChallengeDefinitionIndex + 1) % settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions.Length;
                def = settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions[m_ActiveChallengeDefinitionIndex];
            }

            m_ActiveChallenge = buildChallengeFromDefinition(def);
            // The deadline is fixed now from the definition's duration, so time keeps running
            // while the game is closed.
            m_CurrentChallengeEndDate = DateTime.Now.AddSeconds(m_ActiveChallenge.remainingDuration);
            m_NumberOfSpins = 0;
            m_ActiveChallengePrize = 0;
            m_ActiveChallengeBonus = 0;
            // A new challenge is written to preferences at once, so a restart resumes it instead
            // of picking another.
            saveActiveChallengeData();
            return m_ActiveChallenge;
        }

        private void resumeSavedChallenge()
        {
            SerializedTimedChallenge savedChallenge = LoadExistingChallenge(settings.MACHINE_TAG);
            // A saved challenge is resumed only if all keys exist and its index still fits the
            // current definitions; otherwise a new one is started and saved.
            if (savedChallenge != null && savedChallenge.challengeDefintionIndex >= 0 && savedChallenge.challengeDefintionIndex < settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions.Length)
            {
                m_ActiveChallengeDefinitionIndex = savedChallenge.challengeDefintionIndex;
                m_ActiveChallengeDefinitionSymbolIndex = savedChallenge.symbolToCollectIndex;
                m_NumberOfSpins = savedChallenge.spinsCount;
                m_CurrentChallengeEndDate = savedChallenge.endDate;
                m_ActiveChallengePrize = savedChallenge.prize;
                // The saved spin count, deadline and prize are restored; the bonus is not.
                m_ActiveChallenge = buildSerializedChallenge(savedChallenge);
            }
            else
            {
                startNewChallenge();
            }
        }

        private TimedChallenge buildSerializedChallenge(SerializedTimedChallenge serializedData)
        {
            TimedChallenge challenge = new TimedChallenge();
            TimeChallengeDefinition def = settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions[serializedData.challengeDefintionIndex];
            challenge.challengeType = def.challengeType;
            // Remaining time comes from the saved deadline, truncated to whole seconds. For
            // example, 90.6 seconds left gives 90, and a passed deadline gives a negative value.
            challenge.remainingDuration = (int)(serializedData.endDate - DateTime.Now).TotalSeconds;
            challenge.challengeProgress = serializedData.progress;

            if (challenge.challengeType == eTimedChallengeType.COLLECT_SYMBOL)
            {
                // Uses the saved symbol entry index, so the collected symbol and target match the
                // ones picked when the challenge began.
                challenge.challengeGoal = def.symbolsToCollect[serializedData.symbolToCollectIndex].target;
                challenge.symbolToCollect = def.symbolsToCollect[serializedData.symbolToCollectIndex].symbol;
            }
            else
            {
                challenge.challengeGoal = def.challengeGoal;
            }

            return challenge;
        }

        private void saveActiveChallengeData()
        {
            SerializedTimedChallenge saveData = new SerializedTimedChallenge();
            saveData.challengeDefintionIndex = m_ActiveChallengeDefinitionIndex;
            saveData.progress = m_ActiveChallenge.challengeProgress;
            saveData.endDate = m_CurrentChallengeEndDate;
            // Stored on every save but not read back into any field.
            saveData.lastPlayedDate = DateTime.Now;
            saveData.spinsCount = m_NumberOfSpins;
            saveData.prize = m_ActiveChallengePrize;
            saveData.symbolToCollectIndex = m_ActiveChallengeDefinitionSymbolIndex;
            SaveChallengeData(settings.MACHINE_TAG, saveData);
        }

        private static void SaveChallengeData(string machineTag, SerializedTimedChallenge data)
        {
            PlayerPreferencesWriter.SetInt(machineTag + TAG_CHALLENGE_INDEX, data.challengeDefintionIndex);
            PlayerPreferencesWriter.SetInt(machineTag + TAG_COLLECT_SYMBOL, data.symbolToCollectIndex);
            // Dates are saved as the decimal text of DateTime.ToBinary, which keeps the kind of
            // the date and is read back with DateTime.FromBinary.
            PlayerPreferencesWriter.SetString(machineTag + TAG_LAST_PLAYED_DATE, data.lastPlayedDate.ToBinary().ToString());
            PlayerPreferencesWriter.SetString(machineTag + TAG_END_DATE, data.endDate.ToBinary().ToString());
            PlayerPreferencesWriter.SetInt(machineTag + TAG_PROGRESS, data.progress);
            PlayerPreferencesWriter.SetInt(machineTag + TAG_SPINS_COUNT, data.spinsCount);
            PlayerPreferencesWriter.SetLong(machineTag + TAG_PRIZE, data.prize);
            // Flushes after writing all seven keys so the set is persisted together.
            PlayerPreferencesWriter.Save();
        }

        private TimedChallenge buildChallengeFromDefinition(TimeChallengeDefinition def)
        {
            TimedChallenge challenge = new TimedChallenge();
            challenge.challengeProgress = 0;
            challenge.challengeType = def.challengeType;
            challenge.remainingDuration = def.timeToComplete;

            // For a symbol collection challenge, the goal comes from a randomly picked symbol entry
            // whenever the definition lists any.
            if (def.challengeType == eTimedChallengeType.COLLECT_SYMBOL && def.symbolsToCollect.Length > 0)
            {
                // Also records which entry was picked so it can be saved and rebuilt after a
                // restart.
                m_ActiveChallengeDefinitionSymbolIndex = UnityEngine.Random.Range(0, def.symbolsToCollect.Length);
                challenge.symbolToCollect = def.symbolsToCollect[m_ActiveChallengeDefinitionSymbolIndex].symbol;
                challenge.challengeGoal = def.symbolsToCollect[m_ActiveChallengeDefinitionSymbolIndex].target;
            }
            else
            {
                // Used for every non-collect type, and for a collect-symbol definition with no
                // symbol entries, where symbolToCollect keeps its default.
                challenge.challengeGoal = def.challengeGoal;
            }
            return challenge;
        }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        private static SerializedTimedChallenge LoadExistingChallenge(string machineTag)
        {
            bool hasAllChallengeData = true;
            // Each missing key turns the flag false for good, so all seven must exist for a
            // challenge to load.
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_CHALLENGE_INDEX) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_COLLECT_SYMBOL) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_LAST_PLAYED_DATE) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_END_DATE) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_PROGRESS) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_SPINS_COUNT) ? hasAllChallengeData : false;
            hasAllChallengeData = PlayerPreferencesWriter.HasKey(machineTag + TAG_PRIZE) ? hasAllChallengeData : false;

            if (!hasAllChallengeData)
            {
                return null;
            }

            SerializedTimedChallenge data = new SerializedTimedChallenge();
            data.challengeDefintionIndex = PlayerPreferencesWriter.GetInt(machineTag + TAG_CHALLENGE_INDEX);
            data.symbolToCollectIndex = PlayerPreferencesWriter.GetInt(machineTag + TAG_COLLECT_SYMBOL);
            // A stored value that is not numeric text makes Convert.ToInt64 throw FormatException.
            data.lastPlayedDate = DateTime.FromBinary(Convert.ToInt64(PlayerPreferencesWriter.GetString(machineTag + TAG_LAST_PLAYED_DATE)));
            data.endDate = DateTime.FromBinary(Convert.ToInt64(PlayerPreferencesWriter.GetString(machineTag + TAG_END_DATE)));
            data.progress = PlayerPreferencesWriter.GetInt(machineTag + TAG_PROGRESS);
            data.spinsCount = PlayerPreferencesWriter.GetInt(machineTag + TAG_SPINS_COUNT);
            data.prize = PlayerPreferencesWriter.GetLong(machineTag + TAG_PRIZE);
            return data;
        }

        public void onMachineExit()
        {
            saveActiveChallengeData();
        }

        public void onApplicationPause(bool isApplicationPaused)
        {
            if (!isApplicationPaused)
            {
                // Reloads what the pause branch saved, recomputing the remaining time against the
                // current clock.
                resumeSavedChallenge();
                // The refresh callback is taken from the initial data, where the receiver attaches
                // it.
                if (initialResultData.refreshChallengeAction != null)
                {
                    initialResultData.refreshChallengeAction(m_ActiveChallenge);
                }
            }
            else
            {
                saveActiveChallengeData();
            }
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            m_ActiveReward = 0;
            // Counts every spin since the last completion for the analytics event.
            m_NumberOfSpins++;
            spinResultData = new TimedChallengeResultData();
            spinResultData.challenge = m_ActiveChallenge;

            // Any challenge type not listed here gets no progress from spins.
            switch (m_ActiveChallenge.challengeType)
            {
                case eTimedChallengeType.COLLECT_SYMBOL:
                    handleSymbolCollectionChallenge(resultSet);
                    break;
                case eTimedChallengeType.NUMBER_OF_SPINS:
                    m_ActiveChallenge.challengeProgress++;
                    break;
                case eTimedChallengeType.FIVE_OF_A_KIND:
                    handleFiveOfAKindaChallenge(resultSet, totalBet);
                    break;
                case eTimedChallengeType.BLACKOUT:
                    handleBlackoutChallenge(resultSet);
                    break;
            }

            // A tenth of the bet with feature tax, by integer division, is added to the prize on
            // every spin, even after time is up. For example, 2,505 adds 250.
            m_ActiveChallengePrize += totalBetWithFeatureTax / 10;
            // Saved before completion is handled, so the stored spin count includes this spin.
            saveActiveChallengeData();

            if (isCurrentChallengeComplete())
            {
                // The prize is rounded down to a multiple of 10, and the bonus is the prize
                // divided by 2 or 3 (Range(2, 4) excludes 4), also rounded down. For example, a
                // prize of 1,234 becomes 1,230 with a bonus of 610 or 410.
                m_ActiveChallengePrize -= m_ActiveChallengePrize % 10;
                m_ActiveChallengeBonus = m_ActiveChallengePrize / UnityEngine.Random.Range(2, 4);
                m_ActiveChallengeBonus -= m_ActiveChallengeBonus % 10;
                // Finishing after the deadline keeps the prize but drops the bonus.
                if (isTimeUp())
                {
                    m_ActiveChallengeBonus = 0;
                }
                else
                {
                    spinResultData.completedInTime = true;
                }

                spinResultData.challengeCompleted = true;
                spinResultData.winAmount = m_ActiveChallengePrize + m_ActiveChallengeBonus;
                spinResultData.challengePrize = m_ActiveChallengePrize;
                spinResultData.challengeBonus = m_ActiveChallengeBonus;
                // setReward recomputes the same sum that was just put in winAmount, so getReward
                // below reports it.
                setReward();
                int completedInTine = isTimeUp() ? 0 : 1;
                AnalyticsManager.sharedManager().reportEventWithStandardParameters(
                    "TIMED_CHALLENGE_COMPLETED",
                    new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "challenge_type", m_ActiveChallenge.challengeType.ToString() },
                        { "cnt_spins", m_NumberOfSpins.ToString() },
                        { "winamount", getReward().ToString() },
                        { "completed_in_time", completedInTine.ToString() }
                    });

                // Only the spin count resets here; progress and prize stay until startNewChallenge
                // replaces the challenge.
                m_NumberOfSpins = 0;
            }

            resultSet.AddSideExperienceResultData(spinResultData);
        }

        private bool isCurrentChallengeComplete()
        {
            // Progress at or beyond the goal counts as complete, so later spins keep reporting
            // completion until a new challenge starts.
            return m_ActiveChallenge.challengeGoal <= m_ActiveChallenge.challengeProgress;
        }

        private void handleSymbolCollectionChallenge(ResultSet resultSet)
        {
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;

            for (int i = 0; i < resultSymbolData.Length; i++)
            {
                for (int j = 0; j < resultSymbolData[0].Length; j++)
                {
                    ResultSymbolData resultSymbol = resultSymbolData[i][j];
                    // Matches by comparing the cell's item name with the enum name; each matching
                    // cell adds one and is tagged for display.
                    if (resultSymbol.itemIdentifier == m_ActiveChallenge.symbolToCollect.ToString())
                    {
                        m_ActiveChallenge.challengeProgress++;
                        resultSymbol.AddSideExperienceData(new TimedChallengeSideExperienceSymbolData());
                    }
                }
            }
        }

        private void handleFiveOfAKindaChallenge(ResultSet resultSet, long totalBet)
        {
            // The bet is spread over the lines by integer division. For example, 500 over 25 lines
            // gives 20 per line.
            int totalBetPerLine = (int)totalBet / m_NumOfLines;
            SpinResult spinResult = m_SpinResultsCalcualtor.calculate(resultSet, totalBetPerLine, m_NumOfLines, 0, settings.data.winThresholdConfiguration, new Jackpot(1), resultSet.SackWin);

            foreach (WinningSymbolsCombination winningSymbolsCombination in spinResult.lineWinsList)
            {
                // Each line win of exactly five symbols adds one, so two such lines in one spin
                // add two.
                if (winningSymbolsCombination.winningSymbols.Count == 5)
                {
                    m_ActiveChallenge.challengeProgress++;
                }
            }
        }

        private void handleBlackoutChallenge(ResultSet resultSet)
        {
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;
            // Every cell must be WILD or equal the top-left symbol. If the top-left cell is WILD,
            // only an all-WILD grid counts.
            int firstSymbolID = resultSymbolData[0][0].symbolIdentifier;
            for (int i = 0; i < resultSymbolData.Length; i++)
            {
                for (int j = 0; j < resultSymbolData[0].Length; j++)
                {
                    ResultSymbolData resultSymbol = resultSymbolData[i][j];
                    if (resultSymbol.symbolIdentifier != (int)OddsData.SYMBOLS.WILD &&
                        firstSymbolID != resultSymbol.symbolIdentifier)
                    {
                        // One differing cell ends the check with no progress for this spin.
                        return;
                    }
                }
            }

            m_ActiveChallenge.challengeProgress++;
        }

        private bool isTimeUp()
        {
            // Outside play mode this is always false, so time never runs out there.
            return UnityEngine.Application.isPlaying && m_CurrentChallengeEndDate < DateTime.Now;
        }

        public long getReward()
        {
            return m_ActiveReward;
        }

        private void setReward()
        {
            // Reward is the prize alone when time is up, or prize plus bonus when finished in
            // time.
            if (isCurrentChallengeComplete())
            {
                if (isTimeUp())
                {
                    m_ActiveReward = m_ActiveChallengePrize;
                }
                else
                {
                    m_ActiveReward = m_ActiveChallengeBonus + m_ActiveChallengePrize;
                }
            }
            else
            {
                m_ActiveReward = 0;
            }
        }

        public int Order
        {
            // Position of this experience among orderable side experiences, read from
            // configuration.
            get { return settings.data.sideExperiencesConfiguration.timeChallengeConfiguration.order; }
        }

        #endregion

        public bool canCompleteExperience()
        {
            return true;
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        public void ModifyOddsData(System.Collections.Generic.List<OddsData> oddsData, bool inFreeSpins = false)
        { }

        public void SetOddsData(System.Collections.Generic.List<OddsData> oddsData)
        { }

        public void Reset()
        { }

        public void OnBeforeResultSetOddsGeneration()
        { }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        { }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(System.Collections.Generic.List<WinningSymbolsCombination> lineWins, System.Collections.Generic.List<WinningSymbolsCombination> specialWins)
        { }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, System.Collections.Generic.List<ResultSymbolData> cascadedSymbols)
        { }

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, System.Collections.Generic.List<ResultSymbolData> cascadedSymbols)
        { }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void OnAddedFreeSpins(int freeSpins)
        { }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        { }

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        { }

        public void onSpinEnded(ISpinResult spinResult)
        { }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        { }

        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public bool shoudUseAverageBetNextSpin()
        {
            return false;
        }

        public long getAverageBetForNextSpin()
        {
            return 0;
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
        }
    }
}
