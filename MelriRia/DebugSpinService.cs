/*
 * Lets a debug menu skew or replace the outcome of each spin. The setters flip flags that
 * getResultSet reads on every call until they are cleared. getResultSet copies the per-column odds
 * and raises the weight of chosen symbols; on constant reels it rewrites the reel-strip weights
 * instead of, or as well as, the odds. It then loosens flying-sack odds, generates symbols or
 * swaps in a grid built from debug buttons, re-applies sticky wilds and keeps a copy of the result
 * for the next spin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
    /// <summary>
    /// Debug variant of SpinService; the base supplies symbolsGenerator, oddService, sackGenerator
    /// and the sticky-wild state used below.
    /// </summary>
    public class DebugSpinService : SpinService, IDebugSpinService
    {
        private bool scatterDebug;
        private bool bonusDebug;
        private bool wildDebug;
        private bool jackpotDebug;
        private bool mysteryBoxDebug;
        private bool sackDebug;
        private bool dragonDebug;
        private bool sideBarDebug;
        private bool puzzleDebug;
        private bool coinRainDebug;
        private bool genieDebug;

        private bool matchAnyGenieDebug;
        private bool matchAnyWildDebug;
        private bool respinDebug;
        private bool luckyCallDebug;
           
        private bool symbolOddsScatterChangeDebug;
        private bool setResultSetDebug;
        private bool challengeDebug;


        /// <summary>
        /// Refreshed from machineSettings at the start of every getResultSet call.
        /// </summary>
        private HeightConfiguration heightConfig;

        /// <summary>
        /// Grid of item identifiers, indexed [column][row], that replaces generated symbols while
        /// setResultSetDebug is true; it stays null until updateResultSet runs.
        /// </summary>
        private string[][] debugResultSet;

        public DebugSpinService(MachineSettings machineSettings, IMachineData machineData) : base(machineSettings, machineData)
        {
        }

        public void setScatterDebug(bool isEnabled) { scatterDebug = isEnabled; }
        public void setChallengeDebug(bool isEnabled) { challengeDebug = isEnabled; }
        public void setBonusDebug(bool isEnabled) { bonusDebug = isEnabled; }
        public void setWildDebug(bool isEnabled) { wildDebug = isEnabled; }
        public void setJackpotDebug(bool isEnabled) { jackpotDebug = isEnabled; }
        public void setSackDebug(bool isEnabled) { sackDebug = isEnabled; }
        public void setDragonDebug(bool isEnabled) { dragonDebug = isEnabled; }
        public void setSideBarDebug(bool isEnabled) { sideBarDebug = isEnabled; }
        public void setPuzzleDebug(bool isEnabled) { puzzleDebug = isEnabled; }
        public void setCoinRainDebug(bool isEnabled) { coinRainDebug = isEnabled; }
        public void setGenieDebug(bool isEnabled) { genieDebug = isEnabled; }
        public void setMatchAnyGenieDebug(bool isEnabled) { matchAnyGenieDebug = isEnabled; }
        public void setMysteryBoxDebug(bool isEnabled) { mysteryBoxDebug = isEnabled; }
        public void setMatchAnyWildDebug(bool isEnabled){ matchAnyWildDebug = isEnabled; }
        public void setRespinDebug(bool isEnabled){ respinDebug = isEnabled; }
        public void setLuckyCallDebug(bool isEnabled){ luckyCallDebug = isEnabled; }
        public void setSymbolOddsScatterChangeDebug(bool isEnabled){ symbolOddsScatterChangeDebug = isEnabled; }
        public void setResultSet(bool isEnabled) { setResultSetDebug = isEnabled; }

        /// <summary>
        /// Copies only the item identifier strings, keeping the button grid's shape, e.g. a 5 by 3
        /// button grid gives five arrays of three strings; the previous grid is discarded on each
        /// call.
        /// </summary>
        public void updateResultSet(DebugMenu.ResultSetButton[][] resultSetButtons)
        {
            debugResultSet = new string[resultSetButtons.Length][];
            for (int i = 0; i < debugResultSet.Length; i++){ debugResultSet[i] = new string[resultSetButtons[i].Length]; }
            for (int i = 0; i < debugResultSet.Length; i++){ for (int j = 0; j < debugResultSet[i].Length; j++){ debugResultSet[i][j] = resultSetButtons[i][j].itemIdentifier; } }
        }

        public override ResultSet getResultSet(int columns, int rows, List<OddsData> oddsClone)
        {
            // On constant reels the weights are reset first, because setConstantReelDebugWeights
            // writes into the generator's reelWeights, and a boost from an earlier spin would
            // otherwise persist after its flag is turned off.
            if (machineSettings.data.useConstantReel)
            {
                setWeightsToUniform();
            }

            heightConfig = machineSettings.HEIGHT_CONFIGURATION;
            List<OddsData> symbolOddsConfig = oddsClone;
            // A new OddsData is built from each entry with the copy constructor, and every debug
            // change below is made on these new objects rather than on the entries in oddsClone.
            List<OddsData> clonedSymbolConfig = symbolOddsConfig.Select(odds => new OddsData(odds)).ToList();
            // Sack odds are fetched afresh each spin, so the sack debug values below live only in
            // this spin's object.
            FlyingSackData flyingSackData = new FlyingSackData(oddService.getSackOdds());

            if (scatterDebug)
            {
                if(machineSettings.data.useConstantReel)
                {
                    setConstantReelDebugWeights("SCATTER");
                }
                else
                {
                    foreach (OddsData odds in clonedSymbolConfig)
                    {
                        List<SymbolOddsData> itemsToSetProbability = new List<SymbolOddsData>();
                        // Matching entries are gathered first and changed in a second loop, so
                        // nothing is altered while odds.odds is still being enumerated.
                        foreach (SymbolOddsData symbolOddsData in odds.odds)
                        {
                            // Item identifiers with no dimension entry return null and are
                            // skipped.
                            SymbolDimensions symbolDimensions = heightConfig.getSymbolDimensionByItemId(symbolOddsData.itemIdentifier);
                            if (symbolDimensions != null && symbolDimensions.IsOfType(OddsData.SYMBOLS.SCATTER))
                            {
                                itemsToSetProbability.Add(symbolOddsData);
                            }
                        }

                        foreach (SymbolOddsData symbolOddsData in itemsToSetProbability)
                        {
                            // Each scatter variant keeps its own identifier and gets its
                            // probability multiplied by 100, e.g. 0.5 becomes 50, so variants keep
                            // their weights relative to each other.
                            odds.setOddsForSymbol(OddsData.SYMBOLS.SCATTER, symbolOddsData.itemIdentifier, symbolOddsData.probability * 100);
                        }
                    }
                }
            }

            // Unlike scatter and wild, bonus sets a fixed weight of 200 in the odds in both reel
            // modes, and on constant reels it also boosts the strip weights.
            if (bonusDebug)
            {
                foreach (OddsData odds in clonedSymbolConfig)
                {
                    odds.setOddForSymbol(OddsData.SYMBOLS.BONUS, 200);
                }

                if(machineSettings.data.useConstantReel)
                {
                    setConstantReelDebugWeights("BONUS");
                }
            }

            if (wildDebug)
            {
                if(machineSettings.data.useConstantReel)
                {
                    setConstantReelDebugWeights("WILD");
                }
                else
                {
                    foreach (OddsData odds in clonedSymbolConfig)
                    {
                        List<SymbolOddsData> itemsToSetProbability = new List<SymbolOddsData>();
                        foreach (SymbolOddsData symbolOddsData in odds.odds)
                        {
                            SymbolDimensions symbolDimensions = heightConfig.getSymbolDimensionByItemId(symbolOddsData.itemIdentifier);
                            if (symbolDimensions != null && symbolDimensions.IsOfType(OddsData.SYMBOLS.WILD))
                            {
                                itemsToSetProbability.Add(symbolOddsData);
                            }
                        }

                        foreach (SymbolOddsData symbolOddsData in itemsToSetProbability)
                        {
                            // Same scaling as scatter: a wild variant at 0.2 becomes 20.
                            odds.setOddsForSymbol(OddsData.SYMBOLS.WILD, symbolOddsData.itemIdentifier, symbolOddsData.probability * 100);
                        }
                    }
                }
            }

            if (jackpotDebug)
            {
                foreach (OddsData odds in clonedSymbolConfig)
                {
                    // Jackpot gets a fixed weight of 20000 in every column, plus a strip boost on
                    // constant reels.
                    odds.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 20000);
                }

                if(machineSettings.data.useConstantReel)
                {
                    setConstantReelDebugWeights("JACKPOT");
                }
            }
            
            // Mystery box changes only the odds; it has no constant-reel branch.
            if (mysteryBoxDebug)
            {
                foreach (OddsData odds in clonedSymbolConfig)
                {
                    odds.setOddForSymbol(OddsData.SYMBOLS.MYSTERY_BOX, 200);
                }
            }

            if (sackDebug)
            {
                // Minimum intervals of 0 allow sacks on consecutive spins; the same values are
                // applied to the diamond sack fields.
                flyingSackData.probability = 2;
                flyingSackData.minIntervalBetweenSacks = 0;
                flyingSackData.diamond_minIntervalBetweenSacks = 0;
                flyingSackData.diamond_probability = 2;
            }
            
            string[][] actualAndVisibleSymbols = symbolsGenerator.generate(columns, rows, clonedSymbolConfig);
            // Generation still runs, but with a debug grid enabled its output is thrown away and
            // the menu's grid is used as is.
            if (setResultSetDebug) { actualAndVisibleSymbols = debugResultSet; }

            ResultSet resultSet = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
            resultSet.SackWin = sackGenerator.GenerateSackWin(flyingSackData, 0, 0);

            resultSet.setActualAndVisibleSymbols(actualAndVisibleSymbols);
            

            // A cell that held WILD last spin is forced to WILD now, in both symbolIdentifier and
            // itemIdentifier. The loops use the last result's lengths, so they expect the new grid
            // to be at least that size.
            if (machineSettings.ENABLE_STICKY_WILDS && stickWilds && lastResultForStickyWilds != null)
            {
                for (int columnIndex = 0; columnIndex < lastResultForStickyWilds.actualSymbols.Length; columnIndex++)
                {
                    for (int rowIndex = 0; rowIndex < lastResultForStickyWilds.actualSymbols[columnIndex].Length; rowIndex++)
                    {
                        if (lastResultForStickyWilds.actualSymbols[columnIndex][rowIndex].symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
                        {
                            resultSet.actualSymbols[columnIndex][rowIndex].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
                            resultSet.actualSymbols[columnIndex][rowIndex].itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
                        }
                    }
                }
            }

            // Stored on every spin, whether or not wilds stick, so forced wilds are themselves
            // carried into the next comparison and stay for as long as stickWilds is on.
            lastResultForStickyWilds = resultSet.Clone();

            return resultSet;
        }

        /// <summary>
        /// Expects symbolsGenerator to be a SymbolsGeneratorConstReel with at least five reels.
        /// Each stop whose reel string equals symbolName gets weight 32 and every other stop gets
        /// 1. For example, a 20-stop strip with 2 matching stops totals 2×32+18 = 82.
        /// </summary>
        private void setConstantReelDebugWeights(string symbolName)
        {
            SymbolsGeneratorConstReel constReel = symbolsGenerator as SymbolsGeneratorConstReel;
            int[] array1 = new int[constReel.reelArray[0].Length];
            int[] array2 = new int[constReel.reelArray[1].Length];
            int[] array3 = new int[constReel.reelArray[2].Length];
            int[] array4 = new int[constReel.reelArray[3].Length];
            int[] array5 = new int[constReel.reelArray[4].Length];
            int[][] weightsArray = { array1, array2, array3, array4, array5 };
            // The column count is fixed at five here, regardless of the columns argument passed to
            // getResultSet.
            for (int column = 0; column < 5; column++)
            {
                for (int row = 0; row < weightsArray[column].Length; row++)
                {
                    string itemName = symbolName;
                    if (constReel.reelArray[column][row].Equals(itemName))
                    {
                        weightsArray[column][row] = 32;
                    }
                    else
                    {
                        weightsArray[column][row] = 1;
                    }
                }
            }
            // Each reel's weight array is replaced outright; the uniform reset at the start of the
            // next getResultSet call undoes it.
            for (int column = 0; column < 5; column++)
            {
                constReel.reelWeights[column] = weightsArray[column];
            }
        }
        /// <summary>
        /// Delegates to the constant-reel generator, which restores equal weights on its reel
        /// strips.
        /// </summary>
        private void setWeightsToUniform()
        {
            SymbolsGeneratorConstReel constReel = symbolsGenerator as SymbolsGeneratorConstReel;
            constReel.setWeightArrayUniform();
        }
    }
}
