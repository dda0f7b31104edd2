/*
 * Marks every visible symbol with whether the spin's bet qualifies for jackpots, and changes
 * nothing else about the spin. ModifyResultSetAfterCalculation works out the per-line bet, keeps
 * it in m_bet and compares it with the machine minimum. setDataToJacpot then gives each symbol in
 * resultSet.actualSymbols its own JackpotEligibilitySideExperienceSymbolData carrying that flag.
 * Cascades reuse the stored m_bet, so a full calculation must run before them. Every other hook
 * returns a fixed value or does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
/// <summary>
/// Tags every visible symbol with whether the per-line bet meets the machine's jackpot minimum.
/// </summary>
public class JackpotEligibilitySideExperience : ISideExperience
{
	private MachineSettings m_machineSettings;
	/// <summary>
	/// Per-line bet from the last full calculation. It stays 0 until the first one, so a cascade
	/// before any calculation marks symbols as not eligible unless the minimum is 0 or less.
	/// </summary>
	private int m_bet;

	public JackpotEligibilitySideExperience(MachineSettings machineSettings)
	{
		m_machineSettings = machineSettings;
	}

	public bool shouldRewardBonus(ResultSet resultSet){return false;}
	public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType){return false;}
	public long getNewBet(long bet){return 0;}
	public void OnBeforeResultSetOddsGeneration(){}
	public void onMachineExit(){}
	public void onApplicationPause(bool isApplicationPaused){}
	public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet){return false;}
	public bool shouldRewardScatter(ResultSet resultSet){return false;}
	public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins){}
	public int GetAdditionalFreeSpins()
	{
		return 0;
	}
	/// <summary>
	/// It never holds back completion and never adds free spins or a reward, so it does not change
	/// the spin flow.
	/// </summary>
	public bool canCompleteExperience(){return true;}
	public void setCompositeActiveMachines(int[] activeMachinesIDs)
	{
	}
	public bool canCompleteExperienceInCascade(){return true;}
	public long getReward()
	{
		return 0;
	}
	public bool shoudUseAverageBetNextSpin()
	{
		return false;
	}
	public long getAverageBetForNextSpin()
	{
		return 0;
	}
	public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false){}
	public void SetOddsData(List<OddsData> oddsData){}
	public void Reset(){}
	public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins){}
	/// <summary>
	/// The total is divided by the line count with integer division, so a line count of zero throws
	/// a DivideByZeroException.
	/// </summary>
	public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
	{
		// Per-line bet from integer division: a total of 100 over 20 lines gives 5. The result is
		// cast to int.
		m_bet = (int)(totalBet/(int)m_machineSettings.data.numberOfLines);
		// The test is >=, so a bet equal to the minimum qualifies. With a minimum of 5, a total of
		// 100 over 20 lines gives 5 and qualifies, while 99 gives 4 and does not.
		setDataToJacpot(resultSet, m_bet >= m_machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY);
	}
	public bool hasFollowUpSpin()
	{
		return false;
	}
	public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
	{
		// Cascades reuse the bet stored by the last full calculation, so new symbols get the same
		// eligibility.
		setDataToJacpot(resultSet, m_bet >= m_machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY);
	}
	public void addSideExperienceInitialData(ResultSet resultSet){}
	public void OnAddedFreeSpins(int freeSpins){}
	public void OnAddFlyingSackToSpinResult(ISpinResult spinresult){}
	public void OnAddBonusToSpinResult(ISpinResult spinresult){}
	public void onSpinEnded(ISpinResult spinResult){}
	public ISideExperienceOdds getSideExperinceOddsParser(){      return null; }
	public void onGambleEnd(long gambleWin, long gambleBet){}
	private void setDataToJacpot(ResultSet resultSet, bool isEligible)
	{
		ResultSymbolData[][] symbolArray = resultSet.actualSymbols;
		for (int reelID = 0; reelID < symbolArray.Length; reelID++)
		{
			// The inner loop uses each reel's own length, so reels may have different heights.
			for(int symbolIndex = 0; symbolIndex < symbolArray[reelID].Length; symbolIndex++)
			{
				symbolArray[reelID][symbolIndex].AddSideExperienceData(new JackpotEligibilitySideExperienceSymbolData(isEligible));
			}
		}
	}

	public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
	{
	}
}

/// <summary>
/// Holds the flag fixed at construction and exposes it as IsEligible. The type tag lets readers
/// find this entry among a symbol's side data.
/// </summary>
public class JackpotEligibilitySideExperienceSymbolData : ISideExperienceSymbolData
{
	private bool m_isEligible;

	public JackpotEligibilitySideExperienceSymbolData(bool isEligible)
	{
		m_isEligible = isEligible;
	}
	public bool IsEligible
	{
		get
		{
			return m_isEligible;
		}
	}
	public SideExperienceDataType type{get { return SideExperienceDataType.JACKPOT_ELIGIBILITY; }}
}
}
