/*
 * Runs a collect-and-reveal side experience over a 5 by 3 grid of blocked cells that persists
 * across spins. Before wins are calculated, every blocked cell's symbol becomes the blocker
 * identifier 14. The calculated line and special wins are then handed in. Afterwards, each fairy
 * symbol (identifier 8) in a line win reveals three cells, a scatter reveals all of them, and the
 * spin's state is added to the result set as result data. Five collected fairies or a scatter
 * award ten free spins. A spin without fairies outside free spins, or the end of free spins,
 * reblocks the grid.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
	/**
	 * @brief Symbol Collect And Reveal is a side experience where in "regular" spins, landing fairy symbols will turn into blocks.
	 * Those blocks can be later raveled by landing more fairy symbols in follow-up spins.
	 * When enough blocks are revealed, a free spin trigger can occur when the side experience is played enough time.
	 */
	public sealed class SymbolCollectAndRevealSideExperience : ISideExperience
	{
		private const int BLOCKED_AREA_WIDTH = 5;
		private const int BLOCKED_AREA_HEIGHT = 3;
		private const int FAIRY_SYMBOLS_TO_COLLECT = 5;
		private const int AMOUNT_OF_FREE_SPINS_TO_GIVE = 10;
		/// <summary>
		/// Ways with every cell open: three symbols on each of five reels gives 3*3*3*3*3 = 243.
		/// </summary>
		private const int DEFAULT_AMOUNT_OF_WAYS = 243;
		/// <summary>
		/// Fairy symbols counted in the current spin; it also drives hasFollowUpSpin and the respin
		/// analytics.
		/// </summary>
		private int amountOfFairySymbolsInSpin;
		/// <summary>
		/// Running total across spins, set back to 0 whenever the grid is reblocked.
		/// </summary>
		private int amountOfOverallFairySymbols;
		private int numberOfWaysAvailable;
		/// <summary>
		/// Copied from currentFreeSpins before calculation; zero while in free spins marks their
		/// end.
		/// </summary>
		private int amountOfFreeSpins;
		private bool shouldGiveFreeSpins;
		private bool isInFreeSpins;
		/// <summary>
		/// True only on the spin that closes free spins; it blocks a follow-up spin and makes
		/// onSpinEnded report that spin as a free spin.
		/// </summary>
		private bool lastFreeSpin;
		/// <summary>
		/// Indexed [reel, row]; true means blocked, and every cell starts blocked.
		/// </summary>
		private bool[,] blockedSymbols =
		{
			{true, true, true},
			{true, true, true},
			{true, true, true},
			{true, true, true},
			{true, true, true}
		};

		private List<WinningSymbolsCombination> m_CurrentWinningLines = new List<WinningSymbolsCombination>();
		private List<WinningSymbolsCombination> m_CurrentSpecialWinningLines = new List<WinningSymbolsCombination>();
		/// <summary>
		/// Each entry is {reel, row, index passed to the reveal}; the same list object goes into
		/// every result data created here.
		/// </summary>
		private List<int[]> m_RevealedBlockIndexesInSpin = new List<int[]>(3);

		/// <summary>
		/// 1 after a scatter win and 0 after free spins end; sent as is_scatter with the
		/// BAR_EMPTIED analytics.
		/// </summary>
		private int experienceWonByScatter;

		public SymbolCollectAndRevealSideExperience(){}

		public void setCompositeActiveMachines(int[] activeMachinesIDs){}
		public bool shouldRewardBonus(ResultSet resultSet){ return false; }
		public bool shoudUseAverageBetNextSpin(){ return false; }
		public long getAverageBetForNextSpin(){ return 0; }
		public bool canCompleteExperience(){ return (amountOfOverallFairySymbols >= FAIRY_SYMBOLS_TO_COLLECT); }
		public bool canCompleteExperienceInCascade(){ return false; }
		public long getReward(){ return 0; }
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false){ }
		public void SetOddsData(List<OddsData> oddsData){}
		public void Reset(){}
		public void OnBeforeResultSetOddsGeneration(){}

		/// <summary>
		/// Blocking is applied before wins are calculated, so blocked cells carry identifier 14
		/// with no secondary symbols during calculation.
		/// </summary>
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins){
			lastFreeSpin = false;
			amountOfFreeSpins = currentFreeSpins;
			for(int reelNumber = 0; reelNumber < BLOCKED_AREA_WIDTH; reelNumber++)
			{
				for(int row = 0; row <BLOCKED_AREA_HEIGHT; row++)
				{
					if(blockedSymbols[reelNumber,row])
					{
						changeSymbolIdentifierToBlocker(resultSet.actualSymbols[reelNumber][row], reelNumber, row);
					}
				}
			}
		}

		/// <summary>
		/// Only stores the lists. This call must come before ModifyResultSetAfterCalculation of the
		/// same spin, which reads them.
		/// </summary>
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,  List<WinningSymbolsCombination> specialWins)
		{
			m_CurrentWinningLines = lineWins;
			m_CurrentSpecialWinningLines = specialWins;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// Cleared each spin so the shared list holds only this spin's reveals; result data
			// from earlier spins points at the same list.
			m_RevealedBlockIndexesInSpin.Clear();
			numberOfWaysAvailable = calculateNumberOfWaysAvailable(resultSet.actualSymbols);
			// While free spins remain, fairies are not collected and the bar is reported as full
			// with zero collected this spin.
			if(isInFreeSpins && amountOfFreeSpins >0)
			{
				resultSet.AddSideExperienceResultData(
					new SymbolCollectAndRevealSideExperienceResultData(numberOfWaysAvailable,0,FAIRY_SYMBOLS_TO_COLLECT,false,m_RevealedBlockIndexesInSpin));
			}
			else if(resultSet.hasScatter)
			{
				// A scatter awards free spins at once: the special-win symbols are tagged, the
				// grid is fully opened, and the bar is reported full.
				shouldGiveFreeSpins = true;
				isInFreeSpins = true;
				experienceWonByScatter = 1;

				foreach (WinningSymbolsCombination lineWin in m_CurrentSpecialWinningLines)
				{
					foreach (Vector2 index in lineWin.winningSymbols)
					{
						resultSet.actualSymbols [(int)index.x] [(int)index.y].AddSideExperienceData (new SymbolCollectAndRevealSideExperienceSymbolData (false, (int)index.x, (int)index.y, OddsData.SYMBOLS.NORMAL_11));					
					}
				}
				unblockAllBlockedSymbols();
				numberOfWaysAvailable = calculateNumberOfWaysAvailable(resultSet.actualSymbols);
				resultSet.AddSideExperienceResultData(
					new SymbolCollectAndRevealSideExperienceResultData(numberOfWaysAvailable,FAIRY_SYMBOLS_TO_COLLECT,FAIRY_SYMBOLS_TO_COLLECT,false,m_RevealedBlockIndexesInSpin));

			}
			else
			{
				// A position counts once even if it sits in several winning lines, and only
				// fairies in open cells or below the grid count.
				List<Vector2> allFairySymbols = new List<Vector2> ();
				amountOfFairySymbolsInSpin = 0;
				foreach(WinningSymbolsCombination lineWin in m_CurrentWinningLines){
					foreach(Vector2 index in lineWin.winningSymbols){
						if(isValidFairySymbol(resultSet.actualSymbols[(int)index.x][(int)index.y],index,allFairySymbols)){
							resultSet.actualSymbols[(int)index.x][(int)index.y].AddSideExperienceData(new SymbolCollectAndRevealSideExperienceSymbolData(false,(int)index.x,(int)index.y,OddsData.SYMBOLS.NORMAL_11));
							amountOfFairySymbolsInSpin++;
							allFairySymbols.Add(index);
						}
					}
				}

				amountOfOverallFairySymbols += amountOfFairySymbolsInSpin;

				bool shouldResetsymbolsToBeBlocked = false;
				if(!isInFreeSpins && amountOfFairySymbolsInSpin >0){
					// Each fairy reveals the next three cells; once every cell is open, the
					// remaining fairies reveal nothing.
					for(int i = 0; i < amountOfFairySymbolsInSpin; i++)
					{
						if(!allblockedSymbolsAreUnblocked())
						{
							openUpSymbolsFromBlockedSymbols(i);
						}
					}

					if(amountOfOverallFairySymbols >= FAIRY_SYMBOLS_TO_COLLECT){
						shouldGiveFreeSpins = true;
						isInFreeSpins = true;
					}
				}	else if (!isInFreeSpins && amountOfFairySymbolsInSpin == 0){

					// A spin without fairies outside free spins empties the bar; analytics is sent
					// only if something had been collected before the grid is reblocked.
					if(amountOfOverallFairySymbols > 0){
						Dictionary<string,string> parameters =new Dictionary<string, string>();
						parameters.Add("is_scatter",experienceWonByScatter.ToString());
						parameters.Add("cnt_symbols",amountOfOverallFairySymbols.ToString());
						MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("BAR_EMPTIED", parameters);

					}
					resetSymbolsToBeBlocked();
					shouldResetsymbolsToBeBlocked = true;
					amountOfOverallFairySymbols = 0;
				}
				else if (isInFreeSpins && amountOfFreeSpins == 0 && !shouldGiveFreeSpins){
					resetSymbolsToBeBlocked();
					shouldResetsymbolsToBeBlocked = true;
					amountOfOverallFairySymbols = 0;
					resultSet.AddSideExperienceResultData(
						new SymbolCollectAndRevealSideExperienceResultData(DEFAULT_AMOUNT_OF_WAYS,amountOfOverallFairySymbols,amountOfOverallFairySymbols,true,m_RevealedBlockIndexesInSpin));	
					isInFreeSpins = false;
					lastFreeSpin = true;
					Dictionary<string,string> parameters =new Dictionary<string, string>();
					parameters.Add("is_scatter",experienceWonByScatter.ToString());
					parameters.Add("cnt_symbols",FAIRY_SYMBOLS_TO_COLLECT.ToString());
					MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("BAR_EMPTIED", parameters);
					experienceWonByScatter=0;
					return;
				}
				// Reached by every path in this branch except the free-spins end above.
				resultSet.AddSideExperienceResultData(
					new SymbolCollectAndRevealSideExperienceResultData(numberOfWaysAvailable,amountOfFairySymbolsInSpin,amountOfOverallFairySymbols,shouldResetsymbolsToBeBlocked,m_RevealedBlockIndexesInSpin));
			}
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public bool hasFollowUpSpin(){
			// A respin follows a collecting spin outside free spins; reaching five fairies sets
			// isInFreeSpins and so stops it.
			return (!isInFreeSpins && amountOfFairySymbolsInSpin > 0 && !lastFreeSpin);
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols){}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols){}

		public bool shouldRewardScatter(ResultSet resultSet){ return shouldGiveFreeSpins; }

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			resultSet.AddSideExperienceResultData(new SymbolCollectAndRevealSideExperienceResultData(DEFAULT_AMOUNT_OF_WAYS,0,0,true, m_RevealedBlockIndexesInSpin));
		}		
		public void OnAddedFreeSpins(int freeSpins){		
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult){}
		public void OnAddBonusToSpinResult(ISpinResult spinresult){}

		public void onSpinEnded(ISpinResult spinResult)
		{
			// The && binds first, so the closing spin counts as FREESPIN on its own; the award
			// flag is cleared whatever was reported.
			if(amountOfFreeSpins >0 && isInFreeSpins || lastFreeSpin){
				MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("SPIN", new Dictionary<string,string>{ {"spin_type","FREESPIN" } } );
			}else if(amountOfFairySymbolsInSpin >0 && !isInFreeSpins){
				MelriRia.AnalyticsManager.sharedManager().reportEventWithStandardParameters("SPIN", new Dictionary<string,string>{ {"spin_type","RESPIN" } } );
			}

			shouldGiveFreeSpins = false;
		}

		public int GetAdditionalFreeSpins(){
			// Returns ten only between the calculation that set shouldGiveFreeSpins and
			// onSpinEnded, so reward queries must come in that window.
			if(shouldGiveFreeSpins){
				return AMOUNT_OF_FREE_SPINS_TO_GIVE;
			}
			return 0;
		}

		public void onMachineExit(){}
		public void onApplicationPause(bool isApplicationPaused){}
		public void onGambleEnd(long gambleWin, long gambleBet){}
		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType){ return false; }

		public long getNewBet(long bet){ return 0; }
		public ISideExperienceOdds getSideExperinceOddsParser(){ return null; }

		// ----------------- Symbol Collect And Reveal Methods --------------------------------
		public void unblockAllBlockedSymbols()
		{
			// Five reveals open all 15 cells of a full grid; any call made after the grid is fully
			// open records nothing.
			for(int i = 0; i < BLOCKED_AREA_WIDTH; i++)
			{
				openUpSymbolsFromBlockedSymbols(i);
			}
		}

		public bool isValidFairySymbol(ResultSymbolData symbolInQuestion, Vector2 winSymbol, List<Vector2> fairySymbols)
		{
			int xIndex = (int)winSymbol.x;
			int yIndex = (int)winSymbol.y;

			// Identifier 8 counts once per position; in rows 0 to 2 its cell must be open, and
			// rows from 3 up always qualify.
			if (symbolInQuestion.symbolIdentifier == 8 && !fairySymbols.Contains (winSymbol))
			{
				if (yIndex < BLOCKED_AREA_HEIGHT && !blockedSymbols [xIndex, yIndex] || yIndex >= BLOCKED_AREA_HEIGHT)
				{
					return true;
				}	
			}
			return false;
		}

		/// <summary>
		/// Counts symbols other than 14 on each reel and multiplies only the non-zero counts, so a
		/// fully blocked reel is skipped instead of zeroing the result. Example: open counts 1, 0,
		/// 3, 3, 3 give 1*3*3*3 = 27.
		/// </summary>
		public int calculateNumberOfWaysAvailable(ResultSymbolData[][] resultSymbols)
		{
			int[] nonBlockedSymbolsPerReel = new int[BLOCKED_AREA_WIDTH];
			int nonBlockedSymbols = 0;
			for(int reels = 0; reels < resultSymbols.Length; reels++)
			{
				for(int symbol = 0; symbol < resultSymbols[reels].Length; symbol++)
				{
					if(resultSymbols[reels][symbol].symbolIdentifier != 14)
					{
						nonBlockedSymbols++;
					}	
				}
				nonBlockedSymbolsPerReel[reels]=nonBlockedSymbols;
				nonBlockedSymbols = 0;
			}
			nonBlockedSymbols = 1;
			foreach(int symbolAmount in nonBlockedSymbolsPerReel)
			{
				if(symbolAmount != 0)
				{
					nonBlockedSymbols *= symbolAmount;
				}
			}
			return nonBlockedSymbols;
		}

		public void changeSymbolIdentifierToBlocker(ResultSymbolData symbolTurnedToBlock, int row, int col)
		{
			symbolTurnedToBlock.symbolIdentifier = 14;	
			symbolTurnedToBlock._secondarySymbols = new List<OddsData.SYMBOLS>();
		}

		public void resetSymbolsToBeBlocked(){
			for (int x = 0; x < BLOCKED_AREA_WIDTH; x++) {
				for (int y = 0; y < BLOCKED_AREA_HEIGHT; y++) {
					blockedSymbols [x, y] = true;
				}
			}
		}

		public bool allblockedSymbolsAreUnblocked()
		{
			// Stops at the first blocked cell; the result is true only when no cell in the grid is
			// blocked.
			bool areAllOpen=true;
			for(int x = 0; x < BLOCKED_AREA_WIDTH && areAllOpen != false; x++)
			{
				for(int y = 0; y < BLOCKED_AREA_HEIGHT; y++)
				{
					if(blockedSymbols[x,y])
					{
						areAllOpen = false;
						break;
					}	
				}
			}
			return areAllOpen;
		}

		public void openUpSymbolsFromBlockedSymbols(int symbolIndex)
		{
			// Picks the lowest reel that still has a blocked cell and, within it, the highest
			// blocked row, then opens that cell and the cells offset by (+1,+1) and (+2,+2), with
			// two corner cases. From a full grid, five calls open (0,2),(0,1),(1,2); then
			// (0,0),(1,1),(2,2); then (1,0),(2,1),(3,2); then (2,0),(3,1),(4,2); then
			// (3,0),(4,0),(4,1), covering all 15 cells.
			int newSymbolRowIndex = 0;
			int newSymbolColIndex = 0;
			bool needsReward = false;

			for(int x = 0; x < BLOCKED_AREA_WIDTH && !needsReward; x++){
				for(int y = BLOCKED_AREA_HEIGHT-1; y >=0 ; y--){
					if(blockedSymbols[x,y])
					{
						newSymbolRowIndex = x;
						newSymbolColIndex = y;
						needsReward = true;
						break;
					}
				}
			}

			// Nothing is blocked, so no cells are opened and nothing is recorded.
			if(!needsReward)
				return;

			int[] middleSymbol = { newSymbolRowIndex, newSymbolColIndex };
			int[] sideSymbol1 =  { newSymbolRowIndex+1, newSymbolColIndex+1 };
			int[] sideSymbol2 =  {newSymbolRowIndex+2, newSymbolColIndex+2 };

			if (newSymbolRowIndex == 0 && newSymbolColIndex == 2) {
				sideSymbol1 [0] = newSymbolRowIndex;
				sideSymbol1 [1] = newSymbolColIndex-1;
				sideSymbol2 [0] = newSymbolRowIndex+1;
				sideSymbol2 [1] = newSymbolColIndex;
			} else if (newSymbolRowIndex == 3 && newSymbolColIndex == 0) {
				sideSymbol1 [0] = newSymbolRowIndex+1;
				sideSymbol1 [1] = newSymbolColIndex;
				sideSymbol2 [0] = newSymbolRowIndex+1;
				sideSymbol2 [1] = newSymbolColIndex+1;
			}

			blockedSymbols[middleSymbol[0], middleSymbol[1]] = false;
			blockedSymbols[sideSymbol1[0], sideSymbol1[1]] = false;
			blockedSymbols[sideSymbol2[0], sideSymbol2[1]] = false;
			// Each of the three opened cells is recorded with the caller's index.
			m_RevealedBlockIndexesInSpin.Add(new int[] { middleSymbol[0], middleSymbol[1], symbolIndex });
			m_RevealedBlockIndexesInSpin.Add(new int[] { sideSymbol1[0], sideSymbol1[1], symbolIndex });
			m_RevealedBlockIndexesInSpin.Add(new int[] { sideSymbol2[0], sideSymbol2[1], symbolIndex });
		}
	}

	/// <summary>
	/// Per-spin snapshot of the ways, the fairies from this spin and overall, the reset flag and
	/// the revealed cells, added to the result set by the experience.
	/// </summary>
	public sealed class SymbolCollectAndRevealSideExperienceResultData : ISideExperienceResultData
	{
		public SymbolCollectAndRevealSideExperienceResultData(int waysAmount,
			int fairySymbolsFromThisSpin, int overallFairySymbols, bool didReset, List<int[]> revealedIndexes){
				amountOfWays = waysAmount;
				amountOfFairySymbolsThisSpin = fairySymbolsFromThisSpin;
				amountOfOverallFairySymbols = overallFairySymbols;
				this.didReset = didReset;
				this.revealedIndexes = revealedIndexes;
		}

		public int amountOfWays { get; set; }
		public int amountOfFairySymbolsThisSpin { get; set; }
		public int amountOfOverallFairySymbols { get; set; }
		public bool didReset { get; private set; }
		/// <summary>
		/// This is the same list object that the experience clears at the start of each
		/// calculation.
		/// </summary>
		public List<int[]> revealedIndexes { get; private set; }
		public SideExperienceDataType type{get{ return SideExperienceDataType.SYMBOLCOLLECTANDREVEAL_DATA; }}
	}

	/**
	 * @brief Data for each fairy symbol from the same type that will be converted into a block.
	 */
	public sealed class SymbolCollectAndRevealSideExperienceSymbolData : ISideExperienceSymbolData
	{
		/// <summary>
		/// Every construction in this file passes false and OddsData.SYMBOLS.NORMAL_11; row holds
		/// the reel index and col the row index of the tagged symbol.
		/// </summary>
		public SymbolCollectAndRevealSideExperienceSymbolData(bool shouldRevealSymbol, int row, int col, OddsData.SYMBOLS identifier){
			shouldSymbolBeRevealed = shouldRevealSymbol;
			this.row = row;
			this.col = col;
			this.identifier = identifier;
		}

		public bool shouldSymbolBeRevealed { get; private set; }
		public int row { get; private set; }
		public int col { get; private set; }
		public OddsData.SYMBOLS identifier { get; private set; }
		public SideExperienceDataType type{get{ return SideExperienceDataType.SYMBOLCOLLECTANDREVEAL_DATA; }}
	}
}
