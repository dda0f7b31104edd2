/*
 * Grants a reward when a respin sequence ends. Before each calculation, the start step records the
 * first result set that has a respin; the end step then records the first later result set without
 * one. When the end is reached, a weighted reward is drawn. RESPINS queues more respins, while the
 * two multiplier types are turned into a coin amount after calculation and published, which also
 * allows completion. The respin countdown in m_NumOfRespins drives hasFollowUpSpin.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class RewardOnTriggerSideExperience : ISideExperience
    {
		[System.Serializable]
		public class RewardItem : IWeightedProperty
        {
            public int weight;
			public RewardOnTriggerSideExperience.RewardType type;
            public int Value;

			public int Weight
			{
				get
				{
					return weight;
				}
			}
        }
		[System.Xml.Serialization.XmlType("RewardOnTriggerRewardType")]
		public enum RewardType
		{
			WIN_MULTIPLIER = 0,
			BET_MULTIPLIER,
			RESPINS
		}

        /// <summary>
        /// Set only after calculation once the experience has ended, and cleared by Reset.
        /// </summary>
        private bool m_CanComplete = false;
        private long m_RewardAmount = 0;
        private int m_AdditionalFreeSpins = 0;
        /// <summary>
        /// Respins still to be played. Reset leaves it untouched, so a countdown continues across a
        /// Reset.
        /// </summary>
        private int m_NumOfRespins = 0;
        /// <summary>
        /// Cleared as soon as the end is detected. m_IsExperienceStarted, in contrast, stays true
        /// until Reset and blocks a second start.
        /// </summary>
        private bool m_RespinHasStarted = false;
        private bool m_IsExperienceEnded = false;
        private bool m_IsExperienceStarted = false;
        private bool m_HasFollowUpSpin = false;
        private bool m_disableWinMultiplierAfterRespinsReward = false;
        private RewardItem m_Reward = null;
        /// <summary>
        /// Unlike m_Reward, this survives Reset. The redraw loop compares against it.
        /// </summary>
        private RewardItem lastReward = null;

        /// <summary>
        /// Overwritten by the constructor from NUMBER_OF_LINES.
        /// </summary>
        private int m_NumberOfLines = 25;
        private RewardOnTriggerSideExperienceConfiguration.eRewardTrigger m_StartTrigger;
        private RewardOnTriggerSideExperienceConfiguration.eRewardTrigger m_EndTrigger;
        private RewardItem[] m_Rewards;
        private MachineSettings m_MachineSettings;


        public RewardOnTriggerSideExperience(MachineSettings machineSettings, RewardOnTriggerSideExperienceConfiguration config)
        {
            m_StartTrigger = config.startTrigger;
            m_EndTrigger = config.endTrigger;
            m_Rewards = config.rewards;
            m_NumberOfLines = (int)machineSettings.NUMBER_OF_LINES;
            m_disableWinMultiplierAfterRespinsReward = config.disableMultiplierRewardAfterRespinsReward;
            m_MachineSettings = machineSettings;
        }

        #region ISideExperience implementation

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void onMachineExit()
        {
        }
        public void onApplicationPause(bool isApplicationPaused)
        {
        }

        public bool canCompleteExperience()
        {
            return m_CanComplete;
        }
        public void setCompositeActiveMachines(int[] activeMachinesIDs) {}
        public bool shoudUseAverageBetNextSpin() { return false; }
        public long getAverageBetForNextSpin() { return 0; }

        public bool canCompleteExperienceInCascade()
        {
            return m_CanComplete;
        }

        public long getReward()
        {
            return m_RewardAmount;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {

        }


        public void SetOddsData(List<OddsData> oddsData)
        {

        }

        public void Reset()
        {
            m_CanComplete = false;
            m_RewardAmount = 0;
            m_AdditionalFreeSpins = 0;
            m_RespinHasStarted = false;
            m_IsExperienceEnded = false;
            m_Reward = null;
            m_IsExperienceStarted = false;
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            // Start runs before end. A result set that still has a respin can mark the start, but
            // it can never mark the end in the same call.
            startSideExperience(resultSet);
            endSideExperience(resultSet);

            if (m_IsExperienceEnded)
            {
                // A fresh draw happens on every call while m_IsExperienceEnded stays true, that
                // is, until Reset.
                m_Reward = Tools.getRandomProperty<RewardOnTriggerSideExperience.RewardItem>(m_Rewards);
                if (m_disableWinMultiplierAfterRespinsReward)
                {
                    // When the previous reward was RESPINS, WIN_MULTIPLIER entries are redrawn
                    // until another type comes up.
                    while (lastReward != null && lastReward.type == RewardType.RESPINS && m_Reward.type == RewardType.WIN_MULTIPLIER)
                    {
                        m_Reward = Tools.getRandomProperty<RewardOnTriggerSideExperience.RewardItem>(m_Rewards);
                    }
                }

                if (m_Reward.type == RewardType.RESPINS)
                {
                    lastReward = m_Reward;
                    resultSet.setRespinForResultSet(m_Reward.Value);
                    // Trace with Value 3: the count becomes 3, the block below sets 3 and leaves
                    // 2, and the next calls leave 1 and then 0. That is three calls that report a
                    // follow-up spin before the fourth reports none.
                    m_NumOfRespins += m_Reward.Value;
                }
			}
			if (m_NumOfRespins > 0)
			{
				resultSet.setRespinForResultSet(m_NumOfRespins);
				m_NumOfRespins--;
				m_HasFollowUpSpin = true;
			}
			else
			{
				m_HasFollowUpSpin = false;
			}
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            if (m_IsExperienceEnded)
            {
                switch (m_Reward.type)
                {
                    case RewardType.BET_MULTIPLIER:
                        lastReward = m_Reward; 
                        // A total bet of 500 over 25 lines gives 20, and with Value 3 the amount
                        // is 60.
                        int bet = (int)(totalBet / m_NumberOfLines);
                        m_RewardAmount = bet * m_Reward.Value;
                        break;

                    case RewardType.WIN_MULTIPLIER:
                        lastReward = m_Reward;
                        // Only the extra part is added, so the total becomes Value times the win.
                        // A win of 100 with Value 3 adds 200.
                        m_RewardAmount = winAmount * (m_Reward.Value - 1);
                        break;
                    // For RESPINS, m_RewardAmount keeps whatever value it already had.
                    default:
                        break;
                }

                // Completion and the published result happen for every reward type, including
                // RESPINS.
                m_CanComplete = true;
                resultSet.AddSideExperienceResultData(new RewardOnTriggerSideExperienceResultData(m_Reward, m_RewardAmount));
            }
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return m_HasFollowUpSpin;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {

        }
        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {

        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return m_AdditionalFreeSpins > 0;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }

        public void OnAddedFreeSpins(int freeSpins) { }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) { }

        public void OnAddBonusToSpinResult(ISpinResult spinresult) { }

        public void onSpinEnded(ISpinResult spinResult) { }

        public int GetAdditionalFreeSpins()
        {
            return m_AdditionalFreeSpins;
        }

        public void onGambleEnd(long gambleWin, long gambleBet) { }

        public ISideExperienceOdds getSideExperinceOddsParser() { return null; }

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { return false; }

		public long getNewBet(long bet) { return 0; }

		#endregion

		private void startSideExperience(ResultSet resultSet)
        {
            if (m_StartTrigger == RewardOnTriggerSideExperienceConfiguration.eRewardTrigger.ANYTIME)
            {
                var symbolsData = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

                // m_IsExperienceStarted lets this run only once between Resets, however many
                // respin result sets follow.
                if (resultSet.hasRespin && !m_IsExperienceStarted)
                {
                    List<RewardOnTriggerSideExperienceSymbolData> symbols = new List<RewardOnTriggerSideExperienceSymbolData>();

                    var stickyRespinConf = m_MachineSettings.data.sideExperiencesConfiguration.stickyLineWinsDuringRespinSideExperienceConfiguration;
                    var hasStickyRespinSideExperience = stickyRespinConf.hasStickyLineWinsDuringRespinSideExperience;
                    var isStartedByWildInMiddle = stickyRespinConf.Trigger == StickyLineWinsDuringRespinSideExperienceConfiguration.eStickyLineWinsTrigger.WILD_IN_THE_MIDDLE;
                    
                    if (hasStickyRespinSideExperience)
                    {
                        if (isStartedByWildInMiddle)
                        {
                            // Picks the centre cell. For a 5 by 3 array that is [2][1].
                            var resultSymbol = symbolsData[symbolsData.Length / 2][symbolsData[0].Length / 2];
                            var symbol = new RewardOnTriggerSideExperienceSymbolData();
                            resultSymbol.AddSideExperienceData(symbol);
                            symbols.Add(symbol);
                        }
                    }
                    // The start notice is published even when no symbol was tagged, with an empty
                    // list.
                    resultSet.AddSideExperienceResultData(new RewardOnTriggerSideExperienceResultData(true, symbols));
                    m_RespinHasStarted = true;
                    m_IsExperienceStarted = true;
                }
            }
        }

        private void endSideExperience(ResultSet resultSet)
        {
            if (m_EndTrigger == RewardOnTriggerSideExperienceConfiguration.eRewardTrigger.END_OF_RESPINS)
            {
                // The end is marked only after a recorded start, on the first result set that no
                // longer has a respin.
                if (m_RespinHasStarted && !resultSet.hasRespin)
                {
                    m_RespinHasStarted = false;
                    m_IsExperienceEnded = true;
                }
            }
        }
	}
}
