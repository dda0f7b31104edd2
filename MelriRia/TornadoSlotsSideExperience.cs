/*
 * Rewrites each spin's grid before wins are calculated. The centre cell at reel 2, row 2 is always
 * made WILD first, and then the NORMAL_1 cells are counted. Outside free spins, with no run
 * active, exactly one NORMAL_1 starts a whirlwind run and the grid is kept in resultSetForReuse.
 * Two or more NORMAL_1 cells instead make the centre WILD_SCATTER and rename each NORMAL_1 to
 * NORMAL_1_STICKY. While a run is active, the next call shuffles the kept grid's non-centre
 * symbols into the new grid and counts the run down. numberOfWhirlwindsRemaining is the shared
 * state behind both hasFollowUpSpin and the odds parser's enforce flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
	
	public class TornadoSlotsSideExperience : ISideExperience{
		
		private const int LINES_FOR_DUMMY_RESULT_CALC = 25;
		private const int JACKPOT_FOR_DUMMY_RESULT_CALC = 1;
		private const int BET_FOR_DUMMY_RESULT_CALC = 1;
		private const int SYMBOL_DATA_ARRAY_POSITION = 0;

		/// <summary>
		/// Handed out by getSideExperinceOddsParser. Its useEnforceOdds flag is rewritten at the
		/// end of every ModifyResultSetBeforeCalculation call.
		/// </summary>
		private TornadoSlotsSideExperienceOdds oddsParser = new TornadoSlotsSideExperienceOdds();
		private SpinResultsCalcualtor resultCalculator;
		/// <summary>
		/// True from the triggering spin until the follow-up count reaches zero. While it is set,
		/// no new trigger check runs.
		/// </summary>
		private bool isWhirlwindExperienceRunning;
		/// <summary>
		/// Set from the NORMAL_1 count at trigger time. A trigger needs exactly one NORMAL_1, so
		/// this is 1 and a run has a single follow-up spin.
		/// </summary>
		private int numberOfWhirlwindsRemaining;
		private bool hasTornadoFollowUpSpin;
		/// <summary>
		/// Grid whose non-centre symbols feed the next shuffle. Each shuffled grid replaces it in
		/// turn.
		/// </summary>
		private ResultSet resultSetForReuse;

		private List<Vector2> resultPositionsToRefill = new List<Vector2>();
		/// <summary>
		/// Scratch list of references to resultSetForReuse cells.
		/// generateNewResultSetAccordingToPrevious fills and shuffles it, and every
		/// ModifyResultSetBeforeCalculation call empties it at the end.
		/// </summary>
		private List<ResultSymbolData> symbolsDataToReposition = new List<ResultSymbolData>();
		
		public TornadoSlotsSideExperience (SpinResultsCalcualtor resultCalculator) {
			this.resultCalculator = resultCalculator;
		}
		
		public void setCompositeActiveMachines(int[] activeMachinesIDs) {		
		}
		
		public void onApplicationPause(bool isApplicationPaused) {		
		}
		
		public bool shoudUseAverageBetNextSpin() {

			return false;
		}
		
		public long getAverageBetForNextSpin() {

			return 0;
		}

		/// <summary>
		/// Order matters here. The centre is forced to WILD first, so a NORMAL_1 that lands in the
		/// centre is overwritten and never counted as a whirlwind. Trace: one NORMAL_1 elsewhere,
		/// not in free spins, no run active. The run starts with one spin remaining and
		/// hasFollowUpSpin turns true; the next call shuffles, decrements the count to 0 and ends
		/// the run.
		/// </summary>
		public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins) {
			
			modifyMiddleSymbolToBeWild (resultSet);
			
			if (!isWhirlwindExperienceRunning && !inFreeSpins) {
				bool whirlWindIsTriggered = checkForWhirlwindExperience (resultSet);
				
				if (whirlWindIsTriggered) {
					isWhirlwindExperienceRunning = true;
					numberOfWhirlwindsRemaining = getNumOfWhirlWindSymbols (resultSet);
					setDataForShuffleSpin (resultSet);
					resultSetForReuse = resultSet;
					
				} else if (getNumOfWhirlWindSymbols (resultSet) >= 2) {
					// Reached only with two or more NORMAL_1 cells. With zero, the grid is left as
					// it is apart from the centre wild.
					modifyMiddleSymbolToBeWildAndScatter (resultSet);
					changeTornadosToStickyVersion (resultSet);
				}
				
			} else if (isWhirlwindExperienceRunning) {
				// This branch is not gated on free spins, so an active run continues even when the
				// follow-up falls inside free spins.
				generateNewResultSetAccordingToPrevious (resultSet);
				numberOfWhirlwindsRemaining--;
				
				if (numberOfWhirlwindsRemaining == 0) {
					isWhirlwindExperienceRunning = false;
				}
			}
			
			symbolsDataToReposition.Clear();
			
			//enforce positions for all the spins of the experience:
			if (numberOfWhirlwindsRemaining > 0) {
				// Reads the count after any trigger or decrement above. On the trigger spin the
				// count is 1, so the flag is set; on the follow-up spin it is 0, so the flag is
				// cleared.
				oddsParser.useEnforceOdds = true;
			} else {
				oddsParser.useEnforceOdds = false;
			}

		}
		
		/// <summary>
		/// Tallies the ten listed identifiers into fixed slots and ignores any other identifier.
		/// Through Debug.LogError it logs each cell that has a secondary symbol, then the totals.
		/// </summary>
		private void debugResultSet(ResultSet resultSet) {
			int[] symbolsPurcentage = new int[10];
			
			foreach (ResultSymbolData[] reelSymbols in resultSet.actualSymbols) {
				
				foreach (ResultSymbolData resultData in reelSymbols) {
					if (resultData.itemIdentifier == "NORMAL_1") {
						symbolsPurcentage[0]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_2") {
						symbolsPurcentage[1]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_3") {
						symbolsPurcentage[2]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_4") {
						symbolsPurcentage[3]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_5") {
						symbolsPurcentage[4]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_6") {
						symbolsPurcentage[5]++;
					
					} else if (resultData.itemIdentifier == "NORMAL_7") {
						symbolsPurcentage[6]++;
					
					}else if (resultData.itemIdentifier == "NORMAL_8") {
						symbolsPurcentage[7]++;
					
					} else if (resultData.itemIdentifier == "WILD") {
						symbolsPurcentage[8]++;
					}

					else if (resultData.itemIdentifier == "NORMAL_1_STICKY") {
						symbolsPurcentage[9]++;
					}


					if (resultData._secondarySymbols.Count > 0) {
						Debug.LogError (resultData.itemIdentifier + "has added symbol identifier: " + resultData._secondarySymbols [0]);
					}

				}
			}
			
			Debug.LogError ("ResultSetAmounts: ");
			Debug.LogError ("Normal 1:  " + symbolsPurcentage [0]);
			Debug.LogError ("Normal 2:  " + symbolsPurcentage [1]);
			Debug.LogError ("Normal 3:  " + symbolsPurcentage [2]);
			Debug.LogError ("Normal 4:  " + symbolsPurcentage [3]);
			Debug.LogError ("Normal 5:  " + symbolsPurcentage [4]);
			Debug.LogError ("Normal 6:  " + symbolsPurcentage [5]);
			Debug.LogError ("Normal 7:  " + symbolsPurcentage [6]);
			Debug.LogError ("Normal 8:  " + symbolsPurcentage [7]);
			Debug.LogError ("Wild:  " + symbolsPurcentage [8]);
			Debug.LogError ("NORMAL_1_STICKY: " + symbolsPurcentage [9]);
		}
		
		/// <summary>
		/// Only exactly one NORMAL_1 triggers a run; zero, or two and more, return false.
		/// </summary>
		private bool checkForWhirlwindExperience (ResultSet resultSet) {
			int symbolsAmount = getNumOfWhirlWindSymbols (resultSet);
			
			if (symbolsAmount == 1) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Counts NORMAL_1 cells across the whole grid. Calling Equals on itemIdentifier means a
		/// cell with a null identifier would throw.
		/// </summary>
		private int getNumOfWhirlWindSymbols (ResultSet resultSet) {
			int whirlwindsAmount = 0;
			
			foreach (ResultSymbolData[] reelSymbols in resultSet.actualSymbols) {

				foreach (ResultSymbolData resultData in reelSymbols) {
					if (resultData.itemIdentifier.Equals("NORMAL_1")) {
						whirlwindsAmount ++;

					}

				}
				
			}	
			
			return whirlwindsAmount;
			
		}
		
		public bool hasFollowUpSpin() {
			
			if(numberOfWhirlwindsRemaining > 0){
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Assumes at least three reels with at least three rows each. Before the cell is
		/// overwritten, its previous item and id are stored in a TornadoSlotsMiddleSymbolData whose
		/// flag is false.
		/// </summary>
		private void modifyMiddleSymbolToBeWild (ResultSet resultSet) {
			string previousItem = resultSet.actualSymbols [2] [2].itemIdentifier;
			int previousIdentifier = resultSet.actualSymbols [2] [2].symbolIdentifier;
			resultSet.actualSymbols [2] [2].itemIdentifier = "WILD";
			resultSet.actualSymbols [2] [2].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
			resultSet.actualSymbols [2] [2].AddSideExperienceData (new TornadoSlotsMiddleSymbolData (previousIdentifier, previousItem, false));
			
		}
		
		private void modifyMiddleSymbolToBeWildAndScatter (ResultSet resultSet) {
			// Removes the middle record added earlier in this spin, so the centre keeps a single
			// record, now flagged true.
			resultSet.actualSymbols [2] [2].ClearSideExperienceData ();
			// This runs after modifyMiddleSymbolToBeWild, so the previous values captured here are
			// the WILD ones written there.
			string previousItem = resultSet.actualSymbols [2] [2].itemIdentifier;
			int previousIdentifier = resultSet.actualSymbols [2] [2].symbolIdentifier;
			resultSet.actualSymbols [2] [2].itemIdentifier = "WILD_SCATTER";
			// The id stays WILD. The scatter status comes only from the secondary symbol added on
			// the next line.
			resultSet.actualSymbols [2] [2].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
			resultSet.actualSymbols [2] [2]._secondarySymbols.Add (OddsData.SYMBOLS.SCATTER);
			resultSet.actualSymbols [2] [2].AddSideExperienceData (new TornadoSlotsMiddleSymbolData (previousIdentifier, previousItem, true));

		}
		
		/// <summary>
		/// Only the item identifier is renamed; symbolIdentifier keeps its value. Each renamed cell
		/// also gets a sticky transition marker.
		/// </summary>
		private void changeTornadosToStickyVersion (ResultSet resultSet) {
			
			foreach (ResultSymbolData[] reel in resultSet.actualSymbols) {
				foreach (ResultSymbolData symbol in reel) {
					if (symbol.itemIdentifier.Equals("NORMAL_1")) {
						symbol.itemIdentifier = "NORMAL_1_STICKY";
						symbol.AddSideExperienceData (new TornadoSlotsStickyTransitionSymbolData ());
					}
				}
			}
		}
		
		/// <summary>
		/// Assumes a rectangular grid, because both the old and the new grid are walked using reel
		/// 0's row count. Both loops skip the centre and visit cells in the same order. With a 5 by
		/// 5 grid, the list holds 24 entries and each of the 24 new cells takes exactly one of
		/// them. Each new cell first records the old grid's symbol at the same position together
		/// with its own freshly generated item, then takes the shuffled item and id.
		/// </summary>
		private void generateNewResultSetAccordingToPrevious (ResultSet resultSet) {
			
			bool needToDisplayWhirlWind = true;
			
			// On the last remaining whirlwind, the records are built with shouldStopReelsMovement
			// set to false.
			if (numberOfWhirlwindsRemaining == 1) {
				needToDisplayWhirlWind = false;
			}
			
			for (int i = 0; i < resultSetForReuse.actualSymbols.Length; i++) {
				for (int j = 0; j < resultSetForReuse.actualSymbols [0].Length; j++) {
					
					if (i == 2 && j == 2) {
						continue;
					}
					
					symbolsDataToReposition.Add (resultSetForReuse.actualSymbols [i] [j]);
				}
			}
			
			shuffleSymbolsList ();
			
			
			int symbolsByListPosition = 0;
			
			for (int i = 0; i < resultSet.actualSymbols.Length; i++) {
				for (int j = 0; j < resultSet.actualSymbols [0].Length; j++) {
					
					if (i == 2 && j == 2) {
						continue;
					}
					
					
					ResultSymbolData symbolData = resultSet.actualSymbols [i] [j];
					ResultSymbolData otherSymbolData = resultSetForReuse.actualSymbols [i] [j];
					symbolData.AddSideExperienceData (new TornadoSlotsSymbolData (otherSymbolData.symbolIdentifier, otherSymbolData.itemIdentifier, symbolData.itemIdentifier, needToDisplayWhirlWind, true));
					symbolData.itemIdentifier = symbolsDataToReposition [symbolsByListPosition].itemIdentifier;
					symbolData.symbolIdentifier = symbolsDataToReposition [symbolsByListPosition].symbolIdentifier;
					symbolsByListPosition++;
				}
			}
			
			
			// The shuffled grid becomes the source for any later shuffle.
			resultSetForReuse = resultSet;
			
		}
		
		/// <summary>
		/// Fisher-Yates shuffle. Unity's integer Random.Range excludes its upper bound, so entry i
		/// swaps with an index chosen evenly from i to the end. Choosing i itself leaves that entry
		/// where it is.
		/// </summary>
		private void shuffleSymbolsList () {

			for (int i = 0; i < symbolsDataToReposition.Count; i++) {

				ResultSymbolData temporaryValue = symbolsDataToReposition [i];

				int randomIndex = Random.Range (i, symbolsDataToReposition.Count);

				symbolsDataToReposition [i] = symbolsDataToReposition [randomIndex];

				symbolsDataToReposition [randomIndex] = temporaryValue;

			}
		}
		
		/// <summary>
		/// Tags every cell, centre included, with a placeholder record: id 0, empty strings, reels
		/// stopping and no shuffle.
		/// </summary>
		private void setDataForShuffleSpin (ResultSet resultSet) {
			foreach (ResultSymbolData[] reelSymbols in resultSet.actualSymbols) {
				
				foreach (ResultSymbolData resultData in reelSymbols) {
					resultData.AddSideExperienceData (new TornadoSlotsSymbolData (0, string.Empty, string.Empty, true, false));
				}

			}
			
		}

        public ISideExperienceOdds getSideExperinceOddsParser() {
            return oddsParser;
        }

        public bool shouldRewardBonus(ResultSet resultSet) {
            return false;
        }

        public bool canCompleteExperience() {
            return true;
        }

        public bool canCompleteExperienceInCascade() {
            return true;
        }

        public long getReward() {
            return 0;
        }
        
        public void ModifyOddsData (List<OddsData> oddsData, bool inFreeSpins = false) {
        }
        
        public void SetOddsData (List<OddsData> oddsData) {
        }
        
        public void Reset() {
        }
        
        public void OnBeforeResultSetOddsGeneration() {
        }
        
        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {
        }
        
        public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax) {
        }
        
        public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet) {
            return false;
        }
        
        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) {
        }

        public bool shouldRewardScatter(ResultSet resultSet) {
            return false;
        }

        public void addSideExperienceInitialData(ResultSet resultSet) {
        }

        public void OnAddedFreeSpins(int freeSpins) {
        }
        
        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) {
        }
        
        public void OnAddBonusToSpinResult(ISpinResult spinresult) {
        }
		
        public void onSpinEnded(ISpinResult spinResult) {
        }

        public int GetAdditionalFreeSpins() {
            return 0;
        }

		public void onGambleEnd (long gambleWin, long gambleBet) {
		}

		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) {
		}

		public void onMachineExit() {
		}
		
		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { 
			return false;
		}
		
		public long getNewBet(long bet) {
			return 0;
		}
	}
}
