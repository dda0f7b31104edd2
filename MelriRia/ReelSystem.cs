/*
 * Builds and manages the symbol strips that a slot machine's reels scroll through. Construct finds
 * the machine's Reel components, sizes a shared symbol pool, registers optional side experiences
 * from the settings and sorts the reels by reel number. For each spin, loadSpin stores the result
 * and populateAllStrips fills every reel's strip. populateLogicStrip first lays out symbol
 * dimensions around the result rows, extending tall and stacked symbols and filling the rest at
 * random. populateStrip then places pooled symbols in those slots and hands the results to the
 * reel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Plain holder for the four corner points of a reel area.
/// </summary>
public class ReelDimension
{
    public Vector3 lowerLeft;
    public Vector3 upperLeft;
    public Vector3 upperRight;
    public Vector3 lowerRight;
}
namespace MelriRia
{
    public class ReelSystem : MonoBehaviour
    {
        public static readonly int symbolsGeneratedPerFrame = 1;

        private MachineTableDimensions machineDimensions;
        private MachineType machineType;
        private bool hasJackpot;
        private string resourceRequestTag;

        private SymbolsPool symbolsPool;

        public List<Reel> reelsList = new List<Reel>();

        private List<int> symbolOdds;

        /// <summary>
        /// Extra strip symbols per buildup reel; Construct replaces the default 12 with the
        /// configured scatter anticipation length.
        /// </summary>
        private int scatterBuildupSymbolStartAddition = 12;
        /// <summary>
        /// -1 means no buildup on the current spin; otherwise it is the first reel after the one
        /// where enough buildup symbols were reached, written as a side effect of
        /// getPopulatedSymbolsForReel.
        /// </summary>
        private int scatterBuildupStartingReel = -1;

        /// <summary>
        /// Set by loadSpin; the buildup calculation reads its per-reel buildup symbol counts, so
        /// loadSpin must come before strip population when buildup is on.
        /// </summary>
        private ISpinResult spinResult;
        /// <summary>
        /// Result symbols read by populateStrip; showSymbols and loadSpin both replace them, and
        /// whichever ran last wins.
        /// </summary>
        private SymbolsArray symbolsToLoad;

        private HeightConfiguration heightConfiguration;

        /// <summary>
        /// Filled by Construct in a fixed order and consulted in that same order while laying out
        /// and populating strips.
        /// </summary>
        private List<ISideExperienceReelSystem> reelSystemSideExperiences = new List<ISideExperienceReelSystem>();
        private MachineSettings machineSettings;
        private SideExperienceDisplayGraph m_Graph;

        public int numberOfReels { get { return reelsList.Count; } }
        /// <summary>
        /// Reads reel 0 only, so all reels are taken to share one symbol size; this throws while
        /// reelsList is still empty, before Construct.
        /// </summary>
        public float symbolWidth { get { return reelsList[0].getSymbolWidth(); } }
        public int getPopulatedSymbolsForReel(int reelNumber)
        {
            // A population override returns the configured count for this reel and skips the
            // buildup calculation, so scatterBuildupStartingReel then stays -1.
            if (machineSettings.SpecialEffects.reelPopulationOverrideValues.hasPopulationOverride)
            {
                return machineSettings.SpecialEffects.reelPopulationOverrideValues.reelsNumberOfSymbols[reelNumber];
            }
            // Otherwise it is the reel's own population count plus any buildup lengthening; for
            // example 20 plus 12 on one buildup reel gives 32.
            int heightReelAddition = getScatterSymbolAdditionBuildupAdditionForReel(reelNumber);
            int symbolsToPopulate = reelsList[reelNumber].getNumberOfPopulatedSymbols() + heightReelAddition;
            return symbolsToPopulate;
        }
        public float symbolHeight { get { return reelsList[0].getSymbolHeight(); } }
        public float symbolHeightUnscaled { get { return reelsList[0].getSymbolHeightUnscaled(); } }
        public int getNumOfSymbolsInReel(int reelIndex) { return reelsList[reelIndex].symbolList.Count; }


        /// <summary>
        /// Must run before any other method, since it fills reelsList, the pool and the settings
        /// that everything else reads.
        /// </summary>
        public virtual void Construct(MachineSettings machineSettings, int machineID, SideExperienceDisplayGraph graph = null)
        {
            heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
            MachineSettingsData data = machineSettings.data;
            machineType = machineSettings.MACHINE_TYPE;
            resourceRequestTag = machineSettings.MACHINE_TAG;
            machineDimensions = machineSettings.GetMachineTableDimensions();
            hasJackpot = machineSettings.JACKPOT_CONFIGURATION.hasJackpot;
            symbolOdds = machineSettings.SYMBOL_ODDS_LIST;

            

            // The graph gets a back reference to this system before the reels are initialized with
            // it below.
            if (graph != null)
            {
                graph.reelSystem = this;
            }
            scatterBuildupSymbolStartAddition = data.scatterAnticipationLength;
            m_Graph = graph;
            this.machineSettings = machineSettings;
            if (data.sideExperiencesConfiguration.hasSymbolOddsScatterChangeSideExperience)
            {
                // Side experiences are registered in this order, which is also the order in which
                // they later modify strips.
                reelSystemSideExperiences.Add(new SymbolOddsScatterChangeReelSystem(machineSettings.MACHINE_TAG, machineSettings, this));
            }

            if (data.sideExperiencesConfiguration.hasOnReelsWildSideExperience)
            {
                reelSystemSideExperiences.Add(new OnReelsWildReelSystem(machineSettings.MACHINE_TAG, machineSettings, this));
            }

            if (data.sideExperiencesConfiguration.hasOddsTableCangeForFreeSpinsExperience)
            {
                reelSystemSideExperiences.Add(new OddsTableChangeForFreeSpinsReelSystem(machineSettings));
            }

            if (data.sideExperiencesConfiguration.symbolPopulationOddsSideExperienceConfiguration.hasSymbolPopulationOddsSideExperience)
            {
                reelSystemSideExperiences.Add(new SymbolPopulationOddsReelSystem());
            }
            if (data.sideExperiencesConfiguration.mirrorReelsConfiguration.hasMirrorReelsExperience)
            {
                reelSystemSideExperiences.Add(new MirrorReelsReelSystemSideExperience());
            }
            

            Reel[] allReels = null;
            // When IDScript markers exist under the root, reels come only from the marker whose
            // itemIdentifier equals machineID; if several match, the last one wins, and if none
            // matches allReels stays null. Without markers, every Reel under the root is used.
            IDScript[] ids = transform.root.GetComponentsInChildren<IDScript>();

            if (ids.Length > 0)
            {
                foreach (IDScript id in transform.root.GetComponentsInChildren<IDScript>())
                {
                    if (id.itemIdentifier == machineID)
                    {
                        allReels = id.gameObject.GetComponentsInChildren<Reel>();
                    }
                }
            }
            else
            {
                allReels = transform.root.GetComponentsInChildren<Reel>();
            }
            // Pool size is the sum, over the first numOfColumns reels, of rows plus that reel's
            // populated symbols; 5 columns of 3 rows with 20 populated each gives 5 × 23 = 115.
            int maxNumPopulatedSymbols = 0;
            for (int i = 0; i < machineDimensions.numOfColumns; i++)
            {
                int numPopulatedSymbols = allReels[i].getNumberOfPopulatedSymbols();
                maxNumPopulatedSymbols += machineDimensions.numOfRows + numPopulatedSymbols;
            }
            symbolsPool = gameObject.AddComponent<SymbolsPool>();
            symbolsPool.Construct(resourceRequestTag, maxNumPopulatedSymbols);

            // Each reel gets the shared pool before its Init, which receives the settings and
            // graph.
            for (int i = 0; i < allReels.Length; i++)
            {
                reelsList.Add(allReels[i]);
                allReels[i].setSymbolsPool(symbolsPool);
                allReels[i].Init(machineSettings, m_Graph);
            }
            machineDimensions = machineSettings.GetMachineTableDimensions();

            // Sorting by reelNumber makes the list index follow reel number order, which every
            // index-based method here relies on; the child search order no longer matters after
            // this.
            reelsList.Sort((Reel firstValue, Reel secondValue) => { return firstValue.reelNumber - secondValue.reelNumber; });
        }
        /// <summary>
        /// Shows a result at rest: each column's reel loads its result symbols directly, and no
        /// strip is built.
        /// </summary>
        public void showSymbols(SymbolsArray symbolsToShow)
        {
            symbolsToLoad = symbolsToShow;

            for (int reelIndex = 0; reelIndex < machineDimensions.numOfColumns; reelIndex++)
            {
                Reel reel = reelsList[reelIndex];
                Reel previousReel = null;
                if (reelIndex > 1)
                {
                    previousReel = reelsList[reelIndex - 1];
                }
                reel.loadResultSymbols(symbolsToLoad.resultSymbols[reelIndex], previousReel);
                reel.setTallOnStart(previousReel);
            }

            // Oversized symbols are moved toward negative z by the configured pop distance; break
            // stops at the first matching identifier, so a symbol moves at most once.
            if (machineSettings.data.specialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopInResult)
            {
                foreach (Reel reel in reelsList)
                {
                    foreach (Symbol symbol in reel.symbolList)
                    {
                        foreach (OddsData.SYMBOLS symbolId in machineSettings.data.specialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsIdentifiers)
                        {
                            if (symbol.dimensions.IsOfType(symbolId))
                            {
                                symbol.transform.position += new Vector3(0, 0, -machineSettings.data.specialEffects.reelAnimationSettings.
                                    overSizedSymbolsConfig.overSizedSymbolsPopDistance);
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only stores the spin; nothing is built until populateAllStrips or populateStrip runs.
        /// </summary>
        public void loadSpin(ISpinResult spinResult)
        {
            this.symbolsToLoad = spinResult.resultSet.actualSymbolsArray;
            this.spinResult = spinResult;
        }

        public Symbol InstantiateSymbol(string resourceRequestTag)
        {
            return symbolsPool.InstantiateSymbol(resourceRequestTag);
        }
        public void DestroySymbol(GameObject symbolObject)
        {
            symbolsPool.DestroySymbol(symbolObject);
        }

        public int getScatterBuildupStartingReel()
        {

            return scatterBuildupStartingReel;
        }

        private int getScatterSymbolAdditionBuildupAdditionForReel(int reelIndex)
        {
            // With scatter buildup disabled in the settings, no reel is lengthened.
            if (!machineSettings.HAS_SCATTER_BUILD_UP)
            {
                return 0;
            }
            //First two are always viewable by player
            if (reelIndex == 0 || reelIndex == 1)
            {
                return 0;
            }

            int buildupStartIndex = -1;
            int numOfBuildupTriggeringSymbols = 0;

            // Counts buildup symbols on the reels before reelIndex; the first reel where the
            // running total reaches scattersNeededForBuildup becomes buildupStartIndex.
            for (int reelTraverseIndex = 0; reelTraverseIndex < reelIndex; reelTraverseIndex++)
            {
                numOfBuildupTriggeringSymbols += spinResult.buildUpSymbolPerReel[reelTraverseIndex];
                if (buildupStartIndex == -1)
                {
                    bool shouldBuildup = numOfBuildupTriggeringSymbols >= machineSettings.data.scatterBuildupConfiguration.scattersNeededForBuildup;
                    if (shouldBuildup)
                    {
                        buildupStartIndex = reelTraverseIndex;
                        break;
                    }
                }
            }
            
            // No trigger, or a trigger already reached on reel 0, gives no lengthening.
            if (buildupStartIndex < 1)
            {
                return 0;
            }
            int reelCount = 0;
            // Side effect: records the first reel after the trigger as the buildup start,
            // overwriting earlier values during populateAllStrips.
            scatterBuildupStartingReel = buildupStartIndex + 1;
            // Counts configured buildup reels after the trigger and up to this reel, and an index
            // listed twice counts twice. Example: 2 needed, per-reel counts 1,1,0,0,0, buildup
            // reels 2,3,4 and an addition of 12 put the trigger on reel 1, so reel 2 gets 12, reel
            // 3 gets 24, reel 4 gets 36, and the starting reel is 2.
            foreach (int buildupReelIndex in machineSettings.data.scatterBuildupConfiguration.reelsToShowScatterBuildupOn)
            {
                if (buildupStartIndex < buildupReelIndex && buildupReelIndex <= reelIndex)
                {
                    reelCount++;
                }
            }
            int heightAddition = reelCount * scatterBuildupSymbolStartAddition;
            return heightAddition;
        }
        public virtual void populateAllStrips()
        {
            // Cleared first so the starting reel reflects only this spin; reels are then populated
            // in index order, each computing its own length.
            scatterBuildupStartingReel = -1;
            for (int reelIndex = 0; reelIndex < reelsList.Count; reelIndex++)
            {
                populateStrip(reelIndex, getPopulatedSymbolsForReel(reelIndex));
            }
        }

        public void resetScatterBuildupStartingReel()
        {
            scatterBuildupStartingReel = -1;
        }
        public virtual void populateStrip(int stripIndex, int numOfAddedSymbols)
        {
            Reel targetReel = reelsList[stripIndex];
            // Reel definitions are recalculated before the strip is laid out whenever the reel
            // asks for it.
            if (targetReel.shouldRecalculateReelDefinitions(stripIndex))
            {
                targetReel.calculateReelDefinitions();
            }
            Reel previousReel = null;
            if (0 < stripIndex)
            {
                previousReel = reelsList[stripIndex - 1];
            }

            int numOfVisibleSymbolsInReel = getNumOfSymbolsInReel(stripIndex);

            ResultSymbolData[] results = symbolsToLoad.resultSymbols[stripIndex];

            Symbol symbol;
            GameObject symbolObject;
            Vector3 startingPosition = targetReel.positionToAdd;
            float symbolHeight = targetReel.getSymbolHeight();
            // With nothing to add, the reel only loads its results and no strip symbols are
            // created.
            if (numOfAddedSymbols == 0)
            {
                targetReel.loadResultSymbols(results, previousReel);
                return;
            }
            

            // Padding above the results is one less than the tallest symbol height, with a minimum
            // of 1: a height of 3 gives 2, and a height of 1 still gives 1.
            int numberOfSymbolsToPutAbove = heightConfiguration.getMaxSymbolHeight() -1;
            if (numberOfSymbolsToPutAbove < 1)
            {
                numberOfSymbolsToPutAbove = 1;
            }


            SymbolDimensions symbolDimensions;

            List<string> symbolSpriteNames;
            // Filler below is the added count minus the visible symbols and the previous
            // above-result symbols, because both are reused in the strip; 20 added, 3 visible and
            // 2 previous gives 15.
            int numberOfSymbolsToPutBelow = numOfAddedSymbols - targetReel.symbolList.Count - targetReel.previousSymbolsAboveResult.Count;

            // The returned dimensions run top to bottom: padding first, then one slot per visible
            // row, then the filler below.
            SymbolDimensions[] symbolDimensionArray = populateLogicStrip(stripIndex, numberOfSymbolsToPutBelow, numberOfSymbolsToPutAbove, results);
            
            

            // New padding symbols go highest, since heightAddition counts symbol heights up from
            // positionToAdd; with 20 added, 3 visible and 2 padding they sit at 24 and 23.
            for (int i = 0; i < numberOfSymbolsToPutAbove; i++)
            {
                symbol = symbolsPool.InstantiateSymbol(resourceRequestTag);
                symbolObject = symbol.gameObject;
                int heightAddition = numOfAddedSymbols + numOfVisibleSymbolsInReel + numberOfSymbolsToPutAbove - i - 1;
                symbolObject.transform.position = new Vector3(startingPosition.x,
                        startingPosition.y + (symbolHeight * heightAddition), startingPosition.z);
                symbolObject.transform.parent = targetReel.transform;
                symbolObject.transform.localScale = Vector3.one;

                symbolDimensions = symbolDimensionArray[i];
                symbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(symbolDimensions.symbolIdentifier, symbolDimensions.itemIdentifier);
                symbol.setSymbol((int)symbolDimensions.symbolIdentifier,
                    symbolSpriteNames, machineSettings.HEIGHT_CONFIGURATION);
                symbol.setSymbol(symbolDimensions);
                targetReel.symbolsAboveStrip.Add(symbol);
                targetReel.stripList.Add(symbol);
            }

            // The current visible symbols follow the padding in stripList; near the end they are
            // lifted by numOfAddedSymbols heights to sit just under it.
            for (int i = 0; i < targetReel.symbolList.Count; i++)
            {
                targetReel.stripList.Add(targetReel.symbolList[i]);
            }
            

            for (int i = 0; i < numberOfSymbolsToPutBelow; i++)
            {
                symbol = symbolsPool.InstantiateSymbol(resourceRequestTag);
                symbolObject = symbol.gameObject;
                
                // Filler runs from numOfAddedSymbols - 1 downward, which is 19 to 5 in the
                // example.
                int heightAddition = numOfAddedSymbols - i - 1;
                symbolObject.transform.position = new Vector3(startingPosition.x,
                    startingPosition.y + (symbolHeight * heightAddition), startingPosition.z);
                symbolObject.transform.parent = targetReel.transform;
                symbolObject.transform.localScale = Vector3.one;
                
                // Skips the padding and visible-row entries of the dimension array.
                int dimensionDefinitionIndex = numberOfSymbolsToPutAbove + targetReel.symbolList.Count + i;
                symbolDimensions = symbolDimensionArray[dimensionDefinitionIndex];
                symbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(symbolDimensions.symbolIdentifier, symbolDimensions.itemIdentifier);
                symbol.setSymbol((int)symbolDimensions.symbolIdentifier,
                    symbolSpriteNames, machineSettings.HEIGHT_CONFIGURATION);
                symbol.setSymbol(symbolDimensions);
                
                targetReel.stripList.Add(symbol);
            }

            // Previous above-result symbols are appended after the filler and are not moved here.
            for (int i = 0; i < targetReel.previousSymbolsAboveResult.Count; i++)
            {
                targetReel.stripList.Add(targetReel.previousSymbolsAboveResult[i]);
            }

            // Copies of the visible symbols, with the same sprite, dimensions and original z, take
            // heights symbolList.Count - 1 down to 0 (2, 1, 0 in the example), so the strip ends
            // with them.
            for (int i = 0; i < targetReel.symbolList.Count; i++)
            {
                symbol = symbolsPool.InstantiateSymbol(resourceRequestTag);
                symbolObject = symbol.gameObject;

                int heightAddition = targetReel.symbolList.Count - i - 1;
                symbolObject.transform.position = new Vector3(startingPosition.x,
                    startingPosition.y + (symbolHeight * heightAddition), targetReel.symbolList[i].transform.position.z);
                symbolObject.transform.parent = targetReel.transform;
                symbolObject.transform.localScale = Vector3.one;

                symbolDimensions = targetReel.symbolList[i].dimensions;
                symbolSpriteNames = new List<string>()
                {
                    targetReel.symbolList[i].spriteName
                };
                symbol.setSymbol((int)symbolDimensions.symbolIdentifier,
                    symbolSpriteNames, machineSettings.HEIGHT_CONFIGURATION);
                symbol.setSymbol(symbolDimensions);
                // An animated symbol on the original is also set on the copy, together with its
                // animation object.
                if (targetReel.symbolList[i].animatedSymbol != null)
                {
                    symbol.setAnimatedSymbol(targetReel.symbolList[i].animatedSymbol);
                    var animGameObject = targetReel.symbolList[i].animatedSymbol.AnimationGameObject;
                    symbol.animatedSymbol.AnimationGameObject = animGameObject;
                }
                targetReel.stripList.Add(symbol);

            }

            // Side experiences see the complete stripList, top to bottom, before the originals are
            // moved and the results are loaded.
            foreach (ISideExperienceReelSystem reelSystem in reelSystemSideExperiences)
            {
                reelSystem.ModifyPopulationBeforeResultPopulation(stripIndex, targetReel.stripList, machineSettings);
            }


            // Lifts each original visible symbol by numOfAddedSymbols heights, 20 in the example,
            // which places it just above the filler.
            for (int i = 0; i < numOfVisibleSymbolsInReel; i++)
            {
                Symbol oldSymbol = targetReel.symbolList[i];
                oldSymbol.gameObject.transform.position += new Vector3(0, (symbolHeight * numOfAddedSymbols), 0);
            }

            // Results are loaded last, once the strip is complete.
            targetReel.loadResultSymbols(results, previousReel);
        }

        /// <summary>
        /// Returns one dimension per strip slot, top to bottom: numOfAddedSymbolsTop padding, the
        /// reel's visible rows, then numOfAddedSymbolsBottom filler.
        /// </summary>
        public SymbolDimensions[] populateLogicStrip(int stripIndex, int numOfAddedSymbolsBottom, int numOfAddedSymbolsTop, ResultSymbolData[] results)
        {
            List<SymbolDimensions> fullSymbolsList = new List<SymbolDimensions>();
            // A new SymbolDimensions is built from each configured one, and side experiences
            // adjust this list, which supplies the random picks below.
            foreach (SymbolDimensions sourceDimension in heightConfiguration.getFullSymbolDimensionList().Values)
            {
                SymbolDimensions newDimension = new SymbolDimensions(sourceDimension);
                fullSymbolsList.Add(newDimension);
            }
            foreach (ISideExperienceReelSystem reelSystem in reelSystemSideExperiences)
            {
                reelSystem.ModifySymbolDimensionsBeforeGeneration(fullSymbolsList, results);
            }

            int numOfVisibleSymbolsInTop = numOfAddedSymbolsTop;
            int numOfVisibleSymbolsInMiddle = getNumOfSymbolsInReel(stripIndex);

            int totalNumOfSymbols = numOfVisibleSymbolsInMiddle + numOfAddedSymbolsBottom + numOfAddedSymbolsTop;
            SymbolDimensions[] symbolsArray = new SymbolDimensions[totalNumOfSymbols];
            // Result rows take the configured dimension for their item; the passes below compare
            // by reference, so consecutive rows holding the same object count as one symbol.
            for (int i = 0; i < numOfVisibleSymbolsInMiddle; i++)
            {
                SymbolDimensions symbolDimensions = heightConfiguration.getSymbolDimensionByItemId(results[i].itemIdentifier);
                int symbolDimensionArrayIndex = numOfAddedSymbolsTop + i;
                symbolsArray[symbolDimensionArrayIndex] = symbolDimensions;
            }

            // Forward pass: a dimension's height is counted from its first row, and empty slots
            // right after it are filled until that height is used up. A height-3 symbol only in
            // the last visible row fills the next two filler slots; if the last two rows hold the
            // same object, it fills one.
            int numberOfHeightAtTheBottom = 0;
            SymbolDimensions currentDimension = null;
            int currentDimensionHeight = 0;
            for (int symbolDimensionArrayIndex = 0; symbolDimensionArrayIndex < totalNumOfSymbols; symbolDimensionArrayIndex++)
            {
                SymbolDimensions symbolDimensionDef = symbolsArray[symbolDimensionArrayIndex];
                if (symbolDimensionDef != currentDimension && symbolDimensionDef != null)
                {
                    currentDimension = symbolDimensionDef;
                    currentDimensionHeight = currentDimension.height;
                }
                if (symbolsArray[symbolDimensionArrayIndex] == null && 0 < currentDimensionHeight)
                {
                    symbolsArray[symbolDimensionArrayIndex] = currentDimension;
                    numberOfHeightAtTheBottom++;
                }
                currentDimensionHeight--;
            }
            // Backward pass from the last result row: height is counted from a dimension's last
            // row upward, restarting when it runs out, and empty padding slots above are filled. A
            // height-3 symbol in the first visible row with 2 padding slots fills both, and a
            // stacked dimension fills every empty slot above it.
            int numberOfHeightAtTheTop = 0;
            currentDimension = null;
            currentDimensionHeight = 0;

            int lastElementToAdd = numOfAddedSymbolsTop + results.Length - 1;
            for (int symbolDimensionArrayIndex = lastElementToAdd; 0 <= symbolDimensionArrayIndex; symbolDimensionArrayIndex--)
            {
                SymbolDimensions symbolDimensionDef = symbolsArray[symbolDimensionArrayIndex];
                if (symbolDimensionDef != currentDimension || currentDimensionHeight == 0)
                {
                    
                    if (symbolDimensionDef != null)
                    {
                        currentDimension = symbolDimensionDef;
                        currentDimensionHeight = currentDimension.height;
                    }
                }
                if (symbolsArray[symbolDimensionArrayIndex] == null && 0 < currentDimensionHeight)
                {
                    symbolsArray[symbolDimensionArrayIndex] = currentDimension;
                    numberOfHeightAtTheTop++;
                }
                else if (symbolsArray[symbolDimensionArrayIndex] == null && currentDimension != null && currentDimension.isStack)
                {
                    symbolsArray[symbolDimensionArrayIndex] = currentDimension;
                    numberOfHeightAtTheTop++;
                }
                currentDimensionHeight--;
            }
            
            // Remaining filler starts after the extended slots. Each pick asks for a height of at
            // most the slots left and is written into as many consecutive slots as its height,
            // e.g. with 5 left a height-3 pick fills 3 and the next pick may be at most 2 tall.
            int numberOfSymbolsBottom = numOfAddedSymbolsBottom - numberOfHeightAtTheBottom;
            SymbolDimensions dimension = null;
            int remainingHeight = 0;
            for (int i = 0; i < numberOfSymbolsBottom; i++)
            {
                int symbolDimensionArrayIndex = i + numOfAddedSymbolsTop + numOfVisibleSymbolsInMiddle + numberOfHeightAtTheBottom;

                if (remainingHeight == 0)
                {
                    int heightLeft = numberOfSymbolsBottom - i;
                    if (heightLeft == 0)
                    {
                        heightLeft = 1;
                    }
                    dimension = Symbol.getRandomSymbolWithMaxHeight(stripIndex, heightLeft, fullSymbolsList);
                    remainingHeight = dimension.height;
                }
                symbolsArray[symbolDimensionArrayIndex] = dimension;

                remainingHeight--;
            }
            // Padding not taken by extended symbols is the top part, from index 0 on, and is
            // filled the same way.
            int numberOfSymbolsTop = numOfAddedSymbolsTop - numberOfHeightAtTheTop;
            remainingHeight = 0;
            for (int i = 0; i < numberOfSymbolsTop; i++)
            {
                int symbolDimensionArrayIndex = i;
                
                if (remainingHeight == 0)
                {
                    int heightLeft = numberOfSymbolsTop - i;
                    if (heightLeft == 0)
                    {
                        heightLeft = 1;
                    }
                    dimension = Symbol.getRandomSymbolWithMaxHeight(stripIndex, heightLeft, fullSymbolsList);
                    remainingHeight = dimension.height;
                }
                symbolsArray[symbolDimensionArrayIndex] = dimension;

                remainingHeight--;
            }

            return symbolsArray;
        }

        public void resetCollection()
        {
            for (int reelIndex = 0; reelIndex < reelsList.Count; reelIndex++)
            {
                reelsList[reelIndex].resetStrip();
            }
        }

        public void removeSymbolsBelowCollection()
        {
        }

        /// <summary>
        /// x is the reel index after sorting and y the row among that reel's visible symbols;
        /// out-of-range values throw.
        /// </summary>
        public Symbol getSymbol(int x, int y)
        {
            return reelsList[x].symbolList[y];
        }
        
        public void StopAllReels()
        {
            foreach (var reel in reelsList)
            {
            }
        }
        public void ResetReelsPosition()
        {
            foreach (var reel in reelsList)
            {
                reel.resetPositions();
            }
        }

        /// <summary>
        /// Whichever symbols showSymbols or loadSpin stored last.
        /// </summary>
        public SymbolsArray GetsymbolsToLoad() => symbolsToLoad;
    }
}
