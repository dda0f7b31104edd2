using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SymbolSwappingSideExperience : ISideExperience
	{
		/// <summary>
		/// These dummy values are only used to learn whether the result contains a scatter, not to
		/// compute payouts.
		/// </summary>
		private const int LINES_FOR_DUMMY_RESULT_CALC = 25;
		private const int JACKPOT_FOR_DUMMY_RESULT_CALC = 1;
		private const int BET_FOR_DUMMY_RESULT_CALC = 1;
		/// <summary>
		/// Example: with symbolSwappingOdds of 0.2, a singular swap on respins runs with a chance
		/// of 0.34.
		/// </summary>
		private const float ODDS_MULTIPLIER_FOR_SINGULAR = 1.7f;
		private ResultSymbolData[][] resultSymbols;
		private SpinResultsCalcualtor calculator;
		private bool shouldDisableExperience;
		private List<string> machineNormalSymbolsAsStrings = new List<string>();
		private MachineSettings machineSettings;
		private SideExperiencesConfiguration sideExperienceConfig;
		private int respinCounter;
		private SymbolSwappingSideExperienceOdds odds;
		private SymbolsGenerator symbolGenerator;
		private int columns;
		private int rows;
		private bool isInFreespins;
		private bool isInRespins;
		private string singularSymbolToChange;
		SymbolDimensions[] machineNormalSymbols;
		SymbolSwappingConfiguration symbolSwapConfig;
		e_swappingMethod stateToCheck;

		public SymbolSwappingSideExperience(SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings, ISymbolsGenerator symbolsGenerator)
		{
			odds = new SymbolSwappingSideExperienceOdds(machineSettings);
			symbolSwapConfig = machineSettings.data.sideExperiencesConfiguration.symbolSwappingConfiguration;
			symbolGenerator = (SymbolsGenerator)symbolsGenerator;
			calculator = resultCalculator;
			this.machineSettings = machineSettings;
			sideExperienceConfig = machineSettings.data.sideExperiencesConfiguration;
			singularSymbolToChange = symbolSwapConfig.singularSymbolToChange;
			respinCounter = 0;

			//get a list of all normal symbols string, sed for neighbor checking and such
			machineNormalSymbols = machineSettings.HEIGHT_CONFIGURATION.regularSymbols;
			// This list is shared across calls and getSymbolToSwapTo removes entries from it, so
			// exclusions persist for this instance's lifetime.
			for (int i = 0; i < machineNormalSymbols.Length; i++)
			{
				machineNormalSymbolsAsStrings.Add(machineNormalSymbols[i].itemIdentifier);
			}
		}

		#region ISideExperience

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public void OnBeforeResultSetOddsGeneration()
		{

		}

		public void onApplicationPause(bool isApplicationPaused)
		{
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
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
			return 0;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		/// <summary>
		/// Is called when the MachineRoot is constructed and the SpinResultsCalulator is created
		/// so the SideExperiences can get the results curator to change stuff.
		/// </summary>
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
		{
		}

		/// <summary>
		/// Is called when after the spin that has triggered the side experince instance has ended
		/// </summary>
		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		//this can be done to allow hardcoding of the resultset
		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		#endregion

		/// <summary>
		/// In the result calculator, the modify result set functions gets called a second time if the spinresult is recalculated,
		/// and thus, we need to reset the experience when we calculate a new result.
		/// </summary>
		public void Reset()
		{
		}
			
		#region ISymbolResultCalculator

		/// <summary>
		/// This function is an important ingredient to the cascading system. 
		/// It runs on every cascade resulting symbols from the server. But, the cascaded symbols
		/// need to first go through the relevant display layers. This leaves unaffected, uncascaded symbols in limbo.
		/// These symbols need to be changed in some way so the client and server view of the symbols will be harmonized.
		/// It is called before the symbols are ever displayed to the user so this function decides what symbols will
		/// actually show as a result of the cascade. This is used to allow a Menhir side experience, 
		/// with something like new wild with locked sprite on reels, that will not actually cascade.
		/// </summary>
		/// <param name="resultSet">Result set.</param>
		/// <param name="cascadedSymbols">Cascaded symbols.</param>
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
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

		// this function gets called if you are exiting the machine gracefully through some machine launcher. It should destroy all objects needed for the reentry
		public void onMachineExit()
		{

		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}

		public long getNewBet(long bet)
		{
			return 0;
		}

		//this is only done in composite spins, this is a hook to allow the side experience to know what machines are run in the composite so if needed, 
		//it can build new odds and stuff
		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
		}

		//this function returns weather or not the side experince should use the last spin bet or the average of the bets
		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}

		//this function is called if shoudUseAverageBetNextSpin returned true on previous spin
		public long getAverageBetForNextSpin()
		{
			return 0;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return odds;
		}

		#endregion

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// All three flags are reset on every spin, so each spin's state is computed fresh
			// before ModifyResultSetAfterCalculation reads it.
			shouldDisableExperience = false;
			isInRespins = false;
			isInFreespins = false;

			bool hasScatter = calculator.calculate(resultSet, BET_FOR_DUMMY_RESULT_CALC, LINES_FOR_DUMMY_RESULT_CALC, 0, machineSettings.data.winThresholdConfiguration, new Jackpot(JACKPOT_FOR_DUMMY_RESULT_CALC, JACKPOT_FOR_DUMMY_RESULT_CALC, 1),resultSet.SackWin).hasScatter;

			////if in freespins or the result contains scatter
			if (inFreeSpins || hasScatter)
			{
				if (sideExperienceConfig.hasStickySymbolsSideExperience && sideExperienceConfig.runStickyOnScatters)
				{
					shouldDisableExperience = true;
				}
				// A scatter counts as free spins here, so swappingScatterType applies to it as
				// well.
				isInFreespins = true;
			}

			//if has respin or has previous respins
			if (resultSet.hasRespin || respinCounter > 0)
			{
				if (resultSet.hasRespin)
				{
					// Example: a respin sets the counter to 2 and it drops to 1 here. The next
					// spin drops it to 0, so two spins in a row are treated as respins.
					respinCounter = 2; //after a respin, two respins will follow, respinCounter counts the number of respins that need to follow
				}
				respinCounter--;
				isInRespins = true;
			}

			//check if no swapping is allowed per circumstances
			if ((isInRespins && symbolSwapConfig.swappingRespinType.Equals(e_swappingMethod.NONE)) ||
			    (isInFreespins && symbolSwapConfig.swappingScatterType.Equals(e_swappingMethod.NONE)))
			{
				shouldDisableExperience = true;
			}
		}




		//returns symbol to swap symbols to
		private string getSymbolToSwapTo(bool shouldExcludeSymbols = false)
		{
			//if i should exculde symbols, let me get rid of them from the list
			if (shouldExcludeSymbols)
			{
				string[] symbolsToExclude = symbolSwapConfig.symbolsToExcludeFromSingularTransition;
				for (int i = 0; i < symbolsToExclude.Length; i++)
				{
						// Remove deletes one occurrence of each excluded name, permanently, from
						// the shared list.
						machineNormalSymbolsAsStrings.Remove(symbolsToExclude[i]);
				}
			}
			// If every symbol has been excluded, the list is empty and indexing throws.
			return machineNormalSymbolsAsStrings[UnityEngine.Random.Range(0, machineNormalSymbolsAsStrings.Count)];
		}

		/// <summary>
		/// Spesific calculator for the c914 almost type of experience.
		/// This function returns which symbols are relevant for this experience, should there be one
		/// </summary>
		/// <returns>The symbols for almost experience.</returns>
		/// <param name="resultSet">Result set.</param>
		private ResultSymbolData[] getSymbolsForAlmostExperience(ResultSet resultSet)
		{
			int pivot = 1;
			int firstColumn = 0;
			int firstColumnIndex = 0;
			int secondPivot = 2;

			// Despite its name, this is the number of symbols in the first column of
			// actualSymbols.
			int numberOfReels = resultSet.actualSymbols[firstColumnIndex].Length;
			string[] symbolArray = new string[numberOfReels];
			bool isUniform = true;
			// Visible rows only. This depends on rows having been set by
			// ModifyResultSetAfterCalculation before this call.
			int numberOfRows = rows - 1; // the rows-1 because i only apply to visible rows
			for (int i = 0; i < symbolArray.Length; i++)
			{
				string id = resultSet.actualSymbols[0/*For now only for base game resultset*/][i].itemIdentifier;
				symbolArray[i] = id;
			}

			//Check if the last five symbols are the same and let it through
			int lastColumn = symbolArray.Length - 1;
			int secondToLastColumn = lastColumn - pivot;
			// The first pass compares indices 0 to lastColumn-1, and the last entry must differ
			// from them. Example: A A A A B.
			for (int i = pivot; i < lastColumn; i++)
			{
				string currentSymbol = symbolArray[i];
				string previousSymbol = symbolArray[i - 1];

				//are they not equal?
				if (!currentSymbol.Equals(previousSymbol))
				{
					//no uniformity , return null
					isUniform = false;
				}

			}

			if (isUniform)
			{
				//equality was found so now check if the first symbol is different from second to fit x x x x xx pattern
				if (symbolArray[lastColumn].Equals(symbolArray[secondToLastColumn]))
				{
					// An all-equal array is rejected here, so only the "almost" patterns pass.
					return null; //if they are equal return null, only if there is difference, accept
				}

				//I found equality. Lets build the symbol data for constant value only, which is the value in the first reel
				ResultSymbolData[] symbolsForExperience = new ResultSymbolData[numberOfRows];
				for (int i = 0; i < numberOfRows; i++)
				{
					ResultSymbolData symbol = resultSymbols[firstColumn][i];
					symbolsForExperience[i] = symbol;
				}
				return symbolsForExperience;
			}

			//ok, now check opposite direction
			isUniform = true;
			// The second pass requires indices 1 to last to be equal while index 0 differs.
			// Example: B A A A A.
			for (int i = secondPivot; i < symbolArray.Length; i++)
			{
				string currentSymbol = symbolArray[i];
				string previousSymbol = symbolArray[i - 1];

				//are they not equal?
				if (!currentSymbol.Equals(previousSymbol))
				{
					//no uniformity , return null
					isUniform = false;
				}
			}

			if (isUniform)
			{
				//equality was found so now check if the first symbol is different from second to fit x xx x x x pattern
				if (symbolArray[0].Equals(symbolArray[pivot]))
				{
					return null; //if they are equal return null, only if there is difference, accept
				}

				//I found equality. Lets build the symbol data, start at pivot since i want to start from the first reel
				ResultSymbolData[] symbolsForExperience = new ResultSymbolData[numberOfRows];
				// Entries 1 to numberOfReels-1 fill slots 0 upward. This needs numberOfReels-1 to
				// be no more than numberOfRows.
				for (int i = pivot; i < numberOfReels; i++)
				{
					ResultSymbolData symbol = resultSymbols[firstColumn][i];
					symbolsForExperience[i - 1] = symbol; //-1 to reset back to zero
				}
				return symbolsForExperience;
			}
			return null;
		}

		private void addDataPacksForChangedSymbols(string identifier)
		{
			// Every symbol in the grid whose identifier matches is marked, not only the symbols of
			// the pattern.
			for (int j = 0; j < resultSymbols[0].Length; j++)
			{
				for (int i = 0; i < resultSymbols.Length; i++)
				{
					//now add side experience data to the chosen symbols
					ResultSymbolData symbol = resultSymbols[i][j];

						if (symbol.itemIdentifier.Equals(identifier))
						{
							symbol.AddSideExperienceData(new SymbolSwappingSideExperienceSymbolData(
								true,
								symbol.itemIdentifier,
								symbol.symbolIdentifier,
								e_swappingMethod.UNIFORM
							));
						}

				}
			}

		}

		/// <summary>
		/// Runs the non uniform symbol swap.
		/// if equal to rows, change a line and determine which line goes according to current state
		/// </summary>
		/// <param name="numberOfSymbolsToChange">Number of symbols to change.</param>
		private void runNonUniformSymbolSwap(int numberOfSymbolsToChange)
		{
				// A full visible line happens only 75% of the time. In the other 25%, nothing is
				// marked, because the else branch is not reached.
				if (numberOfSymbolsToChange == rows - 1)
				{
					float randomNumber = UnityEngine.Random.Range(0f, 1f);
					if (randomNumber >= 0.25f)
					{
						// A coin flip chooses indices 0 to rows-2 or 1 to rows-1, which are the
						// two runs of rows-1 that avoid one hidden end.
						if (UnityEngine.Random.Range(0, 2) == 1)
						{
							for (int i = 0; i < rows - 1 /*get the number of rows, minus the hidden one*/; i++)
							{
								resultSymbols[0][i].AddSideExperienceData(new SymbolSwappingSideExperienceSymbolData(
									true,
									resultSymbols[0][i].itemIdentifier,
									resultSymbols[0][i].symbolIdentifier,
									e_swappingMethod.NON_UNIFORM
								));
							}
						}
						else
						{
							for (int i = 1; i < rows /*start from 1 for the second reel and skip beyond the end to avoide hidden reel*/; i++)
							{
								resultSymbols[0][i].AddSideExperienceData(new SymbolSwappingSideExperienceSymbolData(
									true,
									resultSymbols[0][i].itemIdentifier,
									resultSymbols[0][i].symbolIdentifier,
									e_swappingMethod.NON_UNIFORM
								));
							}
						}
						return;
					}
				}
				else
				{
					for (int i = 0; i < numberOfSymbolsToChange; i++)
					{
						bool shouldSkip = false;

						// A random pick that hits an already marked symbol is skipped rather than
						// retried, so fewer than the requested number may be marked.
						int randomColumn = UnityEngine.Random.Range(0, columns);
						int randomRow = UnityEngine.Random.Range(0, rows);

						foreach (ISideExperienceSymbolData sideExpSymbol in resultSymbols[randomColumn][randomRow].sideExperiences)
						{
							if (sideExpSymbol.type.Equals(SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE))
							{
								shouldSkip = true;
							}
						}

						//if the symbol already contains a swap, try again
						if (shouldSkip)
						{
							continue;
						}

						resultSymbols[randomColumn][randomRow].AddSideExperienceData(new SymbolSwappingSideExperienceSymbolData(
							true,
							resultSymbols[randomColumn][randomRow].itemIdentifier,
							resultSymbols[randomColumn][randomRow].symbolIdentifier,
							e_swappingMethod.NON_UNIFORM
						));
					}
				}
		}

		/// <summary>
		/// Runs the singular symbol swap and applies it to the sticky symbols if existist to check for size. 
		/// if it says no swap, then no swap, else, we continue with existing logic
		/// </summary>
		private void runSingularSymbolSwap()
		{
			// Singular swaps only happen on symbols marked as becoming sticky, so without the
			// sticky experience this does nothing.
			if (sideExperienceConfig.hasStickySymbolsSideExperience)
			{
				for (int i = 0; i < resultSymbols[0].Length; i++)
				{
					for (int j = 0; j < resultSymbols.Length; j++)
					{
						//now add side experience data to the chosen symbols
						ResultSymbolData symbol = resultSymbols[j][i];

						OddsData.SYMBOLS symbolIdentifier = (OddsData.SYMBOLS)symbol.symbolIdentifier;
						// The symbol is matched by its enum name against the configured
						// singularSymbolToChange string.
						if (symbolIdentifier.ToString().Equals(singularSymbolToChange))
						{
							foreach (ISideExperienceSymbolData existingExperinceData in symbol.sideExperiences)
							{
								if (existingExperinceData.type.Equals(SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE))
								{
									StickySymbolsSideExperienceSymbolData existingStickyExpericeData = (StickySymbolsSideExperienceSymbolData)existingExperinceData;

									//if no change is allowed for the sticky symbol in this case, let us not swap.
									if (existingStickyExpericeData.shouldBecomeSticky)
									{

										bool shouldSwap = false;

										SymbolSwappingSideExperienceSymbolData symbolSwappingData = new SymbolSwappingSideExperienceSymbolData(
											true,
											resultSymbols[j][i].itemIdentifier,
											resultSymbols[j][i].symbolIdentifier,
											e_swappingMethod.SINGULAR
										);

										//lets set the singular symbol to turn to.
										//there is a chance that the singular symbol will be restriced in picking.
										string singularSymbolToTurnTo = getSymbolToSwapTo(true);
										symbolSwappingData.setSingularSymbolToTurnTo(singularSymbolToTurnTo);


										// If the sticky name matches an added symbol, it returns
										// to that symbol's identifier. Otherwise it returns to the
										// sticky name itself.
										foreach (SymbolDimensions addedSymbol in machineSettings.data.heightConfiguration.addedSymbols)
										{
											if (addedSymbol.itemIdentifier.Equals(existingStickyExpericeData.symbolName)) 
											{
													symbolSwappingData.setSymbolToGoBackToAfterTransition(addedSymbol.symbolIdentifier.ToString());
												shouldSwap = true;
												break;
											}
										}
										if (!shouldSwap) 
										{
											symbolSwappingData.setSymbolToGoBackToAfterTransition(existingStickyExpericeData.symbolName);
										}

										symbol.AddSideExperienceData(symbolSwappingData);


										//lets get out
										return;
									}


								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs the uniform symbol swap.
		/// </summary>
		private void runUniformSymbolSwap(ResultSet resultSet)
		{
			ResultSymbolData[] almostSymbolsExperienceArray = getSymbolsForAlmostExperience(resultSet);
			if (almostSymbolsExperienceArray != null)
			{
				string identifier = almostSymbolsExperienceArray[0].itemIdentifier; //get the name of the swapping symbol
				addDataPacksForChangedSymbols(identifier);

				return; //exit
			}

			bool isSymbolsArrayUniform = true;
			// This is the count minus one, so that [i + 1] stays within bounds.
			int numberOfSymbols = resultSet.actualSymbols[0].Length - 1;
			//first check if the symbols after result are uniform and ignore if they are
			for (int i = 0; i < numberOfSymbols; i++)
			{
				if (!resultSet.actualSymbols[0][i].itemIdentifier.Equals(resultSet.actualSymbols[0][i + 1].itemIdentifier))
				{
					isSymbolsArrayUniform = false;
				}
			}

			// A fully uniform first column gets no uniform swap.
			if (isSymbolsArrayUniform)
			{
				return;
			}

			//choose a random symbol to change
			string symbolToChange = getSymbolToSwapTo();
			addDataPacksForChangedSymbols(symbolToChange);
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// Respins take priority over free spins, which take priority over the normal type.
			if (isInRespins)
			{
				stateToCheck = symbolSwapConfig.swappingRespinType;
			}
			else if (isInFreespins)
			{
				stateToCheck = symbolSwapConfig.swappingScatterType;
			}
			else
			{
				stateToCheck = symbolSwapConfig.swappingNormalType;
			}

			// The random roll happens before the disable flag is checked, so a random number is
			// drawn on every spin.
			if (shouldExperienceRun() && !shouldDisableExperience)
			{
				//we can safely assume that reed 1 is visible, reel 0 is invisible, 1-reel-count-1 is visible and reel count is invisible
				resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

				// This draw happens before columns and rows are set, but it does not depend on
				// them.
				int numberOfSymbolsToChange = getNumberOfSymbolsToSwap();
				columns = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length;
				rows = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length;

				switch (stateToCheck)
				{
					case e_swappingMethod.NONE:
						return;
					
					case e_swappingMethod.NON_UNIFORM:
						//there is only one spin in respins so the result in this case is the final result. No need to check again somewhere else
						runNonUniformSymbolSwap(numberOfSymbolsToChange)
						;
						break;

					case e_swappingMethod.SINGULAR:
						runSingularSymbolSwap();
						break;

					case e_swappingMethod.UNIFORM:
						runUniformSymbolSwap(resultSet);
						break;

					default:
						break;

				}
			}
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		private bool shouldExperienceRun()
		{
			//some hardcoding required to handle the increase of odds in singular on respins
			if (stateToCheck.Equals(e_swappingMethod.SINGULAR) && isInRespins)
			{
				// Values above 1 are possible after multiplying and just mean the experience
				// always runs.
				return (UnityEngine.Random.Range(0f, 1f) <= odds.symbolSwappingOdds * ODDS_MULTIPLIER_FOR_SINGULAR) ? true : false;
			}
			else
			{
				return (UnityEngine.Random.Range(0f, 1f) <= odds.symbolSwappingOdds) ? true : false;
			}
		}

		private int getSymbolIdentifierFromItemIdentifier(string itemIdentifier)
		{

			foreach (OddsData.SYMBOLS symbolEntry in Enum.GetValues(typeof(OddsData.SYMBOLS)))
			{
				if (symbolEntry.ToString().Equals(itemIdentifier))
				{
					return (int)symbolEntry;
				}

			}
			return -1;
		}

		/// <summary>
		/// Gets the number of symbols to swap.
		/// </summary>
		/// <returns>The number of symbols to swap.</returns>
		private int getNumberOfSymbolsToSwap()
		{
			int valueSum = 0;

			//sum all the numbers that represent the number of normal opdds per reel number 
			for (int i = 0; i < odds.oddsPerNumberOfSymbols.Length; i++)
			{
				valueSum += odds.oddsPerNumberOfSymbols[i];
			}

			//choose a random number from 1 to valueSum, notice the oddsofreel arr does not have the base value
			int randomNumber = UnityEngine.Random.Range(1, valueSum + 1);

			for (int i = 0; i < odds.oddsPerNumberOfSymbols.Length; i++)
			{
				randomNumber -= odds.oddsPerNumberOfSymbols[i];
				if (randomNumber <= 0)
				{
					// found a match
					return i + 1; //notice we are returning the reel number +1 because we didnt take one as a base value in the oddsOfReels odds type. This means that a value 1 returned from odds is reel 2, which needs to reset to zero, but then requires +1
				}
			}
			// This is reached only when the weights sum to 0 or less.
			return 1; //dont break the game in random thingies when you exit
		}



		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}
	}
}
