/*
 * Gives a spin with line wins a chance of a follow-up second strike. After wins are calculated, it
 * collects the distinct non-wild winning symbol types. After the result is calculated, it picks
 * one of them and, roughly one time in five, marks three to five random eligible cells and asks
 * for a follow-up spin. Before that follow-up is calculated, every cell copies its dimensions from
 * the stored previous result set, and the marked cells take the picked type's dimensions instead.
 * The pending fields carry state between hooks, so those three steps must run in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	
	public class SecondStrikeSideExperience : ISideExperience
	{
		/// <summary>
		/// Stands for no winning type, the value published when the spin was not lucky.
		/// </summary>
		public static readonly int LOSING_SYMBOL_TYPE = -1;
		public static readonly int MIN_WIN_COUNT = 3;
		/// <summary>
		/// The inclusive upper bound for the number of cells marked. The draw adds 1 because the
		/// int overload of Random.Range excludes its maximum.
		/// </summary>
		public static readonly int MAX_WIN_COUNT = 5;
		
		/// <summary>
		/// Set by the win step and consumed, then cleared, by the after-calculation step.
		/// </summary>
		private bool m_PendingStrike = false;
		
		private int m_PendingWinningSymbolType = -1;
		
		/// <summary>
		/// True from a lucky after-calculation until the next one. It is also the value of
		/// hasFollowUpSpin.
		/// </summary>
		private bool m_PendingNextSpin = false;
		
		private int[] m_PendingWinningSymbolTypes;

		/// <summary>
		/// The lucky spin's result set, read by the next spin's before-calculation step.
		/// </summary>
		private ResultSet m_LastResultSet;

		private MachineSettings m_MachineSettings;

		public SecondStrikeSideExperience(MachineSettings machine_settings)
		{
			m_MachineSettings = machine_settings;
		}
		
		#region ISideExperience implementation
		
		public bool shouldRewardBonus (ResultSet resultSet)
		{
			return false;
		}
		public void onMachineExit ()
		{}
		public void onApplicationPause (bool isApplicationPaused)
		{}
		
		public bool canCompleteExperience ()
		{
			return false;
		}
		
		public bool canCompleteExperienceInCascade()
		{
			return false;
		}
		
		public long getReward ()
		{
			return 0;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs) {}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{

		}

		public void SetOddsData (List<OddsData> oddsData)
		{

		}
		public bool shoudUseAverageBetNextSpin() { return false; }
		public long getAverageBetForNextSpin() { return 0; }
		public void Reset ()
		{
		

		}
		
		public void OnBeforeResultSetOddsGeneration ()
		{
		}
		
		public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			if (m_PendingNextSpin) 
			{
				// Uses the first dimensions entry defined for the picked type.
				SymbolDimensions dimensions = m_MachineSettings.HEIGHT_CONFIGURATION.getAllSymbolsWithType ((OddsData.SYMBOLS) m_PendingWinningSymbolType) [0];

				// Walks the current grid and reads the same indices from the stored grid, so both
				// must have the same shape.
				for (int i = 0; i < resultSet.actualSymbols.Length; ++i) 
				{
					for (int j = 0; j < resultSet.actualSymbols [0].Length; ++j) 
					{
						ResultSymbolData lastSymbol = resultSet.actualSymbols [i] [j];
						ResultSymbolData lastResendSymbol = m_LastResultSet.actualSymbols [i] [j];

						SecondStrikeSymbolData secondStrikeSymbolData = lastResendSymbol.sideExperiences.Find (delegate (ISideExperienceSymbolData match) {
							return match.type == SideExperienceDataType.SECOND_STRIKE_DATA;
						}) as SecondStrikeSymbolData;

						// Marked cells become the picked type. Every other cell repeats the
						// previous spin, so the follow-up grid differs only at the marked cells.
						if (secondStrikeSymbolData != null && secondStrikeSymbolData.isPlacedSymbol) 
						{
							lastSymbol.setSymbolDimensions (dimensions);
						}
						else
						{
							lastSymbol.setSymbolDimensions (lastResendSymbol);
						}
					}
				}

			}
		}
		
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			// Skipped while a follow-up is pending, so the follow-up spin's wins cannot start a
			// chained strike.
			if (lineWins != null && lineWins.Count > 0 && m_PendingNextSpin == false) 
			{
				List<int> winningSymbols = new List<int> ();
				
				for(int i = 0; i < lineWins.Count; ++i) 
				{
					WinningSymbolsCombination line_win = lineWins[i];
					
					// Deduplicates the types. Line wins of types 4, 4, WILD and 7 give [4, 7].
					if (!winningSymbols.Exists (delegate (int match) {
						return match == (int) line_win.symbolType;
					}) && line_win.symbolType != OddsData.SYMBOLS.WILD) 
					{
						winningSymbols.Add((int) line_win.symbolType);
					}
				}
				
				m_PendingWinningSymbolTypes = winningSymbols.ToArray();
				// If every win was wild, the list is empty and no strike happens.
				m_PendingStrike = winningSymbols.Count > 0;
			}
		}
		
		public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// Cleared first, so a follow-up request lasts for only one spin.
			m_PendingNextSpin = false;

			if (m_PendingStrike) 
			{
				m_PendingWinningSymbolType = LOSING_SYMBOL_TYPE;
				
				int picked_symbol_type = m_PendingWinningSymbolTypes [UnityEngine.Random.Range (0, m_PendingWinningSymbolTypes.Length)];
				// Cells that may be overwritten: any symbol except the chosen type, scatters and
				// the mystery symbol.
				List<ResultSymbolData> all_symbols = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions ().FindAll (delegate (ResultSymbolData match) {
					return match.symbolIdentifier != picked_symbol_type && match.symbolIdentifier != (int) OddsData.SYMBOLS.SCATTER &&
						match.symbolIdentifier != (int) OddsData.SYMBOLS.MYSTERY_BOX;
				});
					
				// With no eligible cell, nothing is published and m_LastResultSet keeps its
				// earlier value.
				if (all_symbols.Count > 0) 
				{
					List<SecondStrikeSymbolData> strike_symbol_datas = new List<SecondStrikeSymbolData> ();

					// Range(0, 1) with a float can return either end. Values below 0.2 make the
					// spin lucky.
					bool isLucky = UnityEngine.Random.Range (0.0f, 1.0f) < 0.2f;

					if (isLucky) 
					{
						m_PendingWinningSymbolType = picked_symbol_type;
						m_PendingNextSpin = true;

						int winCount = UnityEngine.Random.Range (MIN_WIN_COUNT , MAX_WIN_COUNT + 1);

						// picking up N symbols
						int numberOfWinningSymbols = winCount <= all_symbols.Count ? winCount : all_symbols.Count;

						for (int i = 0; i < numberOfWinningSymbols; ++i) 
						{
							int index = UnityEngine.Random.Range (0 , all_symbols.Count);
							
							ResultSymbolData symbol_to_replace = all_symbols[index];
							
							SecondStrikeSymbolData symbolData = new SecondStrikeSymbolData (true);
							
							strike_symbol_datas.Add (symbolData);

							symbol_to_replace.AddSideExperienceData (symbolData);

							// Removing the chosen cell keeps any cell from being marked twice.
							all_symbols.RemoveAt(index);
						}
					}
					

					// picking up 2nd strike losing symbols
					int[] losing_types = Array.FindAll (m_PendingWinningSymbolTypes, delegate(int match) {
						return match != m_PendingWinningSymbolType;
					});
					
					SecondStrikeResultData resultData = new SecondStrikeResultData 
						(m_PendingWinningSymbolType, 
						strike_symbol_datas.ToArray (), losing_types);
					
					resultSet.AddSideExperienceResultData (resultData);

					// Stored only when a result is published, and read by the follow-up spin's
					// before-calculation step.
					m_LastResultSet = resultSet;
				}
			}
			
			m_PendingStrike = false;
		}
		
		public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
		{
			return false;
		}
		
		public bool hasFollowUpSpin ()
		{
			return m_PendingNextSpin;
		}
		
		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
			
		}
		
		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
			
		}
		
		public bool shouldRewardScatter (ResultSet resultSet)
		{
			return false;
		}
		
		public void addSideExperienceInitialData (ResultSet resultSet)
		{}
		
		public void OnAddedFreeSpins(int freeSpins){}
		
		public void OnAddFlyingSackToSpinResult (ISpinResult spinresult){}
		
		public void OnAddBonusToSpinResult (ISpinResult spinresult){}

        public void onSpinEnded(ISpinResult spinResult) { }

		public int GetAdditionalFreeSpins ()
		{
			return 0;
		}
		
		public void onGambleEnd(long gambleWin, long gambleBet){}
		
		public ISideExperienceOdds getSideExperinceOddsParser() {return null;}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { return false; }

		public long getNewBet(long bet) { return 0; }

		#endregion
	}
}
