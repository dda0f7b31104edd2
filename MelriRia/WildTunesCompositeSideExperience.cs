/*
 * Runs a collect-bar feature over a set of reel machines. Each spin, NORMAL_4 symbols on machine 0
 * fill a 48-symbol bar, and outside multi-machine mode 10% of total bet is added to an accumulated
 * value. That value is paid when the bar fills for the first or second time. On the third fill,
 * the bar state picks one reward: two machines for 14 spins, a regular picking bonus, four
 * machines for 7 spins, or a multiplier picking bonus. The state then advances; in the fifth state
 * the reward is drawn at random. Before each spin, beforeResultCalculation must run and
 * afterResultCalculation must follow. Progress is saved under the machine tag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildTunesCompositeSideExperience : ICompositeSideExperience
	{
		/// <summary>
		/// A one-element array defaults to {0}, meaning only machine 0 is active.
		/// </summary>
		private int[] activeMachines = new int[1];
		private const int REQUIRED_NUMBER_OF_FILLS = 3;
		private const int REQUIRED_NUMBER_OF_SYMBOLS = 48;
		/// <summary>
		/// Preference keys, each read and written together with the machine tag in loadPreviousData
		/// and saveProgress.
		/// </summary>
		private const string COLLECT_AMOUNT = "WildTunesCollectAmount";
		private const string NUMBER_OF_FILLS = "WildTunesNumberOfFills";
		private const string COLLECT_VALUE = "WildTunesCollectValue";
		private const string BET_SUM = "WildTunesBetSum";
		private const string SPINS_PREFORMED = "WildTunesSpinsPreformed";
		private const string BONUS_STATE = "WildTunesBonusState";
		private int barCollection = 0;
		/// <summary>
		/// Takes the enum's default value when no saved data exists. barFilled advances it, and it
		/// is persisted as an int.
		/// </summary>
		private eWildTunesBarState currentBarState;
		private int numberOfFills = 0;
		/// <summary>
		/// Spins left in two- or four-machine mode. While it is nonzero, nothing is added to
		/// barFillAccumulatedAmount.
		/// </summary>
		private int experienceSpinsLeft = 0;
		private bool shouldSetTwoMachines;
		private bool shouldSetFourMachines;
		private int freeSpinsReward = 0;
		private bool shouldRewardScatterThisSpin;
		private WildTunesCompositeSideExperienceResultData resultDataPack;
		private WildTunesCompositeSideExperienceResultData innerMachineResultDataPAck;
		private bool hasSpecialExperience = false;
		private long betSum = 0;
		private int numberOfSpinsPreformed = 0;
		private long spinReward = 0;
		private int freeSpinsLeft = 0;
		private long barFillAccumulatedAmount = 0;
		/// <summary>
		/// Makes the bar-full payout happen once per fill. barFilled clears it again.
		/// </summary>
		private bool shouldPreventReIterating = false;
		private MachineSettings m_MachineSettings;
		private bool shouldOverRideBet = false;
		/// <summary>
		/// Integer average bet since the last reward, recomputed at the start of each
		/// afterResultCalculation.
		/// </summary>
		private long spinAverageBet;
		/// <summary>
		/// Set only by loadPreviousData, so initial bar data is sent only when saved progress
		/// exists.
		/// </summary>
		private bool hadPreviousData = false;


		public WildTunesCompositeSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			// Loading in the constructor restores counters before the first spin.
			loadPreviousData();
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public int[] getInitialStateMachineIDs()
		{
			return getActiveMachinesIDs();
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
			return;
		}

		public bool shoudUseAverageBetNextSpin()
		{
			if (shouldSetTwoMachines || shouldSetFourMachines)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the average bet times the summed line counts of the active machines. For
		/// example, an average bet of 100 with 20 lines on machine 1 and 25 on machine 3 gives 100
		/// * 45 = 4500. The two-machine check comes first. With a single machine it returns 0.
		/// </summary>
		public long getAverageBetForNextSpin()
		{
			if (this.shouldSetTwoMachines || activeMachines.Length == 2)
			{
				return this.spinAverageBet * ((int)m_MachineSettings.MACHINE_SETTINGS_LIST[1].NUMBER_OF_LINES + (int)m_MachineSettings.MACHINE_SETTINGS_LIST[3].NUMBER_OF_LINES);
			}
			if (this.shouldSetFourMachines || activeMachines.Length == 4)
			{
				return this.spinAverageBet * ((int)m_MachineSettings.MACHINE_SETTINGS_LIST[1].NUMBER_OF_LINES + (int)m_MachineSettings.MACHINE_SETTINGS_LIST[2].NUMBER_OF_LINES + (int)m_MachineSettings.MACHINE_SETTINGS_LIST[3].NUMBER_OF_LINES + (int)m_MachineSettings.MACHINE_SETTINGS_LIST[4].NUMBER_OF_LINES);
			}

			return 0L;
		}

		public int[] getActiveMachinesIDs()
		{
			return activeMachines;
		}

		/// <summary>
		/// Clears per-spin rewards and turns the pending two- or four-machine flags into the active
		/// IDs. The flags stay set until the experience spins run out, so the list is rebuilt on
		/// each spin of the mode.
		/// </summary>
		public void beforeResultCalculation()
		{
			shouldOverRideBet = false;
			spinReward = 0L;
			freeSpinsReward = 0;
			shouldRewardScatterThisSpin = false;
			if (shouldSetTwoMachines)
			{
				shouldOverRideBet = true;
				activeMachines = new int[] { 1, 3 };
			}
			else if (shouldSetFourMachines)
			{
				shouldOverRideBet = true;
				activeMachines = new int[] { 1, 2, 3, 4 };
			}
			else
			{
				activeMachines = new int[1];
			}
		}

        public void afterResultCalculation(CompositeSpinResult compResult, long bet, long totalBet)
        {
			numberOfSpinsPreformed++;
			betSum += bet;
			// numberOfSpinsPreformed was just incremented, so it is never zero here. Integer
			// division truncates: bets of 100 and 101 average to 100.
			spinAverageBet = betSum / numberOfSpinsPreformed;
			bool isBarFilledThisSpin = false;
			if (experienceSpinsLeft == 0)
			{
				// The float product is truncated; for example, a totalBet of 250 adds 25.
				barFillAccumulatedAmount += (long)( totalBet * 0.10f );
			}
			hasSpecialExperience = false;
			resultDataPack = new WildTunesCompositeSideExperienceResultData();
			innerMachineResultDataPAck = new WildTunesCompositeSideExperienceResultData();
			foreach (int id in activeMachines)
			{
				// Only machine 0 feeds the bar; other active IDs are skipped.
				if (id == 0)
				{
					ISpinResult spinResult = compResult.serviceToResultDict[id];
					if (spinResult.hasScatter)
					{
						// freeSpinsLeft totals the free spins that scatters on machine 0 grant.
						freeSpinsLeft += spinResult.freeSpins;
					}
					ResultSymbolData[][] actualSymbols = compResult.serviceToResultDict[id].resultSet.actualSymbols;

					for (int i = 0; i < actualSymbols.Length; i++)
					{
						// Every row is scanned using the first row's length, so the grid is taken
						// as rectangular.
						for (int j = 0; j < actualSymbols[0].Length; j++)
						{
							ResultSymbolData result = actualSymbols[i][j];
							// Symbols are matched by comparing against the enum member's name as a
							// string.
							if (result.itemIdentifier == OddsData.SYMBOLS.NORMAL_4.ToString())
							{
								isBarFilledThisSpin = true;
								barCollection++;
								result.AddSideExperienceData(new WildTunesCompositeSideExperienceSymbolData(true));
							}
						}
					}
					innerMachineResultDataPAck.barCurrentFill = barCollection;
					innerMachineResultDataPAck.barGoal = REQUIRED_NUMBER_OF_SYMBOLS;
					innerMachineResultDataPAck.numberOfFills = numberOfFills;
					// Example: with the bar at 46, a spin collecting 3 symbols reaches 49. If
					// numberOfFills is 0, the accumulated value is paid and reset. The guard stops
					// a second payout while the bar stays full, because the early free-spin return
					// below skips barFilled.
					if (barCollection >= REQUIRED_NUMBER_OF_SYMBOLS && !shouldPreventReIterating)
					{
						shouldPreventReIterating = true;
						innerMachineResultDataPAck.numberOfFills = numberOfFills + 1;
						// Only the first and second fills pay the accumulated value. The third
						// fill's reward comes from barFilled.
						if (numberOfFills < 2)
						{
							innerMachineResultDataPAck.additionalWinValue += barFillAccumulatedAmount;
							spinReward += barFillAccumulatedAmount;
						}
						barFillAccumulatedAmount = 0L;
					}
					// Inner data is attached only when this spin collected at least one symbol.
					if (isBarFilledThisSpin)
					{
						compResult.serviceToResultDict[id].resultSet.AddSideExperienceResultData(innerMachineResultDataPAck);
					}
					// During machine-0 free spins, one is consumed and the method returns here.
					// That skips the experience countdown, the bar reset, result posting and
					// saveProgress.
					if (freeSpinsLeft > 0)
					{
						freeSpinsLeft -= 1;
						return;
					}
				}
			}
			bool overrideSystems = false;
			// The spin that brings the countdown to zero clears both mode flags and flags a return
			// to one machine.
			if (experienceSpinsLeft > 0)
			{
				experienceSpinsLeft -= 1;
				if (experienceSpinsLeft == 0)
				{
					shouldSetFourMachines = false;
					shouldSetTwoMachines = false;
					overrideSystems = true;
				}
			}

			// The bar resets to 0, so symbols beyond 48 are dropped: 49 becomes 0.
			if (barCollection >= REQUIRED_NUMBER_OF_SYMBOLS)
			{
				barFilled();
				barCollection = 0;
			}
			// The return-to-one-machine case posts first. If a reward was also set this spin, both
			// flags travel in the same pack.
			if (overrideSystems)
			{
				resultDataPack.setOneSystem = true;
				compResult.resultSet.AddSideExperienceResultData(resultDataPack);
			}
			else if (hasSpecialExperience)
			{
				compResult.resultSet.AddSideExperienceResultData(resultDataPack);
			}
			saveProgress();
		}

		/// <summary>
		/// Increments the fill count and clears the payout guard. A reward is chosen only when the
		/// count reaches three.
		/// </summary>
		private void barFilled()
		{
			numberOfFills++;
			shouldPreventReIterating = false;
			bool hadRandomBonus = false;
			if (numberOfFills == REQUIRED_NUMBER_OF_FILLS)
			{

				innerMachineResultDataPAck.numberOfFills = numberOfFills;
				eWildTunesBarState barState = currentBarState;
				if (barState == eWildTunesBarState.FIFTH_STATE)
				{
					numberOfFills = 0;
					hasSpecialExperience = true;
					// Random.Range with ints excludes the upper bound, so one of four rewards is
					// drawn. currentBarState is left unchanged because hadRandomBonus is set, so
					// every later third fill is drawn at random too.
					int randomChoice = Random.Range(0, 4);
					resultDataPack.isRandomBonus = true;
					hadRandomBonus = true;
					switch (randomChoice)
					{
						case 0:
							barState = eWildTunesBarState.FIRST_STATE;
							break;
						case 1:
							barState = eWildTunesBarState.SECOND_STATE;
							break;
						case 2:
							barState = eWildTunesBarState.THIRD_STATE;
							break;
						default:
							barState = eWildTunesBarState.FOURTH_STATE;
							break;
					}
				}
				switch (barState)
				{
					case eWildTunesBarState.FIRST_STATE:
							resultDataPack.setTwoSystems = true;
							shouldSetTwoMachines = true;
							// Two-machine mode lasts 14 experience spins. The same 14 are reported
							// by GetAdditionalFreeSpins, and scatter reward is enabled for this
							// spin.
							experienceSpinsLeft = 14;
							freeSpinsReward = 14;
							shouldRewardScatterThisSpin = true;
							if (!hadRandomBonus)
							{
								currentBarState = eWildTunesBarState.SECOND_STATE;
							}
							numberOfFills = 0;
							hasSpecialExperience = true;
							break;
						case eWildTunesBarState.SECOND_STATE:
							resultDataPack.setRegularPickingBonus = true;
							if (!hadRandomBonus)
							{
								currentBarState = eWildTunesBarState.THIRD_STATE;
							}
							numberOfFills = 0;
							hasSpecialExperience = true;
							// This runs before betSum and numberOfSpinsPreformed are reset below,
							// so the picking bonus uses this cycle's average bet.
							setPickingBonusData(false);
							break;
						case eWildTunesBarState.THIRD_STATE:
							resultDataPack.setFourSystems = true;
							shouldSetFourMachines = true;
							experienceSpinsLeft = 7;
							freeSpinsReward = 7;
							shouldRewardScatterThisSpin = true;
							if (!hadRandomBonus)
							{
								currentBarState = eWildTunesBarState.FOURTH_STATE;
							}
							numberOfFills = 0;
							hasSpecialExperience = true;
							break;
						case eWildTunesBarState.FOURTH_STATE:
							resultDataPack.setMultiplierPickingBonus = true;
							if (!hadRandomBonus)
							{
								currentBarState = eWildTunesBarState.FIFTH_STATE;
							}
							numberOfFills = 0;
							hasSpecialExperience = true;
							setPickingBonusData(true);
							break;
				}
				// Resetting the accumulators starts a fresh average-bet cycle. The next
				// afterResultCalculation increments the spin count before dividing.
				barFillAccumulatedAmount = 0L;
				numberOfSpinsPreformed = 0;
				betSum = 0L;
			}
		}

		private void setPickingBonusData(bool hasMultiplier)
		{
			// numberOfSpinsPreformed is at least 1 here, because afterResultCalculation increments
			// it first.
			long averageSpinBet = this.betSum / this.numberOfSpinsPreformed;
			int baseScore = 0;
			int multiplier = 1;
			BonusScoreGenerator bonusScoreGenerator;
			if (hasMultiplier)
			{
				// The chosen index is used directly as the multiplier, both as a divisor just
				// below and as a factor in the reward.
				multiplier = Tools.getRandomIndexFromWeightsArray(new int[] { 0, 0, 30, 25, 20, 15, 10 });
				// Integer division scales the bounds; for example, multiplier 4 gives 30 and 150.
				bonusScoreGenerator = new BonusScoreGenerator(10 , 120 / (multiplier) , 600 / (multiplier));
				baseScore = bonusScoreGenerator.GenerateBonusScore();
			}
            else
			{
				bonusScoreGenerator = new BonusScoreGenerator(10, 120, 600);
				baseScore = bonusScoreGenerator.GenerateBonusScore();
			}

			LimitedLengthBonusResultsGenerator tempResultsGenerator = new LimitedLengthBonusResultsGenerator();
			int resultArrayLength = 0;
			if (hasMultiplier)
            {
				// Int Random.Range excludes the maximum: 2–5 entries with a multiplier, 2–6
				// without.
				resultArrayLength = UnityEngine.Random.Range(2, 6);
				// Example: a base score of 40, multiplier 3 and average bet 100 give a reward of
				// 12000.
				spinReward = baseScore * multiplier * averageSpinBet;
			}
            else
            {
				resultArrayLength = UnityEngine.Random.Range(2, 7);
				spinReward = baseScore * averageSpinBet;
			}

			resultDataPack.additionalWinValue = spinReward;
			resultDataPack.averageBet = averageSpinBet;
			List<BonusResultEntry> results = tempResultsGenerator.GenerateBonusResults(baseScore, resultArrayLength, 10);
			List<int> resultList = new List<int>();
			foreach (BonusResultEntry entry in results)
			{
				resultList.Add((int)entry.EntryValue);
			}
			// Entry values are cast to int and sorted ascending before being stored for display.
			resultList.Sort();
			resultDataPack.pickingBonusResults = resultList;
			resultDataPack.bonusMultiplier = multiplier;
		}

		private void loadPreviousData()
		{
			// The collect-amount key alone is taken to mean all six values were saved.
			if (PlayerPreferencesWriter.HasKey(COLLECT_AMOUNT, m_MachineSettings.MACHINE_TAG))
			{
				barCollection = PlayerPreferencesWriter.GetInt(COLLECT_AMOUNT, m_MachineSettings.MACHINE_TAG);
				numberOfFills = PlayerPreferencesWriter.GetInt(NUMBER_OF_FILLS, m_MachineSettings.MACHINE_TAG);
				barFillAccumulatedAmount = PlayerPreferencesWriter.GetLong(COLLECT_VALUE, m_MachineSettings.MACHINE_TAG);
				betSum = PlayerPreferencesWriter.GetLong(BET_SUM, m_MachineSettings.MACHINE_TAG);
				numberOfSpinsPreformed = PlayerPreferencesWriter.GetInt(SPINS_PREFORMED, m_MachineSettings.MACHINE_TAG);
				currentBarState = (eWildTunesBarState)PlayerPreferencesWriter.GetInt(BONUS_STATE, m_MachineSettings.MACHINE_TAG);
				hadPreviousData = true;
			}
		}

		private void saveProgress()
		{
			PlayerPreferencesWriter.SetInt(COLLECT_AMOUNT, barCollection , m_MachineSettings.MACHINE_TAG);
			PlayerPreferencesWriter.SetInt(NUMBER_OF_FILLS, numberOfFills , m_MachineSettings.MACHINE_TAG);
			PlayerPreferencesWriter.SetLong(COLLECT_VALUE, barFillAccumulatedAmount , m_MachineSettings.MACHINE_TAG);
			PlayerPreferencesWriter.SetLong(BET_SUM, betSum , m_MachineSettings.MACHINE_TAG);
			PlayerPreferencesWriter.SetInt(SPINS_PREFORMED, numberOfSpinsPreformed, m_MachineSettings.MACHINE_TAG);
			PlayerPreferencesWriter.SetInt(BONUS_STATE, (int)currentBarState, m_MachineSettings.MACHINE_TAG);
			// The values are flushed with Save only while the application is playing.
			if (Application.isPlaying)
			{
				PlayerPreferencesWriter.Save();
			}
		}

		/// <summary>
		/// Sends the starting fill count and bar fill only when saved progress was loaded.
		/// </summary>
		public void addSideExperienceInitialData(CompositeResultSet resultSet)
		{
			if (hadPreviousData)
			{
				WildTunesCompositeSideExperienceResultData data = new WildTunesCompositeSideExperienceResultData();
				data.numberOfFills = numberOfFills;
				data.barCurrentFill = barCollection;
				resultSet.AddSideExperienceResultData(data);
			}
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			return;
		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			// True only on spins where beforeResultCalculation activated two or four machines.
			// getNewBet then supplies the running average.
			return this.shouldOverRideBet;
		}

		public long getNewBet(long bet)
		{
			return this.spinAverageBet;
		}

		public bool canCompleteExperience()
		{
			return true;
		}

		public bool canCompleteExperienceInCascade()
		{
			return true;
		}

		public long getReward()
		{
			return this.spinReward;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public void Reset()
		{
		}

		public void OnBeforeResultSetOddsGeneration()
		{
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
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

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			// Set on the spin whose third fill grants 14 or 7 spins, and cleared by
			// beforeResultCalculation.
			return shouldRewardScatterThisSpin;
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
			// 14 or 7 on the reward spin, otherwise 0 after beforeResultCalculation resets it.
			return freeSpinsReward;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
		}

		public void onMachineExit()
		{
		}

		public void onApplicationPause(bool isApplicationPaused)
		{
		}
	}
}
