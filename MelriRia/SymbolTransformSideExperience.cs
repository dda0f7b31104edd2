/*
 * Replaces symbols on the visible grid before a spin is calculated; every other hook does nothing
 * or returns false, 0 or null. A target symbol is drawn at random by weight from the
 * configuration. During free spins the free-spin list is used when it is non-empty, and the
 * regular list otherwise. Each grid instance whose item identifier appears in the configured
 * targets is rewritten in place to the drawn symbol. Its numeric identifier is looked up from the
 * machine's height configuration, so both identifiers stay consistent. One symbol is drawn per
 * call, so every replaced instance in a spin becomes the same symbol.
 */
namespace MelriRia
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class SymbolTransformSideExperience : ISideExperience
	{
		/// <summary>
		/// Source of the weighted symbol lists and target identifiers.
		/// </summary>
		private SymbolTransformConfiguration m_Config;
		/// <summary>
		/// Kept for the height configuration that maps an item identifier to its numeric symbol
		/// identifier.
		/// </summary>
		private MachineSettings m_MachineSettings;

		public SymbolTransformSideExperience(MachineSettings machineSettings)
		{
			m_Config = machineSettings.data.sideExperiencesConfiguration.symbolTransformConfiguration;
			m_MachineSettings = machineSettings;
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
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
		{}

		public void SetOddsData(List<OddsData> oddsData)
		{}

		public void Reset()
		{}

		public void OnBeforeResultSetOddsGeneration()
		{}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			SymbolsArray symbols = resultSet.actualSymbolsArray;
			string symbol = m_Config.symbolsToTransform[0].symbol;

			// A free spin with an empty free-spin list falls through to the regular list.
			if (inFreeSpins && m_Config.symbolsToTransformInFreespins.Length > 0)
			{
				symbol = Tools.getRandomProperty<WeightedSymbol>(m_Config.symbolsToTransformInFreespins).symbol;
			}
			else
			{
				symbol = Tools.getRandomProperty<WeightedSymbol>(m_Config.symbolsToTransform).symbol;
			}

			foreach (var instance in symbols.getResultSymbolsListWithinDimensions())
			{
				// Targets are matched by exact, case-sensitive string equality against the
				// instance's item identifier.
				if (Array.Exists(m_Config.targets, m => m == instance.itemIdentifier))
				{
					instance.itemIdentifier = symbol;
					// The numeric identifier is updated along with the item identifier, because
					// code that matches by number would otherwise still see the old symbol.
					instance.symbolIdentifier = (int)m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(symbol).symbolIdentifier;
				}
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
		{}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{}

		public void OnAddedFreeSpins(int freeSpins)
		{}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
		{}

		public void OnAddBonusToSpinResult(ISpinResult spinresult)
		{}

		public void onSpinEnded(ISpinResult spinResult)
		{}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void onMachineExit()
		{}

		public void onApplicationPause(bool isApplicationPaused)
		{}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{}
    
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
			// No odds parser exists for this experience, so callers receive null.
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
		{}
	}

}
