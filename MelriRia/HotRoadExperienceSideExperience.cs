/*
 * Implements a scatter-driven bar-collection feature for a slot machine. Each eligible scatter
 * adds one to a persisted bar count and may award extra free spins, drawn at random from the
 * configured rewards. When the count reaches the configured target, the bonus becomes a super
 * bonus: it pays the larger base free-spin amount, and its scatter spins ask for a bet change to
 * the average bet recorded since the last completion. State passes between the spin hooks.
 * ModifyResultSetBeforeCalculation records the free-spin context,
 * ModifyWinningSymbolsCombinationWinsAfterCalculation captures the scatter win, and
 * ModifyResultSetAfterCalculation uses both to update the counters, add
 * HotRoadExperienceResultData entries and save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelriRia
{
public class HotRaodBonusSideExperience : ISideExperience
{
	/// <summary>
	/// Set on every spin by ModifyResultSetBeforeCalculation; while it is true, bets are not added
	/// to m_TotalBetsSum and scatters count only when no free spins remain.
	/// </summary>
	private bool m_InFreeSpins = false;
	private MachineSettings m_MachineSettings;
	private SpinResultsCalcualtor m_SpinResultsCalculator;
	private HotRoadExperienceConfigutarions m_Config;
	/// <summary>
	/// These defaults are overwritten from the config in the constructor.
	/// </summary>
	private int m_BaseBonusFreeSpins = 5;
	private int m_BaseSuperBonusFreeSpins = 15;
	/// <summary>
	/// Free spins the last scatter awarded on top of the base amount. It drives both
	/// canCompleteExperience and shouldRewardScatter, and only Reset clears it.
	/// </summary>
	private int m_AdditionalFreeSpins;
	private int m_BarCollectionTarget;
	private int m_BarCurrentCollected = 0;
	private const string HOT_ROAD_KEY              = "hotroadmachine";
	private const string CURRENT_COLLECTED_KEY     = "currentCollected";

	/// <summary>
	/// The first SCATTER combination of the current spin, captured after calculation and then
	/// incremented by ModifyResultSetAfterCalculation; List.Find gives null when there is none.
	/// </summary>
	private WinningSymbolsCombination m_ScatterWinningSymbolsCombination;
	/// <summary>
	/// Statistics since the last completed bar: m_TotalBetsSum holds the taxed total bet of
	/// non-free spins, while m_BetSum and m_NumberOfSpins come from normal spins in
	/// shouldChangeBet. All three are cleared when the bar fills.
	/// </summary>
	private long m_TotalBetsSum = 0;
	private int m_NumberOfSpins = 0;
	private long m_BetSum = 0;
	private int m_CurrentFreeSpins = 0;
	private const string SUM_TOTAL_BETS                 = "sum_coins_bets";
	private const string SPINS_COUNT                    = "cnt_spins";
	private const string BET_SUM                        = "totalBet";
	/// <summary>
	/// Raised when the bar fills and cleared on the next spin outside free spins, so it stays set
	/// across the super bonus free spins.
	/// </summary>
	private bool m_IsSuperBonus = false;
	/// <summary>
	/// Average bet computed when the bar fills; getNewBet returns it for every bet change.
	/// </summary>
	private long m_AvgBet = 0;
	/// <summary>
	/// Machine tag used as the extra key part for the per-machine statistics; the bar count's key
	/// does not use it.
	/// </summary>
	private string m_RequestTag = string.Empty;

	public HotRaodBonusSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor spinResultsCalculator, HotRoadExperienceConfigutarions config)
	{
		m_RequestTag = machineSettings.MACHINE_TAG;
		m_Config = config;
		m_MachineSettings = machineSettings;
		m_SpinResultsCalculator = spinResultsCalculator;
		m_BarCollectionTarget = config.BarCollectionTarget;
		m_BaseBonusFreeSpins = config.BaseBonusFreeSpins;
		m_BaseSuperBonusFreeSpins = config.BaseSuperBonusFreeSpins;
		// Must run after m_RequestTag is set, because the statistics keys depend on it.
		loadBarCollection();
	}

	public bool shouldRewardBonus(ResultSet resultSet){return false;}
	/// <summary>
	/// Normal spins feed the average-bet statistics and never change the bet. Scatter spins during
	/// a super bonus ask for a change, which then takes its value from getNewBet. Any other spin
	/// type returns false.
	/// </summary>
	public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
	{
		if(followUpSpinType == FOLLOW_UP_SPIN_TYPE.NORMAL_SPIN)
		{
			m_BetSum += bet;
			m_NumberOfSpins++;
		}
		else if(followUpSpinType == FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN && m_IsSuperBonus)
		{
			return true;
		}
		return false;
	}

	public long getNewBet(long bet){return m_AvgBet;}
	/// <summary>
	/// True while the last scatter left extra free spins; shouldRewardScatter applies the same
	/// test.
	/// </summary>
	public bool canCompleteExperience()
	{
		return m_AdditionalFreeSpins > 0;
	}
	public void setCompositeActiveMachines(int[] activeMachinesIDs)
	{
		
	}
	public void onMachineExit(){}
	public void onApplicationPause(bool isApplicationPaused){}
	
	public bool shoudUseAverageBetNextSpin()
	{
		return false;
	}

	public long getAverageBetForNextSpin()
	{
		return 0;
	}
	public bool canCompleteExperienceInCascade()
	{
		return true;
	}
	public long getReward()
	{
		return 0;
	}
	public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false){}
	public void SetOddsData(List<OddsData> oddsData){}
	/// <summary>
	/// Clears only the extra free spins; the bar count, the statistics and the super-bonus flag are
	/// kept.
	/// </summary>
	public void Reset()
	{
		m_AdditionalFreeSpins = 0;
	}
	public void OnBeforeResultSetOddsGeneration(){}

	/// <summary>
	/// Keeps the free-spin context for ModifyResultSetAfterCalculation, which reads it later in the
	/// same spin.
	/// </summary>
	public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds,bool inFreeSpins,long betInCoins, int currentFreeSpins)
	{
		m_InFreeSpins = inFreeSpins;
		m_CurrentFreeSpins = currentFreeSpins;
	}

	public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
	{
		m_ScatterWinningSymbolsCombination = specialWins.Find(x => x.symbolType == OddsData.SYMBOLS.SCATTER);
	}	
	
	public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
	{
		// Outside free spins, the taxed bet is added to the statistics. Any super bonus that was
		// running has now ended, so its end is announced with an AT_SPIN_START entry holding the
		// current count before the flag drops.
		if(!m_InFreeSpins)
		{
			m_TotalBetsSum += totalBetWithFeatureTax;
			if(m_IsSuperBonus)
			{
				resultSet.AddSideExperienceResultData(new HotRoadExperienceResultData(0,m_BarCurrentCollected,0, SideExperienceWinPosition.AT_SPIN_START,false));
			}
			m_IsSuperBonus = false;
		}

		bool resetNeedle = false;
		// Scatters count in the base game, or on a free spin when the free-spin counter is 0.
		if(!m_InFreeSpins || m_CurrentFreeSpins == 0)
		{
			if(resultSet.hasScatter)
			{
				var baseBonusFreeSpins = m_BaseBonusFreeSpins;
				var additionalFreeSpinsBonus = 0;
				// The bar grows before the target check, and currentCollected keeps that value, so
				// the reported count includes this scatter even if the bar is reset below.
				m_BarCurrentCollected++;
				var currentCollected = m_BarCurrentCollected;
				// Only a FREE_SPINS reward sets m_AdditionalFreeSpins; other reward types leave it
				// at its earlier value.
				RewardFromSymbolSideExperience.RewardProperty reward = Tools.getRandomProperty(m_Config.rewards);
				
				if(reward.type == RewardFromSymbolSideExperience.RewardType.FREE_SPINS)
				{
					m_AdditionalFreeSpins = reward.Value;
					additionalFreeSpinsBonus = m_AdditionalFreeSpins;
				}				
				
				// This checks for >=, so a stored count already past the target triggers on the
				// next scatter.
				if(m_BarCurrentCollected >= m_BarCollectionTarget)
				{
					m_IsSuperBonus = true;

					// Average bet over the normal spins since the last completion, floored and at
					// least 1; for example, an m_BetSum of 1000 over 3 spins gives 333.
					m_AvgBet = (long)Mathf.Max(1, Mathf.FloorToInt((float)m_BetSum/ m_NumberOfSpins));
					baseBonusFreeSpins = m_BaseSuperBonusFreeSpins;
					AnalyticsManager.sharedManager().reportEventWithStandardParameters(
						"BAR_COMPLETED",
						new Dictionary<string, string>
						{
							{SUM_TOTAL_BETS, m_TotalBetsSum.ToString()},
							{SPINS_COUNT, m_NumberOfSpins.ToString()},
							{"cnt_symbols", m_BarCurrentCollected.ToString()},
							{"additional_free_spins_bonus", additionalFreeSpinsBonus.ToString()},
							{"base_free_spins", baseBonusFreeSpins.ToString()},
							{"total_free_spins", (additionalFreeSpinsBonus+baseBonusFreeSpins).ToString()}
						});
					m_TotalBetsSum = 0;
					m_NumberOfSpins = 0;
					m_BetSum = 0;
					m_BarCurrentCollected = 0;
					// Adds the difference between the super and normal base free spins to the
					// extras. Example: base 5, super 15 and a 3-spin reward give 3 + 10 = 13
					// extras, and the events report a base of 15 and a total of 18.
					m_AdditionalFreeSpins += m_BaseSuperBonusFreeSpins - m_BaseBonusFreeSpins;
					resetNeedle = true;
				}
				AnalyticsManager.sharedManager().reportEventWithStandardParameters(
					"SCATTER_PICKING_BONUS",
					new Dictionary<string, string>
					{
						{"total_free_spins", (additionalFreeSpinsBonus+baseBonusFreeSpins).ToString()},
						{"additional_free_spins_bonus", additionalFreeSpinsBonus.ToString()},
						{"base_free_spins", baseBonusFreeSpins.ToString()}
					});
				
				// The scatter win amount serves as the free-spin count: the extras are added to it
				// and the sum is kept in m_CurrentFreeSpins, so 5 with 13 extras becomes 18.
				m_ScatterWinningSymbolsCombination.winAmount += m_AdditionalFreeSpins;
				m_CurrentFreeSpins = (int)m_ScatterWinningSymbolsCombination.winAmount;
				// resetNeedle is true only on the spin that filled the bar.
				resultSet.AddSideExperienceResultData(new HotRoadExperienceResultData(additionalFreeSpinsBonus,currentCollected,baseBonusFreeSpins,SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY,resetNeedle));
				// Counters are written only here, so bet statistics gathered on spins without a
				// scatter reach storage at the next scatter.
				saveBarCollection();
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
		// Posts the current bar count at the AT_SPIN_START position, with no free spins and no
		// needle reset.
		resultSet.AddSideExperienceResultData(new HotRoadExperienceResultData(0,m_BarCurrentCollected,0, SideExperienceWinPosition.AT_SPIN_START,false));
	}
	
	public void OnAddedFreeSpins(int freeSpins){}
	public void OnAddFlyingSackToSpinResult(ISpinResult spinresult){}
	public void OnAddBonusToSpinResult(ISpinResult spinresult){}
	public void onSpinEnded(ISpinResult spinResult){}

	public int GetAdditionalFreeSpins()
	{
		return m_AdditionalFreeSpins;
	}
	
	
	public void onGambleEnd(long gambleWin, long gambleBet)
	{
	}
	
	public ISideExperienceOdds getSideExperinceOddsParser()
	{
		return null;
	}

	/// <summary>
	/// The bar count is kept as a JSON string under a key that does not depend on the machine,
	/// while the three statistics use keys qualified by the machine tag. A non-numeric stored count
	/// leaves the bar at 0, because int.TryParse writes 0 on failure, and missing keys keep the
	/// field defaults.
	/// </summary>
	private void loadBarCollection()
	{
		if (PlayerPreferencesWriter.HasKey(HOT_ROAD_KEY))
		{
			string serializedInformation  = PlayerPreferencesWriter.GetString(HOT_ROAD_KEY);
			JSONObject serializedJson = new JSONObject(serializedInformation);
			if(serializedJson.HasField(CURRENT_COLLECTED_KEY))
			{
				int.TryParse(serializedJson.GetField(CURRENT_COLLECTED_KEY).str,out m_BarCurrentCollected);
			}
		}		
		if(PlayerPreferencesWriter.HasKey(SPINS_COUNT,m_RequestTag))
		{
			m_NumberOfSpins = PlayerPreferencesWriter.GetInt(SPINS_COUNT,m_RequestTag);
		}
		if(PlayerPreferencesWriter.HasKey(SUM_TOTAL_BETS,m_RequestTag))
		{
			m_TotalBetsSum = PlayerPreferencesWriter.GetLong(SUM_TOTAL_BETS,m_RequestTag);
		}
		if(PlayerPreferencesWriter.HasKey(BET_SUM,m_RequestTag))
		{
			m_BetSum = PlayerPreferencesWriter.GetLong(BET_SUM,m_RequestTag);
		}
	}

	/// <summary>
	/// Writes the same layout that loadBarCollection reads; the flush to storage runs only while
	/// the application is playing.
	/// </summary>
	private void saveBarCollection()
	{
		JSONObject serializedJson = new JSONObject();
		serializedJson.AddField(CURRENT_COLLECTED_KEY, m_BarCurrentCollected.ToString());
		string serializedInformation = serializedJson.ToString();
		PlayerPreferencesWriter.SetString(HOT_ROAD_KEY, serializedInformation);
		PlayerPreferencesWriter.SetInt(SPINS_COUNT,m_NumberOfSpins,m_RequestTag);
		PlayerPreferencesWriter.SetLong(SUM_TOTAL_BETS,m_TotalBetsSum,m_RequestTag);
		PlayerPreferencesWriter.SetLong(BET_SUM,m_BetSum,m_RequestTag);
		if(Application.isPlaying)
		{
			PlayerPreferencesWriter.Save();
		}
	}
}
/// <summary>
/// Values one HotRoad event passes through the result set: the extra and base free spins, the bar
/// count at that moment, where in the spin the event applies and whether the bar was reset.
/// </summary>
public class HotRoadExperienceResultData : ISideExperienceResultData
{
	public HotRoadExperienceResultData(int freeSpins, int currentCollected, int baseFreeSpins, SideExperienceWinPosition winPosition, bool resetNeedle)
	{
		ShouldResetNeedle = resetNeedle;
		FreeSpinWon = freeSpins;
		BaseFreeSpins = baseFreeSpins;
		CurrentCollected = currentCollected;
		WinPosition = winPosition;
	}

	public int FreeSpinWon { get; set; }

	public int CurrentCollected { get; set; }

	public int BaseFreeSpins { get; set; }
	public SideExperienceWinPosition WinPosition { get; set; }

	public bool ShouldResetNeedle { get; set; }

	public SideExperienceDataType type { get { return SideExperienceDataType.HOT_ROAD_DATA; } }


}
}
