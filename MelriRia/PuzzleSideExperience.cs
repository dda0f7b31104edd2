/*
 * Runs a collect-the-pieces side game. After each calculated spin it adds the spent bet to a
 * running total, then rolls against chanceToGetPiece; on a hit it tags a random regular symbol
 * with one of ten picture pieces, drawn without repeats. Once no pieces remain, a result carrying
 * a reward scaled from the accumulated bets is attached to the result set. Reset reports
 * completion, clears the total, refills the pieces and picks another atlas. Most other interface
 * hooks do nothing or return false or zero.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class PuzzleSideExperience : ISideExperience
	{
		/// <summary>
		/// Starts with defaults of 10 and 0.01. The same instance is handed out by
		/// getSideExperinceOddsParser, so values parsed into it are the ones the spin logic reads.
		/// </summary>
		private PuzzleSideExperienceOdds odds = new PuzzleSideExperienceOdds();
		/// <summary>
		/// Sum of spentTotalBet since the last Reset; getReward scales this value.
		/// </summary>
		private long currentTotalBets;
		/// <summary>
		/// Pieces not yet awarded in the current puzzle. Each award removes one, so no piece
		/// repeats within a puzzle, and an empty list means the puzzle is complete.
		/// </summary>
		private List<string> currentAvailablePieces;

		/// <summary>
		/// Atlas names read from machine settings; getRandomAtlas draws from this list.
		/// </summary>
		private List<string> availablePuzzleAtlases;
		private string currentPuzzleAtlas = string.Empty;

		/// <summary>
		/// Only symbols whose identifier is in this list can receive a piece.
		/// </summary>
		List<string> availableSymbolsToPlacePeice = new List<string>
		{
			"NORMAL_1",
			"NORMAL_2",
			"NORMAL_3",
			"NORMAL_4",
			"NORMAL_5",
			"NORMAL_6",
			"NORMAL_7",
			"NORMAL_8"
		};

		/// <summary>
		/// The atlas list must be assigned before getRandomAtlas runs. The current atlas is still
		/// empty at that point, so the first pick normally draws from the whole list.
		/// </summary>
		public PuzzleSideExperience(MachineSettings machineSettings)
		{
			this.availablePuzzleAtlases = machineSettings.data.sideExperiencesConfiguration.puzzleSideExperienceConfiguration.availablePuzzleAtlases;
			this.currentPuzzleAtlas = this.getRandomAtlas();
			this.resetAvailablePieces();
		}

		public void OnBeforeResultSetOddsGeneration()
		{
	        // Nothing
		}

		public void onApplicationPause(bool isApplicationPaused)
		{
	        // Nothing
		}

	    public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
	    {
	        return false;
	    }

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
			List<WinningSymbolsCombination> specialWins)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
		{
		}

		public void onMachineExit()
		{
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		/// <summary>
		/// Returning the live odds object lets a caller parse odds into the instance that
		/// ModifyResultSetAfterCalculation reads.
		/// </summary>
		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return this.odds;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{

		}

		public bool shoudUseAverageBetNextSpin(){
			return false;
		}

		public long getAverageBetForNextSpin(){
			return 0;
		}

		/// <summary>
		/// Called when we are ending gamble.
		/// </summary>
		/// <param name="gambleWin">Gamble win.</param>
		/// <param name="gambleBet">Gamble bet.</param>
		public void onGambleEnd(long gambleWin, long gambleBet){
		}

		/// <summary>
		/// Should we change the next bet?
		/// </summary>
		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType){
			return false;
		}

		/// <summary>
		/// The new bet the next spin should be.
		/// </summary>
		public long getNewBet(long bet){
			return 0;
		}

		public bool shouldRewardBonus(ResultSet resultSet){
			return false;
		}

		public bool hasFollowUpSpin(){
			return false;
		}

		private string getRandomAtlas()
		{
			List<string> candidateAtlases = new List<string>(this.availablePuzzleAtlases);
			// Drops the current atlas so a new puzzle always changes picture, unless it is the
			// only one. With a single atlas it is kept, so the same picture repeats.
			int indexOfCurrentAtlas = candidateAtlases.IndexOf(this.currentPuzzleAtlas);
			if (indexOfCurrentAtlas != -1 && candidateAtlases.Count > 1)
			{
				candidateAtlases.RemoveAt(indexOfCurrentAtlas);
			}
			// Integer Random.Range excludes its upper bound, giving an index from 0 to Count-1.
			// For example, with three atlases and the current one removed, one of the remaining
			// two is chosen.
			int randomAtlasIndex = Random.Range(0, candidateAtlases.Count);
			return candidateAtlases[randomAtlasIndex];
		}

		private void resetAvailablePieces()
		{
			// A new list of ten piece names is built on every call, so earlier removals never
			// carry over.
			this.currentAvailablePieces = new List<string>()
			{
				"item_01",
				"item_02",
				"item_03",
				"item_04",
				"item_05",
				"item_06",
				"item_07",
				"item_08",
				"item_09",
				"item_10"
			};
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, 
		                                            long spentTotalBet, 
		                                            bool stickyWilds,
		                                            long winAmount, 
		                                            long totalBet, 
		                                            long totalBetWithFeatureTax)
		{
			SymbolsArray symbolArray = resultSet.actualSymbolsArray;
			// The bet is added on every call, including spins that award no piece.
			this.currentTotalBets += spentTotalBet;
			// Integer Random.Range(0, n) returns 0 to n-1, so with the default of 10 the roll
			// succeeds on about one spin in ten.
			if (Random.Range(0, this.odds.chanceToGetPiece) == 0) 
			{
				List<ResultSymbolData> availableSymbols = symbolArray.getResultSymbolsListWithinDimensions();
				// If no symbol has a listed identifier, no piece is awarded this spin, though the
				// completion check below still runs.
				List<ResultSymbolData> normalSymbols = availableSymbols.FindAll((ResultSymbolData symbolData) => {
					return this.availableSymbolsToPlacePeice.Contains(symbolData.itemIdentifier);
				});
				if (normalSymbols.Count > 0)
				{
					int randomNormalIndex = Random.Range(0, normalSymbols.Count);
					ResultSymbolData symbolDataWithPuzzlePiece = normalSymbols[randomNormalIndex];
					// The piece is picked at random and then removed, so the same piece is never
					// awarded twice in one puzzle.
					int randomCurrentAvailablePieceIndex = Random.Range(0, this.currentAvailablePieces.Count);
					string puzzlePiece = this.currentAvailablePieces[randomCurrentAvailablePieceIndex];
					this.currentAvailablePieces.RemoveAt(randomCurrentAvailablePieceIndex);
	                // The symbol records both the piece and the current atlas name.
	                symbolDataWithPuzzlePiece.AddSideExperienceData(new PuzzleSideExperienceSymbolData(puzzlePiece, this.currentPuzzleAtlas));
					AnalyticsManager sharedManager = AnalyticsManager.sharedManager();
					string category = "PUZZLE";
					Dictionary<string, string> parameters = new Dictionary<string, string>();
					parameters.Add("eventType", "GOT_PIECE");
					// The count is taken after removal, so the first award of a puzzle reports 9.
					parameters.Add("piecesLeft", this.currentAvailablePieces.Count.ToString());
					parameters.Add("reward", "0");
					sharedManager.reportEventWithStandardParameters(category, parameters);
				}
				// The completion check runs only on spins that pass the roll. This means the
				// reward result is attached on the same spin that hands out the tenth piece.
				if (this.canCompleteExperience())
				{
					resultSet.AddSideExperienceResultData(new PuzzleSideExperienceResultData(this.getReward()));
				}
			}
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public bool canCompleteExperience()
		{
			// True only once all ten pieces have been awarded.
			if (this.currentAvailablePieces.Count == 0)
			{
				return true;
			}
			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
		}

		public long getReward()
		{
			// Truncates toward zero. For example, 5000 in bets × 0.01 gives 50, and 150 × 0.01 =
			// 1.5 gives 1.
			return (long)((float)this.currentTotalBets * this.odds.totalBetModifier);
		}

		public void Reset()
		{
			// The event is sent before the counters are cleared, so piecesLeft and reward describe
			// the puzzle that just ended.
			AnalyticsManager sharedManager = AnalyticsManager.sharedManager();
			string category = "PUZZLE";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("eventType", "COMPLETE");
			parameters.Add("piecesLeft", this.currentAvailablePieces.Count.ToString());
			parameters.Add("reward", this.getReward().ToString());
			sharedManager.reportEventWithStandardParameters(category, parameters);
			this.currentTotalBets = 0;
			this.resetAvailablePieces();
			// Picked after the pieces reset; getRandomAtlas excludes the current atlas when
			// there are others, so a different picture follows.
			this.currentPuzzleAtlas = this.getRandomAtlas();
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
		{
		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult)
		{
		}

	    public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
	    {
	        // Nothing
	    }
	}
}
