/*
 * Works out the payout of one slot-machine spin from a ResultSet of reel symbols and records it in
 * a SpinResult. calculate first scores the special symbols (mystery box, bonus, jackpot, scatter)
 * by counting them across the reels and reading the paytable. It then scores the regular symbols
 * in one of three modes: MATCH_ANY runs through calcMatches, WAYS runs through
 * spinWaysCalculation, calcLinesWithFirstSymbol and getNumOfSymbolMatch, and any other mode walks
 * paylines. Last, it sets the flying sack amount and sorts the win into a big-win tier through
 * setBigWinTypeInSpinResult and setBigWinAccordingToRatio. Later bonus, flying sack or
 * side-experience wins come in through the Add methods, which run that tiering again on the same
 * result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using MelriRia;
using TinyJSON;

/// <summary>
/// Holds the paytable, the symbol-height configuration and the machine shape that every calculation
/// reads. Only the public constructor sets the height and continuous-win settings that calculate
/// uses.
/// </summary>
public class SpinResultsCalcualtor
{
    /// <summary>
    /// Can be swapped between spins through setPayTable; every paytable lookup in calculate and its
    /// helpers reads this field.
    /// </summary>
    private IPayTable payTable;
    private BonusScoreGenerator bonusScoreGenerator;
    /// <summary>
    /// Created only when the bonus configuration asks for fixed-option bonuses; generateBonus reads
    /// it only in that case.
    /// </summary>
    private FixedOptionBonusScoreGenerator fixedOptionBonusScoreGenerator;
    private LineDefinitions lineDefintions;
    /// <summary>
    /// Holds the four special symbol ids as ints. The foreach in calculate visits them in insertion
    /// order, and calcMatches uses the list to end and reset runs.
    /// </summary>
    private List<int> specailSymbols;
    private MachineTableDimensions machineDimensions;
    private BonusConfiguration bonusConfig;
    private CalculationType calculationType;
    /// <summary>
    /// When true, symbols listed in symbolsForContinuousWin are counted only across an unbroken
    /// stretch of reels starting from the first reel.
    /// </summary>
    private bool useContinousSpecialSymbolWin;
    private List<OddsData.SYMBOLS> symbolsForContinuousWin;
    /// <summary>
    /// Maps an item identifier to its SymbolDimensions. The height and NumOfSymbols values it
    /// returns turn a tall symbol into more than one counted symbol.
    /// </summary>
    private HeightConfiguration m_HeightConfiguration;
    private CurrencyType m_CurrencyType;
    /// <summary>
    /// When true, a tall special symbol that spans several rows of a reel counts as one item
    /// instead of once per row.
    /// </summary>
    private bool m_CalculateTallSpecialSymbolsAsSingleSymbol;
    /// <summary>
    /// Each counted special symbol of this type adds one to spinResult.buildUpSymbolPerReel for its
    /// reel.
    /// </summary>
    private OddsData.SYMBOLS m_BuildUpSymbol;

    /// <summary>
    /// Stays true when the private constructor is used directly; the public constructor overwrites
    /// it.
    /// </summary>
    private bool limitSpecialSymbolToOneReel = true;

    /// <summary>
    /// Shared setup that the public constructor chains to. It leaves the height configuration and
    /// continuous-win settings unset, so calculate needs the public constructor's values before it
    /// can run.
    /// </summary>
    private SpinResultsCalcualtor(IPayTable paytable, int lowestBonusDenomination, BonusConfiguration bonusConfig,
        MachineTableDimensions machineDimensions, MachineTableType machineTableType,
        CalculationType calculationType = CalculationType.LINES, CurrencyType currencyType = CurrencyType.COINS)
    {
        payTable = paytable;
        this.bonusConfig = bonusConfig;
        this.calculationType = calculationType;
        lineDefintions = new LineDefinitions(machineTableType);
        // The insertion order below is the order in which calculate evaluates the special symbols
        // for a spin.
        specailSymbols = new List<int>();
        specailSymbols.Add((int) OddsData.SYMBOLS.MYSTERY_BOX); // mystery box
        specailSymbols.Add((int) OddsData.SYMBOLS.BONUS); // bonus
        specailSymbols.Add((int) OddsData.SYMBOLS.JACKPOT); // jackpot
        specailSymbols.Add((int) OddsData.SYMBOLS.SCATTER); // scatter

        bonusScoreGenerator = new BonusScoreGenerator(lowestBonusDenomination, this.bonusConfig.minBonusValue,
            this.bonusConfig.maxBonusValue);

        // Without this generator, generateBonus cannot take its fixed-option branch, so the
        // configuration flag and the generator must agree.
        if (this.bonusConfig.fixedOptionBonus)
        {
            fixedOptionBonusScoreGenerator = new FixedOptionBonusScoreGenerator(this.bonusConfig.fixedOptionBonusType);
        }
        m_CurrencyType = currencyType;
        this.machineDimensions = machineDimensions;
    }

    /// <summary>
    /// Public entry point; after the shared setup it stores the special-symbol counting options and
    /// the height configuration used by every counting path.
    /// </summary>
    public SpinResultsCalcualtor(IPayTable paytable, int lowestBonusDenomination, BonusConfiguration bonusConfig,
        MachineTableDimensions machineDimensions, MachineTableType machineTableType,
        bool limitSpecialSymbolToOneReel, bool useContinousSpecialSymbolWin, 
        bool calculateTallSpecialSymbolsAsSingleSymbol, 
        HeightConfiguration heightConfiguration, OddsData.SYMBOLS buildUpSmyobol, List <OddsData.SYMBOLS> symbolsForContinuousWin,CalculationType calculationType = CalculationType.LINES, CurrencyType currencyType = CurrencyType.COINS) 
        :this(paytable,lowestBonusDenomination,bonusConfig,
            machineDimensions,machineTableType,
            calculationType,currencyType)
    {
        this.limitSpecialSymbolToOneReel = limitSpecialSymbolToOneReel;
        this.useContinousSpecialSymbolWin = useContinousSpecialSymbolWin;
        this.symbolsForContinuousWin = symbolsForContinuousWin;
        m_HeightConfiguration = heightConfiguration;
        m_CalculateTallSpecialSymbolsAsSingleSymbol = calculateTallSpecialSymbolsAsSingleSymbol;
        m_BuildUpSymbol = buildUpSmyobol;
    }


    /// <summary>
    /// Only later calls see the new table; SpinResults already returned keep the thresholds they
    /// copied. The bonus generators are not rebuilt.
    /// </summary>
    public void setPayTable(IPayTable newPayTable)
    {
        payTable = newPayTable;
    }

    /// <summary>
    /// Same as the full overload with useSpecialWins set to true, so special symbols are always
    /// scored through this entry.
    /// </summary>
    public SpinResult calculate(ResultSet resultSet, long bet, int numberOfLines, double featureTaxPercentage,
        WinThresholdConfiguration winThresholdConfig, IJackpot jackpot, FlyingSackGenerator.SackWin sackWin)
    {
        return calculate(resultSet,bet,numberOfLines,featureTaxPercentage,winThresholdConfig,jackpot,sackWin,true);
    }

    /// <summary>
    /// Builds a BonusResult from whichever generator the configuration selected. In fixed-option
    /// mode the score, result data and report parameters are read before Reset is called on the
    /// generator.
    /// </summary>
    public BonusResult generateBonus()
    {
        BonusResult result = new BonusResult();

        if (!bonusConfig.fixedOptionBonus)
        {
            result.bonusScore = bonusScoreGenerator.GenerateBonusScore();
        }
        else
        {
            result.bonusScore = fixedOptionBonusScoreGenerator.GenerateBonusScore();
            result.bonusResultData = fixedOptionBonusScoreGenerator.getBonusResultData();
            result.reportParameters = fixedOptionBonusScoreGenerator.getBonusReportParameters();
            fixedOptionBonusScoreGenerator.Reset();
        }
        // When calculate generates a bonus from bonus symbols, it overwrites this multiplier with
        // the paytable amount for the symbol count.
        result.bonusMultiplier = 1; // now set by paytable value with id 1
        
        return result;
    }

    /// <summary>
    /// Main scoring routine. Special-symbol wins are added first when useSpecialWins is true, then
    /// the regular wins for the configured calculation type, then the flying sack fields and the
    /// big-win tier. The bonus score is stored but not added to winAmount here;
    /// AddBonusScoreToWinResult does that later.
    /// </summary>
    public SpinResult calculate(ResultSet resultSet, long bet, int numberOfLines, double featureTaxPercentage,
        WinThresholdConfiguration winThresholdConfig, IJackpot jackpot, FlyingSackGenerator.SackWin sackWin,bool useSpecialWins)
    {
        SpinResult spinResult = new SpinResult(resultSet);
        spinResult.bet = bet;
        spinResult.lines = numberOfLines;
        spinResult.featureTaxPercentage = featureTaxPercentage;

        if (useSpecialWins)
        {
            foreach (int symbol in specailSymbols)
            {
                OddsData.SYMBOLS specailSymbol = (OddsData.SYMBOLS) symbol;
                int specailSymbolCount = 0;
                int correctedSpecailSymbolCount = 0;
                // Collects the reel/row cells of this special symbol; it becomes the cell list of
                // the special-win combination.
                List<Vector2> winningSymbols = new List<Vector2>(10);

                // Continuous mode counts a reel's symbols only while every earlier reel held at
                // least one. For example, with scatters on reels 0, 1 and 3 but not on reel 2,
                // only reels 0 and 1 are counted. The loop still visits the remaining reels but
                // adds nothing from them.
                if (useContinousSpecialSymbolWin == true && symbolsForContinuousWin != null &&
                    symbolsForContinuousWin.Contains(specailSymbol))
                {
                    bool calculateSpecialSymbols = true;
                    for (int i = 0; i < resultSet.actualSymbols.Length; i++)
                    {
                        bool foundSpecialSymbolInReel = false;

                        for (int j = 0; j < machineDimensions.reelLengths[i]; j++)
                        { 
                            
                            
                            if (resultSet.actualSymbols[i][j].IsOfType(specailSymbol))
                            {
                                // specailSymbolCount counts items, while
                                // correctedSpecailSymbolCount adds NumOfSymbols so that a large
                                // symbol counts as several. The corrected count is the one used
                                // for the paytable lookup.
                                int numberOfSymbolsTakenBySlotMachineReel =
                                    m_HeightConfiguration.getSymbolDimensionByItemId(resultSet.actualSymbols[i][j]
                                        .itemIdentifier).NumOfSymbols;

                                if (calculateSpecialSymbols)
                                {
                                    winningSymbols.Add(new Vector2(i,j));
                                    specailSymbolCount++;
                                    correctedSpecailSymbolCount += numberOfSymbolsTakenBySlotMachineReel;
                                    if (specailSymbol == m_BuildUpSymbol)
                                    {
                                        spinResult.buildUpSymbolPerReel[i]++;
                                    }
                                    foundSpecialSymbolInReel = true;
                                    
                                }

                            }
                        }

                        if (!foundSpecialSymbolInReel)
                        {
                            // Once a reel lacks the symbol the flag stays false, so no later reel
                            // can contribute.
                            calculateSpecialSymbols = false;
                        }
                    }
                }
                else
                {
                    // Non-continuous mode counts the symbol wherever it appears on any reel. Only
                    // the first numbers of each reel, up to reelLengths[i], are checked.
                    for (int i = 0; i < resultSet.actualSymbols.Length; i++)
                    {
                        // These two values are reset for each reel. They track a tall special
                        // symbol so that the rows it covers below its first row are not counted
                        // again.
                        int heightCounter = 1;
                        string currentTallSymbol = null;
                        for (int j = 0; j < machineDimensions.reelLengths[i]; j++)
                        {
                            SymbolDimensions dimensionConfig =
                                m_HeightConfiguration.getSymbolDimensionByItemId(resultSet.actualSymbols[i][j]
                                    .itemIdentifier);
                            if (m_CalculateTallSpecialSymbolsAsSingleSymbol == true)
                            {
                                ResultSymbolData symbolData = resultSet.actualSymbols[i][j];
                                if (symbolData.IsOfType(specailSymbol))
                                {
                                    // Trace for a symbol of height 3 on rows 0 to 2. At row 0 it
                                    // is counted and heightCounter becomes 2. At row 1
                                    // heightCounter becomes 1, and at row 2 it becomes 0, which
                                    // clears currentTallSymbol. A fourth matching row would then
                                    // be counted as a new item. For height 1, heightCounter is 0
                                    // and currentTallSymbol stays null, so adjacent cells each
                                    // count.
                                    if (currentTallSymbol != symbolData.itemIdentifier)
                                    {
                                        heightCounter = dimensionConfig.height - 1;
                                        if (heightCounter > 0)
                                        {
                                            currentTallSymbol = symbolData.itemIdentifier;
                                        }
                                        else
                                        {
                                            currentTallSymbol = null;
                                        }

                                        int numberOfSymbolsTakenBySlotMachineReel = dimensionConfig.NumOfSymbols;

                                        specailSymbolCount++;
                                        correctedSpecailSymbolCount += numberOfSymbolsTakenBySlotMachineReel;
                                        if (specailSymbol == m_BuildUpSymbol)
                                        {
                                            spinResult.buildUpSymbolPerReel[i]+= 1;
                                        }
                                        winningSymbols.Add(new Vector2(i, j));
                                    }
                                    else
                                    {
                                        heightCounter--;
                                        if (heightCounter == 0)
                                        {
                                            currentTallSymbol = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // A non-special cell replaces the tracked identifier, which
                                    // ends any tall-symbol run in progress.
                                    currentTallSymbol = symbolData.itemIdentifier;
                                }
                            }
                            else if (resultSet.actualSymbols[i][j].IsOfType(specailSymbol))
                            {
                                int numberOfSymbolsTakenBySlotMachineReel = dimensionConfig.NumOfSymbols;

                                specailSymbolCount++;
                                correctedSpecailSymbolCount += numberOfSymbolsTakenBySlotMachineReel;
                                if (specailSymbol == m_BuildUpSymbol)
                                {
                                    spinResult.buildUpSymbolPerReel[i] += 1;
                                }
                                winningSymbols.Add(new Vector2(i, j));
                            }
                        }


                    }
                }
     
                // Caps only the item count at the number of columns. The corrected count used for
                // the paytable index is not capped.
                if (limitSpecialSymbolToOneReel && machineDimensions.numOfColumns < specailSymbolCount)
                {
                    specailSymbolCount = machineDimensions.numOfColumns;
                }

                if (0 < specailSymbolCount)
                {
                    int numMatches = specailSymbolCount - 1;
                    // Paytable arrays are indexed by count minus one. Three single-cell scatters
                    // give a corrected count of 3 and read values[2].
                    correctedSpecailSymbolCount--;
                    // Each paytable entry for the symbol is applied in turn. BET_MULTIPLIER
                    // entries add straight to the line and total wins, while positive NUMOFMATCHES
                    // entries record a special win and trigger the symbol's feature.
                    foreach (PayTableValue payTableValue in payTable.getPaytableValues(specailSymbol))
                    {
                        // An index past the end of an entry's values only logs an error; the spin
                        // keeps whatever wins were already added.
                        if (correctedSpecailSymbolCount < payTableValue.values.Length)
                        {
                            long payTableValueAmount = payTableValue.values[correctedSpecailSymbolCount];

                            if (payTableValue.type == PayTableValue.PayTableValueType.BET_MULTIPLIER)
                            {
                                long win = payTable.getBetMultiplierWin(specailSymbol, bet,
                                    correctedSpecailSymbolCount);
                                spinResult.winAmount += win;
                                spinResult.lineWinAmount += win;
                            }
                            else if (0 < payTableValueAmount && payTableValue.type == PayTableValue.PayTableValueType.NUMOFMATCHES)
                            {
                                WinningSymbolsCombination combination = new WinningSymbolsCombination(0,
                                    winningSymbols,
                                    payTableValueAmount, specailSymbol);
                                spinResult.addSpecialWin(combination);
                                spinResult.hasSpecailSymbols = true;

                                if (specailSymbol == OddsData.SYMBOLS.SCATTER)
                                {
                                    spinResult.hasScatter = true;
                                    // Assigned, not added, so if several NUMOFMATCHES entries pay,
                                    // the last one sets the free spins.
                                    spinResult.freeSpins = (int) payTableValueAmount;
                                }
                                else if (specailSymbol == OddsData.SYMBOLS.BONUS)
                                {
                                    // A bonus score is generated immediately, but its win is only
                                    // added to winAmount later, through AddBonusScoreToWinResult.
                                    BonusResult bonusResult = generateBonus();
                                    bonusResult.bonusMultiplier = (int) payTableValueAmount;
                                    spinResult.hasBonus = true;
                                    spinResult.bonusResult = bonusResult;
                                }
                                else if (specailSymbol == OddsData.SYMBOLS.JACKPOT)
                                {
                                    long jackpotWin = jackpot.getWinAmountByNumOfMatches(correctedSpecailSymbolCount);
                                    if (jackpotWin > 0)
                                    {
                                        spinResult.jackpotType = jackpot.JackpotType;
                                        spinResult.hasJackpot = true;
                                        spinResult.shouldDisplayJackpotWinScreen = jackpot.shouldDisplayJackpotWinScreen;
                                        // Scales the jackpot by half the paytable amount. For
                                        // example, a jackpot win of 1000 with amount 4 becomes
                                        // 1000 * 2 = 2000, and with amount 1 it becomes 500. The
                                        // amount is added to winAmount but not to lineWinAmount.
                                        long jackpotWinMult = (long)(jackpotWin * ((float)payTableValueAmount / 2));
                                        spinResult.jackpotWin = (long)jackpotWinMult;
                                        spinResult.winAmount += (long) jackpotWinMult;
                                    }
                                }
                                else if (specailSymbol == OddsData.SYMBOLS.MYSTERY_BOX)
                                {
                                    // The mystery box is built from the total stake, bet times
                                    // lines, and the paytable amount; its Result is added to the
                                    // total win.
                                    MysteryBoxResult mysteryBoxResult = new MysteryBoxResult(bet * numberOfLines,
                                        (int) payTableValueAmount);
                                    spinResult.mysteryBoxWin = mysteryBoxResult.Result;
                                    spinResult.hasMysteryBox = true;
                                    spinResult.winAmount += mysteryBoxResult.Result;
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError("Could not find paytable value for:" + specailSymbol.ToString() +
                                           " number of matches:" + correctedSpecailSymbolCount);
                        }
                    }
                }

                // Copied inside the special-symbol loop, so hasRespin is only carried over when
                // useSpecialWins is true.
                if (resultSet.hasRespin)
                {
                    spinResult.hasRespin = true;
                }
            }
        }

        // Match-any mode first records horizontal and then vertical runs; calcMatches gives these
        // combinations zero value. The payout is worked out here afterwards.
        if (calculationType == CalculationType.MATCH_ANY)
        {
            calcMatches(resultSet, ref spinResult, true);
            calcMatches(resultSet, ref spinResult, false);

            // Each cell pays once, even when it sits in both a horizontal and a vertical run.
            List<Vector2> symbolsWinnedCounted = new List<Vector2>(10);

            var lineWConsList = spinResult.lineWinsList;
            long payoutWin = 0;
            foreach (WinningSymbolsCombination cons in lineWConsList)
            {
                foreach (Vector2 winSymbol in cons.winningSymbols)
                {
                    int reelIndex = (int) winSymbol.x;
                    int rowIndex = (int) winSymbol.y;
                    // skip symbols that already were winned in in another win combo
                    if (symbolsWinnedCounted.Contains(winSymbol))
                    {
                        continue;
                    }
                    else
                    {
                        symbolsWinnedCounted.Add(winSymbol);
                        OddsData.SYMBOLS pSymbol =
                            (OddsData.SYMBOLS) spinResult.resultSet.actualSymbols[reelIndex][rowIndex].symbolIdentifier;
                        // Pays the cell's own symbol at paytable index 0, so a wild cell is paid
                        // as a wild rather than as the run symbol.
                        long temp = payTable.getBetMultiplierWin(pSymbol, bet, 0);
                        payoutWin += temp;
                    }
                }
            }

            spinResult.lineWinAmount += payoutWin;
            spinResult.winAmount += payoutWin;
        }
        else if (calculationType != CalculationType.WAYS)
        {
            // Evaluates the first numberOfLines defined lines in order, and numberOfLines must not
            // exceed the number of lines defined for the table type. Each line adds at most one
            // combination: the best of its candidates.
            for (int linesIndex = 0; linesIndex < numberOfLines; linesIndex++)
            {
                //calc win for paylines
                Vector2[] line = lineDefintions.lines[linesIndex];
                //check first symbol in line

                List<int> combinationSymbols = new List<int>(10);
                // The first cell's main symbol and each of its secondary symbols are tried as
                // candidates for the line's symbol.
                int firstSymbol =
                    resultSet.actualSymbols[(int) line[0].x][(int) line[0].y]
                        .symbolIdentifier; // first symbol can be wild so we need to check next symbol for evaluation
                combinationSymbols.Add(firstSymbol);
                foreach (OddsData.SYMBOLS symbol in resultSet.actualSymbols[(int) line[0].x][(int) line[0].y]
                    ._secondarySymbols)
                {
                    combinationSymbols.Add((int) symbol);
                }


                List<WinningSymbolsCombination> winPossibilities = new List<WinningSymbolsCombination>();

                foreach (int combinationSymbol in combinationSymbols)
                {
                    int lineSymbol = combinationSymbol;
                    // A wild-led candidate starts as WILD and takes on the first non-wild symbol
                    // it meets further along the line.
                    bool symbolContainsWild = lineSymbol ==
                                              (int)
                                              OddsData.SYMBOLS.WILD; // evaluate wild symbol, start with wild and change when other symbol finded
                    // Column 0 is taken as the candidate itself, so numofMaches counts matches
                    // after the first cell, and the cells paid are line[0] through
                    // line[numofMaches].
                    int numofMaches = 0;
                    int numOfSymbolsTakenByLineCombination = 0;
                    //start checking from second symbol
                    for (int symbolIndex = 1; symbolIndex < machineDimensions.numOfColumns; symbolIndex++)
                    {
                        ResultSymbolData currentSymbolData =
                            resultSet.actualSymbols[(int) line[symbolIndex].x][(int) line[symbolIndex].y];
                        bool symbolMatchOrWild =
                            currentSymbolData.IsOfType((OddsData.SYMBOLS) lineSymbol); // symbol match or wild
                        bool symbolIsWild =
                            currentSymbolData.IsOfType(OddsData.SYMBOLS.WILD); // current symbol is wild
                        bool isSpecialSymbols = isSpecialSymbol(currentSymbolData.symbolIdentifier);
                        // Set when both the current cell's symbol and the running line symbol
                        // belong to the same combination collection. Because && binds tighter than
                        // ||, the test below continues the run for (a match, a wild, or a wild-led
                        // line) on a non-special cell, or for any cell flagged here, even a
                        // special one.
                        bool isSymbolsInCombinarionOrSpecialSymbol = false;
                        if (payTable.combinationConfiguration.hasSymbolCombination)
                        {
                            foreach (CombinationCollectionConfiguration combinationCollection in payTable
                                .combinationConfiguration.CombinationCollectionConfigurations)
                            {
                                List<OddsData.SYMBOLS> symbolsCombinationsCollection =
                                    combinationCollection.symbolsCombinationsCollection;
                                bool symbalCombinationContainsCurrentSymbol =
                                    symbolsCombinationsCollection.Contains(
                                        (OddsData.SYMBOLS) currentSymbolData.symbolIdentifier);
                                bool symbalCombinationContainsTempSymbol =
                                    symbolsCombinationsCollection.Contains((OddsData.SYMBOLS) lineSymbol);

                                if (symbalCombinationContainsCurrentSymbol == true &&
                                    symbalCombinationContainsTempSymbol == true)
                                {
                                    isSymbolsInCombinarionOrSpecialSymbol = true;
                                }
                            }
                        }


                        // number of smybol that should be matched on the line
                        // symbol should match or wild or first symbol is wild and the current symbol should not be special (avoid scenario where first sybol is wild and next is bonus,:we don't want to give award))
                        if ((symbolMatchOrWild == true || symbolIsWild == true ||
                             symbolContainsWild == true) && isSpecialSymbols == false ||
                            isSymbolsInCombinarionOrSpecialSymbol == true)
                        {
			                    // Adds the height-weighted size of each matched cell after the
			                    // first. With three ordinary matching cells this gives 2, which is
			                    // the count-minus-one paytable index used elsewhere.
			                    int heightSize = m_HeightConfiguration
		                        .getSymbolDimensionByItemId(
			                    resultSet.actualSymbols[(int) line[symbolIndex].x][(int) line[symbolIndex].y]
				                .itemIdentifier).NumOfSymbols;
			                    numOfSymbolsTakenByLineCombination += heightSize;
                            numofMaches++;
                            // Trace for the line W W A A. The candidate starts as WILD, the second
                            // W matches, then A matches and becomes the line symbol, and the last
                            // A matches A. This gives numofMaches 3.
                            if (symbolContainsWild == true && symbolIsWild == false)
                            {
                                lineSymbol = currentSymbolData.symbolIdentifier;
                                symbolContainsWild = false;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A candidate that is still, or has become, a special symbol pays nothing on
                    // lines; an all-wild line keeps WILD and is paid as WILD.
                    if (!isSpecialSymbol(lineSymbol))
                    {
                        long winningAmount = payTable.getBetMultiplierWin((OddsData.SYMBOLS) lineSymbol, bet,
                            numOfSymbolsTakenByLineCombination);
                        bool hasSymbolCombination = payTable.combinationConfiguration.hasSymbolCombination;
                        if (hasSymbolCombination)
                        {
                            // Every collection that isCombinationWin accepts overwrites
                            // winningAmount. The plain entry added after this loop therefore
                            // carries the last such collection's amount rather than the plain
                            // symbol win.
                            foreach (CombinationCollectionConfiguration combinationCollection in payTable
                                .combinationConfiguration.CombinationCollectionConfigurations)
                            {
                                List<OddsData.SYMBOLS> symbolsCombinationsCollection =
                                    combinationCollection.symbolsCombinationsCollection;
                                if (isCombinationWin(resultSet, lineSymbol, numofMaches,
                                    line,
                                    symbolsCombinationsCollection))
                                {
                                    // The combination table gives a multiplier in credits for the
                                    // collection's paying symbol, indexed by the same
                                    // height-weighted size; it is then multiplied by the bet.
                                    long winInCredits = payTable.combinationConfiguration.getPayTableValue(
                                        combinationCollection.payingSymbolIdentifier,
                                        PayTableValue.PayTableValueType.BET_MULTIPLIER,
                                        numOfSymbolsTakenByLineCombination);
                                    winningAmount = winInCredits * bet;
                                    if (winningAmount != 0)
                                    {
                                        List<Vector2> winSymbols = new List<Vector2>(10);
                                        int i;
                                        // The bound is inclusive, so numofMaches + 1 cells are
                                        // listed, the first cell included.
                                        for (i = 0;
                                            i <= numofMaches;
                                            i++)
                                        {
                                            winSymbols.Add(line[i]);
                                        }


                                        WinningSymbolsCombination combination = new WinningSymbolsCombination(
                                            linesIndex,
                                            winSymbols, winningAmount, (OddsData.SYMBOLS) lineSymbol);
                                        winPossibilities.Add(combination);
                                    }
                                }
                            }
                        }
                        if (winningAmount != 0)
                        {
                            List<Vector2> winningSymbols = new List<Vector2>(10);
                            int i;
                            for (i = 0; i <= numofMaches; i++)
                            {
                                winningSymbols.Add(line[i]);
                            }

                            WinningSymbolsCombination combination = new WinningSymbolsCombination(linesIndex,
                                winningSymbols, winningAmount, (OddsData.SYMBOLS) lineSymbol);

                            winPossibilities.Add(combination);
                        }
                    }
                }

                //Get best win combination for selected symbol in line
                if (0 < winPossibilities.Count)
                {
                    // Keeps the highest win; with a strict comparison, ties keep the earliest
                    // candidate. Only this one combination is added for the line.
                    int highestListIndexForWin = 0;
                    long highestAmountForWin = 0;
                    for (int possibilitiesIndex = 0;
                        possibilitiesIndex < winPossibilities.Count;
                        possibilitiesIndex++)
                    {
                        if (highestAmountForWin < winPossibilities[possibilitiesIndex].winAmount)
                        {
                            highestAmountForWin = winPossibilities[possibilitiesIndex].winAmount;
                            highestListIndexForWin = possibilitiesIndex;
                        }
                    }

                    WinningSymbolsCombination bestWin = winPossibilities[highestListIndexForWin];
                    spinResult.addLineWin(bestWin);
                    spinResult.winAmount += bestWin.winAmount;
                    spinResult.lineWinAmount += bestWin.winAmount;
                }
            }
        }
        else
        {
            // Ways evaluation scans every column from column 0 and adds its total to winAmount;
            // the line win amounts are added inside calcLinesWithFirstSymbol.
            spinWaysCalculation(resultSet, spinResult, bet, 0);
        }

        if (sackWin != null && sackWin.winAmount > 0)
        {
            // The sack value is scaled by lines and bet and stored, but it is not added to
            // winAmount here; AddFlyingSackToSpinResult does that.
            spinResult.flyingSackWinAmount = (long) sackWin.winAmount * numberOfLines * bet;
            spinResult.sackWinType = sackWin.sackType;
        }
        else
        {
            spinResult.flyingSackWinAmount = 0;
            spinResult.sackWinType = SackWinType.NONE;
        }

        // Copied from the current paytable so the result carries the thresholds that were in force
        // for this spin.
        spinResult.lowPayoutThreshold = payTable.lowPayoutThreshold;
        spinResult.highPayoutThreshold = payTable.highPayoutThreshold;

        // setBigWinTypeInSpinResult returns the object it was given, so casting back to SpinResult
        // is valid here.
        spinResult = (SpinResult) setBigWinTypeInSpinResult(bet, featureTaxPercentage, numberOfLines, spinResult, 
            winThresholdConfig);

        return spinResult;
    }

    /// <summary>
    /// Compares the raw symbol identifier with the same four symbols held in specailSymbols,
    /// without looking at secondary types.
    /// </summary>
    private bool isSpecialSymbol(int symbol)
    {
        bool isBonus = symbol == (int) OddsData.SYMBOLS.BONUS;
        bool isScatter = symbol == (int) OddsData.SYMBOLS.SCATTER;
        bool isJackpot = symbol == (int) OddsData.SYMBOLS.JACKPOT;
        bool isMysteryBox = symbol == (int) OddsData.SYMBOLS.MYSTERY_BOX;

        return isBonus || isScatter || isJackpot || isMysteryBox;
    }

    /// <summary>
    /// The stake includes the feature tax as a fraction of bet times lines. For example, bet 10 on
    /// 20 lines with tax 0.5 gives 200 + 100 = 300, so a 3000 win has a ratio of 10. With a zero
    /// stake the float division gives infinity, or NaN for a zero win, instead of throwing.
    /// </summary>
    public ISpinResult setBigWinTypeInSpinResult(long bet, double featureTax,int numberOfLines, ISpinResult spinResult, WinThresholdConfiguration winThresholdConfig)
    {
        float betAmount = bet * numberOfLines;
        betAmount += (float) (betAmount * featureTax);
        float winRatio = (float) spinResult.winAmount / betAmount;

        setBigWinAccordingToRatio(spinResult, winRatio, winThresholdConfig);

        return spinResult;
    }

    /// <summary>
    /// Needs spinResult.bonusResult to be set, which calculate does when bonus symbols pay.
    /// bonusWin is score times multiplier times bet; for example, score 50, multiplier 2 and bet 10
    /// give 1000. Each call adds to winAmount again and recomputes the tier.
    /// </summary>
    public ISpinResult AddBonusScoreToWinResult(int bonusScore,ISpinResult spinResult , WinThresholdConfiguration winThresholdConfig)
    {
        BonusResult bonusResult = spinResult.bonusResult;
        bonusResult.bonusScore = bonusScore;

        bonusResult.bonusWin = (long) bonusResult.bonusScore * bonusResult.bonusMultiplier * spinResult.bet;
        spinResult.winAmount += bonusResult.bonusWin;

        spinResult =
            setBigWinTypeInSpinResult(spinResult.bet, spinResult.featureTaxPercentage,
                spinResult.lines, spinResult, winThresholdConfig);

        return spinResult;
    }

    /// <summary>
    /// Uses the extra wins only in the ratio and leaves winAmount unchanged. The stake here is bet
    /// times lines with no feature tax, and the tier is written into the result that was passed in.
    /// </summary>
    public void AddSideExperienceWinResult(ISpinResult spinResult, long recalculateWins, WinThresholdConfiguration winThresholdConfig)
    {
        float betAmount = spinResult.bet * spinResult.lines;

        float winRatio = (float) (spinResult.winAmount + recalculateWins) / betAmount;
        setBigWinAccordingToRatio(spinResult, winRatio, winThresholdConfig);

    }

    /// <summary>
    /// With the threshold configuration, each win source present (line, bonus, side experience,
    /// flying sack) can raise the tier but never lower it; only the top tier is assigned outright.
    /// Without it, fixed ratios for the currency set the tier, and a ratio below the lowest tier
    /// leaves any earlier value in place.
    /// </summary>
    private ISpinResult setBigWinAccordingToRatio(ISpinResult spinResult, float winRatio, WinThresholdConfiguration winThresholdConfig)
    {
        if (winThresholdConfig.shouldUseThresholdConfiguration)
        {
            float betAmount = spinResult.bet * spinResult.lines;
            // Rebuilds an amount from the ratio and the untaxed stake. When the ratio included
            // feature tax, this amount is smaller than winAmount.
            long winAmount = (long)(winRatio * betAmount);
            if (spinResult.lineWinAmount > 0)
            {
                // Line-win tiers are 10, 15 and 25 times the stake. For example, a stake of 200
                // and a ratio of 12 give 2400, which reaches only BIG_WIN.
                if (winAmount >= betAmount * 25)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winAmount >= betAmount * 15)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (winAmount >= betAmount * 10)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN &&
                        spinResult.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
            if (spinResult.bonusResult != null && spinResult.bonusResult.bonusWin > 0)
            {
                // Bonus tiers sit at the configured average bonus ratio, that average plus 3, and
                // that average plus 7. The side-experience and flying-sack blocks below follow the
                // same pattern with their own averages.
                if (winRatio >= winThresholdConfig.averageBonusWin + 7)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageBonusWin + 3)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageBonusWin)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN &&
                        spinResult.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
            if (spinResult.sideExperincesWins > 0)
            {
                if (winRatio >= winThresholdConfig.averageSideExperienceWin + 7)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageSideExperienceWin + 3)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageSideExperienceWin)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN &&
                        spinResult.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
            if (spinResult.flyingSackWinAmount > 0)
            {
                if (winRatio >= winThresholdConfig.averageFlyingSackWin + 7)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageFlyingSackWin + 3)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (winRatio >= winThresholdConfig.averageFlyingSackWin)
                {
                    if (spinResult.bigWinType != BIG_WIN_TYPE.ULTRA_WIN &&
                        spinResult.bigWinType != BIG_WIN_TYPE.MEGA_WIN)
                        spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
        }
        else
        {
            if (winThresholdConfig.shouldOverrideBigWinsRatio)
            {
                // Each override ratio is chosen by the currency this calculator was built with:
                // the coin values for COINS, the premium values otherwise.
                float ultraWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? winThresholdConfig.UltraWinRatioCoins
                    : winThresholdConfig.UltraWinRatioPremiumCoins;
                
                
                float megaWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? winThresholdConfig.MegaWinRatioCoins
                    : winThresholdConfig.MegaWinRatioPremiumCoins;
                
                float bigWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? winThresholdConfig.BigWinRatioCoins
                    : winThresholdConfig.BigWinRatioPremiumCoins;
                    
                if (ultraWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (megaWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (bigWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
            else
            {
                // Built-in ratios are 8, 16 and 24 for coins and 1, 2 and 4 otherwise. For
                // example, a coin ratio of 17 gives MEGA_WIN.
                float ultraWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? 24f
                    : 4f;
                
                float megaWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? 16f
                    : 2f;
                
                float bigWinRatio = m_CurrencyType == CurrencyType.COINS
                    ? 8f
                    : 1f;
                
                if (ultraWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.ULTRA_WIN;
                }
                else if (megaWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.MEGA_WIN;
                }
                else if (bigWinRatio <= winRatio)
                {
                    spinResult.bigWinType = BIG_WIN_TYPE.BIG_WIN;
                }
            }
        }

        return spinResult;
    } 

    /// <summary>
    /// Replaces the sack amount that calculate stored with the amount passed in, adds it to
    /// winAmount, then recomputes the tier.
    /// </summary>
    public ISpinResult AddFlyingSackToSpinResult(long flyingSackWin,ISpinResult spinResult, WinThresholdConfiguration winThresholdConfig)
    {
        spinResult.flyingSackWinAmount = flyingSackWin;
        spinResult.winAmount += spinResult.flyingSackWinAmount;

        spinResult = setBigWinTypeInSpinResult(spinResult.bet, spinResult.featureTaxPercentage,
        spinResult.lines, spinResult, winThresholdConfig);

        return spinResult;
    }

    /// <summary>
    /// Starts one ways evaluation for each distinct symbol found anywhere from startColumn onward,
    /// beginning at the column where it first appears. Cells holding a special symbol that is not
    /// also wild are skipped.
    /// </summary>
    private void spinWaysCalculation(ResultSet resultSet, SpinResult spinResult, long bet, int startColumn)
    {
        long waysWinningAmount = 0;
        List<int> differentSymbols = new List<int>(10);

        for (int column = startColumn; column < machineDimensions.numOfColumns; column++)
        {
            for (int row = 0; row < machineDimensions.numOfRows; row++)
            {
                List<Vector2> winningSymbols = new List<Vector2>(10);
                ResultSymbolData firstSymbolData = resultSet.actualSymbols[column][row];
                int firstSymbol = firstSymbolData.symbolIdentifier;

                if ((firstSymbolData.IsOfType(OddsData.SYMBOLS.BONUS) ||
                     firstSymbolData.IsOfType(OddsData.SYMBOLS.JACKPOT) ||
                     firstSymbolData.IsOfType(OddsData.SYMBOLS.MYSTERY_BOX) ||
                     firstSymbolData.IsOfType(OddsData.SYMBOLS.SCATTER)) &&
                    !firstSymbolData.IsOfType(OddsData.SYMBOLS.WILD))
                {
                    continue;
                }

                // A symbol already evaluated from an earlier cell is not evaluated again, even if
                // it appears in a later column.
                if (differentSymbols.Contains(firstSymbol))
                {
                    continue;
                }

                differentSymbols.Add(firstSymbol);

                //check all symbols that could be winning in start column
                for (int rowIndex = 0; rowIndex < machineDimensions.numOfRows; rowIndex++)
                {
                    // Seeds the winning cells with every cell in this column that holds the symbol
                    // or a wild.
                    int symobol = resultSet.actualSymbols[column][rowIndex].symbolIdentifier;
                    if (symobol == firstSymbol || symobol == (int) OddsData.SYMBOLS.WILD)
                        winningSymbols.Add(new Vector2(column, rowIndex));
                }

                long waysWin = calcLinesWithFirstSymbol(firstSymbolData, column, resultSet, spinResult, bet,
                    winningSymbols);

                if (waysWin != 0)
                {
                    waysWinningAmount += waysWin;
                }
            }
        }

        spinResult.winAmount += waysWinningAmount;
    }

    /// <summary>
    /// Pays each candidate symbol (main and secondary) by multiplying the number of matching cells
    /// per column, going left to right until a column has none. For example, columns with 2, 1 and
    /// 3 matches give 6 ways, and the win is the paytable value at index 2 times 6. The same
    /// winningSymbols list keeps growing across candidates within this call.
    /// </summary>
    private long calcLinesWithFirstSymbol(ResultSymbolData firstSymbolData, int startColumn, ResultSet resultSet,
        SpinResult spinResult, long bet, List<Vector2> winningSymbols)
    {
        long waysWinningAmount = 0;
        int ways = 1;
        int numOfMatches = 0;

        int firstSymbol = firstSymbolData.symbolIdentifier;
        List<int> combinationSymbols = new List<int>(firstSymbolData._secondarySymbols.Count + 1);
        combinationSymbols.Add(firstSymbol);
        foreach (OddsData.SYMBOLS symbol in firstSymbolData._secondarySymbols)
        {
            int symbolValue = (int) symbol;
            combinationSymbols.Add(symbolValue);
        }

        foreach (int combinationSymbol in combinationSymbols)
        {
            int candidateSymbol = combinationSymbol;
            ways = 1;
            numOfMatches = 0;

            // Special symbols pay through the special-symbol path in calculate, never as ways.
            if (isSpecialSymbol(candidateSymbol))
                continue;

            //check symbols in start columns
            if (startColumn > 0)
            {
                //sums for rows in start column
                int tempWays; // addition per reel
                // Columns before the start column must hold the candidate or a wild. Here each
                // matching cell adds its NumOfSymbols, unlike getNumOfSymbolMatch, which counts
                // one per cell.
                for (int col = 0; col < startColumn; col++)
                {
                    tempWays = 0; // addition per reel
                    for (int row = 0; row < machineDimensions.numOfRows; row++)
                    {
                        ResultSymbolData currentSymbol = resultSet.actualSymbols[col][row];
                        if (currentSymbol.IsOfType(OddsData.SYMBOLS.WILD) || currentSymbol.symbolIdentifier == candidateSymbol)
                        {
                            winningSymbols.Add(new Vector2(col, row));
                            int numberOfSymbolsTakenBySlotMachineReel =
                                m_HeightConfiguration.getSymbolDimensionByItemId(
                                        resultSet.actualSymbols[col][row].itemIdentifier)
                                    .NumOfSymbols;
                            // instead of add 1, add number of taken symbols
                            tempWays += numberOfSymbolsTakenBySlotMachineReel;
                        }
                    }

                    // Counts every earlier column, matched or not; a column with no match makes
                    // ways zero, and that later blocks any win.
                    numOfMatches++;
                    ways *= tempWays;
                }
            }

            //not match in start columns
            if (numOfMatches != startColumn)
            {
                return 0;
            }

            //calc sym match columns after startColumn
            for (int column = startColumn; column < machineDimensions.numOfColumns; column++)
            {
                // Adds newly matched cells of this column to winningSymbols and returns how many
                // cells, wilds included, match the candidate.
                int columnMatches = getNumOfSymbolMatch(candidateSymbol, resultSet, column, winningSymbols);
                if (columnMatches > 0)
                {
                    numOfMatches++;
                    ways *= columnMatches;
                    // A match on every column pays here, with numOfMatches - 1 as the paytable
                    // index. The loop then ends because no columns are left.
                    if (numOfMatches == machineDimensions.numOfColumns && 0 < ways)
                    {
                        long win = payTable.getBetMultiplierWin((OddsData.SYMBOLS) candidateSymbol, bet, numOfMatches - 1) *
                                   ways;
                        if (win > 0)
                        {
                            WinningSymbolsCombination combination =
                                new WinningSymbolsCombination(0, winningSymbols, win,
                                    (OddsData.SYMBOLS) candidateSymbol);
                            spinResult.addLineWin(combination);
                            spinResult.lineWinAmount += win;
                            waysWinningAmount += win;
                        }
                    }
                }
                else
                {
                    // The first column without a match ends the run, and whatever has matched so
                    // far is paid.
                    if (0 < ways)
                    {
                        long win = payTable.getBetMultiplierWin((OddsData.SYMBOLS) candidateSymbol, bet, numOfMatches - 1) *
                                   ways;
                        if (win > 0)
                        {
                            WinningSymbolsCombination combination =
                                new WinningSymbolsCombination(0, winningSymbols, win,
                                    (OddsData.SYMBOLS) candidateSymbol);
                            spinResult.addLineWin(combination);
                            spinResult.lineWinAmount += win;
                            waysWinningAmount += win;
                        }
                    }

                    break; // the first win (biggest one) is the value
                }
            }
        }

        return waysWinningAmount;
    }

    /// <summary>
    /// The row count comes from the first column, so every column is taken to be at least that
    /// long. A cell already in the list is not added twice, but it is still counted in ways.
    /// </summary>
    private int getNumOfSymbolMatch(int symbol, ResultSet resultSet, int column, List<Vector2> winningSymbols)
    {
        int ways = 0;
        for (int row = 0; row < resultSet.actualSymbols[0].Length; row++)
        {
            ResultSymbolData symbolData = resultSet.actualSymbols[column][row];
            if (symbolData.symbolIdentifier == symbol || symbolData.IsOfType(OddsData.SYMBOLS.WILD))
            {
                ways++;
                // avoid adding wild multiple time
                if (!winningSymbols.Contains(new Vector2(column, row)))
                    winningSymbols.Add(new Vector2(column, row));
            }
        }

        return ways;
    }

    /// <summary>
    /// Finds runs of one symbol along each line of the grid; wilds join the run on either side of
    /// them. With isHorizental true a line is one inner array actualSymbols[r]; otherwise a line is
    /// a fixed inner index across all outer entries. Runs at least as long as the symbol's
    /// MIN_MATCH value become zero-value combinations, and calculate prices them afterwards.
    /// </summary>
    private void calcMatches(ResultSet resultSet, ref SpinResult spinResult, bool isHorizental)
    {
        int EMPTY = -1;
        int rowSize = 0;
        int colSize = 0;

        rowSize = resultSet.actualSymbols[0].Length;
        colSize = resultSet.actualSymbols.Length;

        if (!isHorizental)
        {
            rowSize = resultSet.actualSymbols.Length;
            colSize = resultSet.actualSymbols[0].Length;
        }

        // Both loops run one step past the end. The extra inner step reads EMPTY, which closes a
        // run still open at the end of the line.
        for (int rowIndex = 0; rowIndex <= colSize; rowIndex++)
        {
            int prevSymbol = EMPTY;
            int prevWinStartIndex = -1;
            int wildAtStartIndex = -1;
            int wildIndex = -1;

            for (int symbolIndex = 0; symbolIndex <= rowSize; symbolIndex++)
            {
                int currentSymbol = EMPTY;
                if (symbolIndex < rowSize && rowIndex < colSize)
                {
                    if (isHorizental)
                        currentSymbol = resultSet.actualSymbols[rowIndex][symbolIndex].symbolIdentifier;
                    else
                        currentSymbol = resultSet.actualSymbols[symbolIndex][rowIndex].symbolIdentifier;
                }

                if (currentSymbol == (int) OddsData.SYMBOLS.WILD)
                {
                    // wildAtStartIndex keeps the first wild seen for the current run, and
                    // wildIndex marks where the current stretch of consecutive wilds began.
                    if (wildAtStartIndex == -1)
                    {
                        wildAtStartIndex = symbolIndex;
                    }

                    if (wildIndex == -1)
                    {
                        wildIndex = symbolIndex;
                    }
                }

                bool startedNewRun = false;
                if (!specailSymbols.Contains(currentSymbol))
                {
                    // A run led by wilds restarts at each cell until a non-wild symbol takes it
                    // over. For W W A the run restarts at A, while wildAtStartIndex stays 0 so the
                    // two wilds still count.
                    if (prevWinStartIndex == -1 || (prevSymbol == (int) OddsData.SYMBOLS.WILD && currentSymbol != EMPTY))
                    {
                        prevWinStartIndex = symbolIndex;
                        prevSymbol = currentSymbol;
                        startedNewRun = true;
                    }
                }

                // A different non-wild symbol, or the EMPTY past the end, closes the run. Its
                // start is pulled back to include any wilds in front of it.
                if (!startedNewRun && prevSymbol != currentSymbol && currentSymbol != (int) OddsData.SYMBOLS.WILD)
                {
                    int actualStart = prevWinStartIndex;
                    if (wildAtStartIndex != -1)
                    {
                        actualStart = Mathf.Min(prevWinStartIndex, wildAtStartIndex);
                    }

                    // Trace for A A W W B B B. B at index 4 closes A from index 0 with 4 matches.
                    // The wilds at index 2 carry over, so at the end B's run counts from index 2,
                    // giving 5 matches. Both runs share the wilds.
                    int numOfMatches = symbolIndex - actualStart;
                    if (!specailSymbols.Contains(prevSymbol) && prevSymbol != EMPTY)
                    {
                        long minMatch = payTable.getPayTableValue((OddsData.SYMBOLS) prevSymbol,
                            PayTableValue.PayTableValueType.MIN_MATCH, 0);
                        // A MIN_MATCH of zero or less means the symbol never forms a match-any
                        // win.
                        if (minMatch <= numOfMatches && 0 < minMatch)
                        {
                            List<Vector2> winningSymbols = new List<Vector2>(10);
                            for (int i = 0; i < numOfMatches; i++)
                            {
                                int index = i + actualStart;
                                if (isHorizental)
                                    winningSymbols.Add(new Vector2(rowIndex, index));
                                else
                                    winningSymbols.Add(new Vector2(index, rowIndex));
                            }

                            WinningSymbolsCombination combination =
                                new WinningSymbolsCombination(0, winningSymbols, 0, (OddsData.SYMBOLS) prevSymbol);
                            spinResult.addLineWin(combination);
                        }
                    }

                    if (wildIndex != -1)
                        wildAtStartIndex = wildIndex;
                    else
                        wildAtStartIndex = -1;

                    // A special symbol, or closing from EMPTY, resets all tracking so that nothing
                    // carries across it. Otherwise the current symbol starts the next run.
                    if (prevSymbol == EMPTY || specailSymbols.Contains(currentSymbol))
                    {
                        wildAtStartIndex = -1;
                        wildIndex = -1;
                        prevWinStartIndex = -1;
                        prevSymbol = EMPTY;
                    }
                    else
                    {
                        prevWinStartIndex = symbolIndex;
                        prevSymbol = currentSymbol;
                    }
                }

                if (currentSymbol != (int) OddsData.SYMBOLS.WILD)
                    wildIndex = -1;
            }
        }
    }


    /// <summary>
    /// True only when every cell from 0 through numberOfMatches is in the collection or wild, and
    /// those cells are not all firstSymbol or wild. For example, with collection {A, B}, the cells
    /// A B A qualify, while A A A is left to the ordinary paytable. It returns false when
    /// numberOfMatches is 0.
    /// </summary>
    private bool isCombinationWin(ResultSet resultSet, int firstSymbol, int numberOfMatches, Vector2[] line,
        List<OddsData.SYMBOLS> symbolsCombinationsCollection)
    {
        bool isWin = false;

        if (numberOfMatches > 0)
        {
            bool isMatch = true;
            OddsData.SYMBOLS firstSymbolForMatch = (OddsData.SYMBOLS) firstSymbol;
            int combinationindex;
            for (combinationindex = 0; combinationindex <= numberOfMatches; combinationindex++)
            {
                if (resultSet.actualSymbols[(int) line[combinationindex].x][(int) line[combinationindex].y]
                        .symbolIdentifier != (int) firstSymbolForMatch &&
                    resultSet.actualSymbols[(int) line[combinationindex].x][(int) line[combinationindex].y]
                        .symbolIdentifier != (int) OddsData.SYMBOLS.WILD)
                {
                    isMatch = false;
                    break;
                }
            }

            bool isSymbolsInCombination = true;
            for (int symbolIndex = 0; symbolIndex <= numberOfMatches; symbolIndex++)
            {
                OddsData.SYMBOLS currentSymbol =
                    (OddsData.SYMBOLS) resultSet.actualSymbols[(int) line[symbolIndex].x][(int) line[symbolIndex].y]
                        .symbolIdentifier;
                bool currentSymbolInCombiantaions = symbolsCombinationsCollection.Contains(currentSymbol);
                if (currentSymbolInCombiantaions == false && currentSymbol != OddsData.SYMBOLS.WILD)
                {
                    isSymbolsInCombination = false;
                    break;
                }
            }

            isWin = isSymbolsInCombination && !isMatch;
        }

        return isWin;
    }
}
