/*
 * Runs a bonus side feature for a slot machine: when the symbol side bar reports complete
 * progress, it adds extra free spins to the scatter win, and during those free spins it copies the
 * first half of the symbol grid onto the second half in reverse order. The spin-pipeline hooks
 * share flags that carry state from one spin to the next. Bar completion arms the feature, the
 * next spin turns it on, and the end of a spin with no free spins left turns it off. Base-game
 * bets are summed and counted in player preferences so the feature can play at the average bet.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class WonderlandMagicSideExperience : ISideExperience
	{
		/// <summary>
		/// Preference keys are stored under m_RequestTag, so each request tag keeps its own spin
		/// count and bet sum.
		/// </summary>
		const string SUM_TOTAL_BETS = "wonder_sum_coins_bets";
		const string SPINS_COUNT 	= "wonder_cnt_spins";

		/// <summary>
		/// Set only when the bar completes outside the feature, and kept until the next completion;
		/// the feature bets are derived from it.
		/// </summary>
		long m_AvgTotalBet;
		int m_NumberOfSpins = 0;
		long m_TotalBetsSum = 0;
		string m_RequestTag;
		/// <summary>
		/// Set when the feature ends, so the following spin's ModifyResultSetBeforeCalculation adds
		/// one result entry marking the mirror as turned off.
		/// </summary>
		bool m_ShouldDisableMirror = false;
		int m_NumOfLines;
		bool m_LastMirrorSpin = false;

		public WonderlandMagicSideExperience(MachineTableDimensions dimensions, WonderlandMagicSideExperienceConfigurations config, string requestTag, int numOfLines)
		{
			m_NumOfLines = numOfLines;
			m_Dimensions = dimensions;
			m_NumberOfFreeSpins = config.FreeSpinsReward;
			m_CascadeExtension = new WonderlandMagicCascadeExtension(dimensions);
			m_CascadeExtension.InExperience = m_IsDuringExperience;
			m_Config = config;
			odds = new WonderlandMagicSideExperienceOdds();
			m_RequestTag = requestTag;

			// Counters with no stored key stay at zero.
			loadProgress();
		}

		public ICascadeLogicExtension CascadeExtension { get { return m_CascadeExtension; } }

		public bool canCompleteExperience()
		{
			return m_ShouldAwardFreeSpins;
		}

		public bool canCompleteExperienceInCascade()
		{
			return m_ShouldAwardFreeSpins;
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
			m_ShouldAwardFreeSpins = false;
		}

		public void OnBeforeResultSetOddsGeneration()
		{
			// Uses the feature odds table from the spin after the bar completes until the feature
			// ends.
			if (m_ShouldMirrorOnNextSpin || m_IsDuringExperience)
			{
				odds.m_Oddsidentifier = m_Config.FeatureTableOddsIdentifier;
			}

			// m_CurrentFreeSpins is the value last recorded by ModifyResultSetBeforeCalculation;
			// at zero the default odds identifier is restored.
			if (m_IsDuringExperience && m_CurrentFreeSpins == 0)
			{
				odds.m_Oddsidentifier = string.Empty;
			}
		}		

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			if (m_ShouldDisableMirror)
			{
				m_ShouldDisableMirror = false;
				resultSet.AddSideExperienceResultData(new WonderlandMagicSideExperienceResultData(null, -1, false, true, true, false));
				m_LastMirrorSpin = true;
			}
			else
			{
				m_LastMirrorSpin = false;
			}

			m_CurrentFreeSpins = currentFreeSpins;
			m_InFreeSpins = inFreeSpins;

			// The arm flag set by onBarComplete becomes active here, so the spin on which the bar
			// completes is not mirrored.
			if (m_ShouldMirrorOnNextSpin)
			{
				m_ShouldMirrorOnNextSpin = false;	
				m_IsDuringExperience = true;
				m_CascadeExtension.InExperience = m_IsDuringExperience;
			}

			// The grid is mirrored only while free spins are being played, not on the base-game
			// spin that switches the feature on.
			if (m_IsDuringExperience && m_InFreeSpins)
			{
				mirrorResultSet(resultSet.actualSymbols);
				resultSet.AddSideExperienceResultData(new WonderlandMagicSideExperienceResultData(m_Config.ReelsToMirrorList, m_Config.MirroredReel, true));
			}

			m_CascadeExtension.InExperience = m_IsDuringExperience;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			// The flag stays set until a spin has a scatter win, so the bonus spins are granted
			// once, on the first scatter found.
			if (m_ShouldAwardFreeSpins)
			{
				var scatter = specialWins.Find(x => x.symbolType == OddsData.SYMBOLS.SCATTER);
				if (scatter != null)
				{
					scatter.winAmount += m_NumberOfFreeSpins;
					m_ShouldAwardFreeSpins = false;
				}
			}
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// Only base-game spins count toward the average, and the counters are saved after
			// every one of them.
			if (!m_InFreeSpins)
			{
				m_TotalBetsSum 	+= totalBetWithFeatureTax;
				m_NumberOfSpins += 1;
				saveProgress();
			}

			// Check if the bar got completed.
			var results = resultSet.GetSideExperiencesResultData();
			var symbolSideBarData = results.Find(x => x.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE) as SymbolSideBarSideExperienceResultData;
			// The !m_ShouldAwardFreeSpins check keeps a bar that is still complete from triggering
			// again before its spins are paid.
			if (symbolSideBarData != null && symbolSideBarData.data.progressComplete && !m_ShouldAwardFreeSpins)
			{
				onBarComplete(resultSet);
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
		
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
			var results = resultSet.GetSideExperiencesResultData();
			var symbolSideBarData = results.Find(x => x.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE) as SymbolSideBarSideExperienceResultData;
			if (symbolSideBarData != null && symbolSideBarData.data.progressComplete && !m_ShouldAwardFreeSpins)
			{
				onBarComplete(resultSet);
			}
		}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
			// Cascaded symbols are mirrored again so each cascade keeps the mirrored layout, but
			// not while the reward is still pending.
			if (m_IsDuringExperience && !m_ShouldAwardFreeSpins)
			{
				mirrorResultSet(resultSet.actualSymbols);
			}
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return m_ShouldAwardFreeSpins;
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
			// The feature ends once no free spins remain, and the mirror is turned off on the next
			// spin through m_ShouldDisableMirror.
			if (m_IsDuringExperience && m_CurrentFreeSpins == 0)
			{
				odds.m_Oddsidentifier = string.Empty;
				m_IsDuringExperience = false;
				m_ShouldDisableMirror = true;
				spinResult.resultSet.AddSideExperienceResultData(new FreeSpinsSummaryResultData());
			}

			var resultData = spinResult.resultSet.GetSideExperiencesResultData().Find(x => x.type == SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE) as WonderlandMagicSideExperienceResultData;
			// When this spin added no entry of this type, one is added here: a bar display entry
			// for a plain base-game spin, and a scatter highlight entry when a scatter landed.
			if (resultData == null)
			{
				// check if bar is complete.
				if (!m_IsDuringExperience && m_CurrentFreeSpins == 0 && !spinResult.hasScatter && !m_ShouldAwardFreeSpins)
				{
					var data = new WonderlandMagicSideExperienceResultData(null, -1, false, false, true);
					data.m_WinPos = SideExperienceWinPosition.BEFORE_SPIN_END;
					spinResult.resultSet.AddSideExperienceResultData(data);
				}

				// spawn the scatter highlight.
				if (!m_ShouldAwardFreeSpins && spinResult.hasScatter)
				{
					var data = new WonderlandMagicSideExperienceResultData(null, -1, false, false, false);
					data.m_WinPos = SideExperienceWinPosition.BEFORE_SPIN_END;
					spinResult.resultSet.AddSideExperienceResultData(data);
				}
			}
			else if (m_LastMirrorSpin && !m_ShouldAwardFreeSpins && spinResult.hasScatter)
			{
				// spawn the scatter highlight.
				var data = new WonderlandMagicSideExperienceResultData(null, -1, false, false, false);
				data.m_WinPos = SideExperienceWinPosition.BEFORE_SPIN_END;
				spinResult.resultSet.AddSideExperienceResultData(data);
			}
		}

		public int GetAdditionalFreeSpins()
		{
			return m_NumberOfFreeSpins;
		}

		public void onMachineExit()
		{
		}
		
		public void onApplicationPause(bool isApplicationPaused)
		{
			
		}
		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			// in the feature we should automatically change the bet.
			return m_ShouldMirrorOnNextSpin || m_IsDuringExperience;
		}

		public long getNewBet(long bet)
		{
			// Integer division of the total bet by the line count, e.g. 1250 / 25 = 50 per line;
			// numOfLines must not be zero.
			long averageBet = m_AvgTotalBet / m_NumOfLines;
			return averageBet;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return odds;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
		}

		public bool shoudUseAverageBetNextSpin()
		{
			return m_ShouldMirrorOnNextSpin || m_IsDuringExperience;
		}

		public long getAverageBetForNextSpin()
		{
			return m_AvgTotalBet;
		}

		public bool shouldRewardBonus(ResultSet resultSet) { return false; }
	
		/// <summary>
		/// In place, slot i takes the identifiers of slot Length-1-i. With five entries, 0 goes to
		/// 4 and 1 goes to 3, and the middle entry 2 stays as it is. Every row is assumed to be as
		/// long as row 0, and only the item and symbol identifiers are copied.
		/// </summary>
		void mirrorResultSet(ResultSymbolData[][] symbolsArray)
		{
			for (int i=0; i<symbolsArray.Length/2; i++)
			{
				for (int j=0; j<symbolsArray[0].Length; j++)
				{
					var src = symbolsArray[i][j];
					var dst = symbolsArray[symbolsArray.Length-1-i][j];

					dst.itemIdentifier   = src.itemIdentifier;
					dst.symbolIdentifier = src.symbolIdentifier;
				}
			}
		}

		void loadProgress()
		{
			if ( PlayerPreferencesWriter.HasKey(SPINS_COUNT, m_RequestTag) )
			{
				m_NumberOfSpins = PlayerPreferencesWriter.GetInt(SPINS_COUNT, m_RequestTag);
			}
			
			if ( PlayerPreferencesWriter.HasKey(SUM_TOTAL_BETS, m_RequestTag) )
			{
				m_TotalBetsSum = PlayerPreferencesWriter.GetLong(SUM_TOTAL_BETS, m_RequestTag);
			}
		}

		void saveProgress()
		{
			PlayerPreferencesWriter.SetInt  (SPINS_COUNT, m_NumberOfSpins, m_RequestTag);
			PlayerPreferencesWriter.SetLong (SUM_TOTAL_BETS, m_TotalBetsSum, m_RequestTag);

			// Values are written to the preferences store every time, but are flushed only while
			// the application is running.
			if (UnityEngine.Application.isPlaying)
			{
				PlayerPreferencesWriter.Save();
			}
		}

		void onBarComplete(ResultSet resultSet)
		{
			m_ShouldMirrorOnNextSpin = true;
			m_ShouldAwardFreeSpins = true;
			// During the feature, only the flags are set again; the average and counters are left
			// as they are.
			if (!m_IsDuringExperience)
			{
				resultSet.AddSideExperienceResultData(new WonderlandMagicSideExperienceResultData(null, -1, false, false, true, true));

				// The spin count is raised to at least 1 before dividing, which keeps it from
				// dividing by zero.
				if (m_NumberOfSpins < 1)
				{
					m_NumberOfSpins = 1;
				}

				// For example, 5000 / 4 = 1250, and a sum of 0 is clamped to 1.
				m_AvgTotalBet   = m_TotalBetsSum / m_NumberOfSpins;
				if (m_AvgTotalBet < 1)
				{
					m_AvgTotalBet = 1;
				}

				// The counters restart so the next average covers only the spins played after this
				// completion.
				m_NumberOfSpins = 0;
				m_TotalBetsSum  = 0;
				saveProgress();
			}
		}
		
		WonderlandMagicCascadeExtension m_CascadeExtension;
		MachineTableDimensions m_Dimensions;
		WonderlandMagicSideExperienceConfigurations m_Config;
		bool m_ShouldMirrorOnNextSpin;
		int m_CurrentFreeSpins;
		WonderlandMagicSideExperienceOdds odds;

		bool m_ShouldAwardFreeSpins = false;
		int m_NumberOfFreeSpins = 0;
		bool m_IsDuringExperience = false;
		bool m_InFreeSpins = false;
	}
}
