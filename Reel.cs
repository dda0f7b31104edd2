/*
 * Drives one vertical column of symbols: it records the column's layout, fills its visible cells
 * from spin results, builds and removes the merged graphics that cover several cells, and sends
 * each step to a list of per-reel side experiences. Awake measures spacing and stores the start
 * positions from symbolList. Init then builds the side experience list from machine settings flags
 * and loads extra prefabs, so it must run before loadResultSymbols or any tall-symbol placement.
 * After movement, resetPositions moves transforms back to their start. resetStrip and
 * removeSymbolsBelowFinal return unused symbols through the pool given to setSymbolsPool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reel : MonoBehaviour {

	//WHere to add this symbol
	//Set by reelmanager. Used to calculate reel dimensions. Might want to set in inspector
	[HideInInspector]
	public Vector3 			positionToAdd;
	/// <summary>
	/// Reel transform position captured by calculateReelDefinitions; resetPositions returns the
	/// reel here and measures how far it had moved.
	/// </summary>
	private Vector3			originalPosition;
	/// <summary>
	/// World position of the first visible symbol; resetPositions rebuilds every visible symbol's x
	/// and y from this point.
	/// </summary>
	private Vector3			originalFirstSymbolPosition;
    /// <summary>
    /// One z value per visible symbol, read by index in resetPositions, so it must stay as long as
    /// symbolList; only calculateReelDefinitions rebuilds it.
    /// </summary>
    private List<Vector3>	originalSymbolPositions;

    /// <summary>
    /// Used with numOfPopulatedSymbols in getNumberOfPopulatedSymbols: each reel after the first
    /// gets this many more.
    /// </summary>
    public int populatedSymbolsStep = 5;
    public int numOfPopulatedSymbols = 12;

	[HideInInspector]
	public float			xDistanceBetweenSymbols;				//Gets set in reel manager
	/// <summary>
	/// Same spacing as yDistanceBetweenSymbols but taken from local positions, so it differs from
	/// it when a parent is scaled.
	/// </summary>
	private float			yDistanceBetweenSymbolsUnscaled;
	/// <summary>
	/// World distance from symbol 0 down to symbol 1, positive when symbol 0 sits higher; it is
	/// only measured while still zero, so a later recalculation keeps the first value.
	/// </summary>
	public float			yDistanceBetweenSymbols { get; private set; }
	[HideInInspector]
	public Vector3			centerPosition;

	/// <summary>
	/// Treated as one-based: every place that needs a zero-based index subtracts one.
	/// </summary>
	public int				reelNumber;							//Index of this reel

	/// <summary>
	/// Set only in Init; result loading, tall-symbol placement and prefab loading all read it.
	/// </summary>
	private MelriRia.MachineSettings			machineSettings;
	/// <summary>
	/// Given by setSymbolsPool; resetStrip and removeSymbolsBelowFinal hand symbols back through
	/// it.
	/// </summary>
	private SymbolsPool                             symbolsPool;
	/// <summary>
	/// Created in Awake; gives animated graphics in placeTallSymbols and takes them back when tall
	/// graphics are removed.
	/// </summary>
	private MelriRia.AnimatedSymbolPool			animatedSymbolPool;
	/// <summary>
	/// Visible cells, index 0 first; resetPositions places each later index one spacing lower.
	/// calculateReelDefinitions reads entries 0, 1 and the last, so it needs at least two.
	/// </summary>
	public List<Symbol>		symbolList = new List<Symbol>();	//Defined in inspector / reelmanager

	/// <summary>
	/// placeTallSymbols walks the front of this list, and place3DAnimatedSymbols reads its first
	/// symbolList.Count entries.
	/// </summary>
	[HideInInspector]
	public List<Symbol>		stripList = new List<Symbol>(); //Contains everything but visible symbols
	public List<Symbol> symbolsAboveStrip { get; private set;}	//The symbols that were above the symbol list as we spin. Result symbols get placed above symbol list + offset, not about a strip list.

	/// <summary>
	/// Filled by resetPositions from symbolsAboveStrip; its count is taken off the number of strip
	/// cells placeTallSymbols walks.
	/// </summary>
	public List<Symbol> previousSymbolsAboveResult { get; private set;}	//The symbols that were above the symbol list as we spin. Result symbols get placed above symbol list + offset, not about a strip list.

	[HideInInspector]
	public List<GameObject>	reelObjects = new List<GameObject>();				//Tall symbol / whatever objects that the machine designer put there. These shoudl animate down too
	/// <summary>
	/// Not parented here; every entry is destroyed and the list cleared by the next onSpinStart.
	/// </summary>
	private List<GameObject>	m_ReelObjectsToDestroyOnSpinStart = new List<GameObject>();				//Reel Objects that we created in the last round, that got stuck somewhere in the middle of the reel. We function to destroy them when the next round starts
	[HideInInspector]
	public List<GameObject>	resultTallSymbols = new List<GameObject>();				//The tall symbol if there are tall symbols

	//Sideexperiences
	private List<MelriRia.ISideExperienceOnReel>	onReelSideExperiences = new List<MelriRia.ISideExperienceOnReel>();		//There might be different side experiences. As we add more, might as well generelise it

	/// <summary>
	/// Maps an item identifier to one loaded prefab; each tall graphic made for that item gets a
	/// fresh copy as a child. Created in calculateReelDefinitions and filled by
	/// loadSymbolsSpecialPrefabs during Init.
	/// </summary>
	private Dictionary<string, GameObject> generatedSymbolPrefabGraphicGameObjectDictionary;	//Saves defined gameObject so it won't be created with every symbol

	/// <summary>
	/// Adds an object that later gets destroyed by removeNonResultReelObjects, which resetStrip
	/// calls.
	/// </summary>
	public void addReelObject(GameObject reelObject)
	{
		reelObjects.Add(reelObject);
		// Parenting makes the object move with the reel transform during the spin.
		reelObject.transform.parent = this.transform;
	}

	/// <summary>
	/// Only listed; the object is destroyed when onSpinStart next runs.
	/// </summary>
	public void addReelObjectsToDestroyOnSpinStart(GameObject reelObject)
	{
		m_ReelObjectsToDestroyOnSpinStart.Add(reelObject);
	}

	
	/// <summary>
	/// Creates the pool and measures the layout from the symbols placed in the scene, so these
	/// values are ready before Init.
	/// </summary>
	void Awake()
	{
		animatedSymbolPool = new MelriRia.AnimatedSymbolPool();
		calculateReelDefinitions();
	}

	/// <summary>
	/// Measures the layout and stores the start positions of the reel and its visible symbols.
	/// </summary>
	public void calculateReelDefinitions()
	{
		// Both above-strip lists start empty here; resetPositions later moves entries from one to
		// the other.
		symbolsAboveStrip = new List<Symbol> ();
		previousSymbolsAboveResult = new List<Symbol> ();

		generatedSymbolPrefabGraphicGameObjectDictionary = new Dictionary<string, GameObject>();

		//All the stuff here is for reel objects, not central. I need to know where to put them
		//Define symbol sizes. Not sure whether we should put it in the inspector in the future?!

		xDistanceBetweenSymbols = symbolList[0].sprite.GetUntrimmedBounds().size.x;
		
		// Example: symbol 0 at y 3 and symbol 1 at y 1.5 give a spacing of 1.5.
		if(yDistanceBetweenSymbols == 0)
		{
			yDistanceBetweenSymbols = symbolList[0].transform.position.y - symbolList[1].transform.position.y;
			yDistanceBetweenSymbolsUnscaled = symbolList[0].transform.localPosition.y - symbolList[1].transform.localPosition.y;
		}
		
		centerPosition = this.gameObject.transform.position;
		// Copy of the last visible symbol's world position; getViewportBounds treats it as the
		// centre of the bottom cell.
		positionToAdd = new Vector3(symbolList[symbolList.Count -1].transform.position.x,symbolList[symbolList.Count -1].transform.position.y,symbolList[symbolList.Count -1].transform.position.z);
		
		//---------------
		originalPosition = this.transform.position;
		
		originalFirstSymbolPosition = symbolList[0].gameObject.transform.position;
		// Filled in symbolList order so index i matches symbol i in resetPositions.
		originalSymbolPositions = new List<Vector3>();
		
		foreach(Symbol symbol in symbolList)
		{
			originalSymbolPositions.Add(symbol.gameObject.transform.position);
		}
	}

	/// <summary>
	/// Example: 12 symbols, step 5, reel 3 gives 12 + 5 × 2 = 22; reel 1 gives exactly 12.
	/// </summary>
	public int getNumberOfPopulatedSymbols()
	{
		return numOfPopulatedSymbols + populatedSymbolsStep * (reelNumber - 1);
	}

	/// <summary>
	/// Each enabled flag appends one side experience, in this fixed order, and the list is never
	/// cleared, so calling Init twice adds each one again. The order matters later, because
	/// shouldAnimateReel and shouldRecalculateReelDefinitions stop at the first experience that
	/// decides.
	/// </summary>
	public void Init(MelriRia.MachineSettings machineSettings, MelriRia.SideExperienceDisplayGraph graph)
	{
		this.machineSettings = machineSettings;

        if (machineSettings.data.sideExperiencesConfiguration.hasScatterToStickyWildSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelScatterToStickyWildSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasWildTunesSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWildTunesSideExperience(machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasTimedChallengeExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelTimedChallengeSideExperience());
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasNightOfTheWolfExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelNightOfTheWolfSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasTeslaCoilExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelTeslaSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.mirrorReelsConfiguration.hasMirrorReelsExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelMirrorReelsSideExperience());
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasTornadoSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelTornadoSlotsSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.puzzleSideExperienceConfiguration.hasPuzzleSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelPuzzleSideExperience(machineSettings.MACHINE_TAG));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasEnforceReelStateExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelEnforceReelStateExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWildDragonSideExperience(machineSettings.MACHINE_TAG, machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelSymbolsToWildSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelSymbolSideBarSideExperience(machineSettings.MACHINE_TAG));
        }

        if (machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWildExpandedSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWildMultiplierSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasJumpingWildsExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelJumpingWildsSideExperience(machineSettings, machineSettings.MACHINE_TAG, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelConstReelChangeSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelSelectConstReelByItemSideExperience(machineSettings.MACHINE_TAG, machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelMatchAnySideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelGenieSideExperience(machineSettings.MACHINE_TAG, machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelAllWaysWildSideExperience(machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSecondStrikeSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelSecondStrike());
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelRespinSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelStickySymbolsSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelSymbolSwappingSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelFreeSpinNumberGeneratorSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.useNodeSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelNodeSideExperience(graph));
        }

        // Added only when the minimum bet level is above 1; a value of 1 or lower adds nothing.
        if (machineSettings.data.minimumBetJackpotEligibility > 1)
        {
            onReelSideExperiences.Add(new MelriRia.ReelJackpotEligibilitySideExperience(machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasWildPathSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWildPathSideExperience(machineSettings.MACHINE_TAG, machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
        {
            MelriRia.ReelAdditionalFreeSpinsFromSymbol sideExperience = new MelriRia.ReelAdditionalFreeSpinsFromSymbol(this);
            onReelSideExperiences.Add(sideExperience);
        }

        if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
        {
            MelriRia.ReelConsecutiveWinsSideExperience sideExperience = new MelriRia.ReelConsecutiveWinsSideExperience(machineSettings.MACHINE_TAG, machineSettings, this);
            onReelSideExperiences.Add(sideExperience);
        }


        if (machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.hasBlankPadding) {
			onReelSideExperiences.Add (new MelriRia.ReelBlankSymbolsPadding(machineSettings, this));
		}

        if (machineSettings.data.sideExperiencesConfiguration.tallSymbolLockSideExperienceConfiguration.hasSymbolLockSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelTallSymbolLockSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasDragonChiliSideExperience)
        {
            // This constructor gets the zero-based reel index.
            onReelSideExperiences.Add(new MelriRia.DragonChiliReelSideExperience(reelNumber - 1));
        }

        if (machineSettings.data.sideExperiencesConfiguration.CluedoSideExperienceConfiguration.hasCluedoSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelCluedoSideExperience(this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.rewardFromSymbolSideExperienceConfiguration.hasRewardFromSymbolSideExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelRewardFromSymbolSideExperience(this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.has3dReelsExperience) {
            onReelSideExperiences.Add (new MelriRia.ReelGoldenReels(this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.rewardOnTriggerSideExperienceConfiguration.hasRewardOnTriggerSideExperience) {
            onReelSideExperiences.Add (new MelriRia.ReelRewardOnTriggerSideExperience(this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.thunderCatSideExperienceConfigurations.hasThunderCatSideExperience) {
            onReelSideExperiences.Add (new MelriRia.ReelThunderCatSideExperience(machineSettings, this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.bunnyHopSideExperienceConfiguration.hasBunnyHopSideExperience) {
            onReelSideExperiences.Add (new MelriRia.ReelBunnyHopSideExperience());
        }

        if (machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.hasRaccoonHoodExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelRaccoonHoodSideExperience(this));
        }

        if (machineSettings.data.sideExperiencesConfiguration.wonderlandMagicSideExperienceConfigurations.hasExperience)
        {
            onReelSideExperiences.Add(new MelriRia.ReelWonderlandMagicSideExeprience(reelNumber - 1));
        }

        // Stage data can add one more experience after all flag-driven ones; prefab loading comes
        // last and needs machineSettings, set at the top.
        handleStageData(machineSettings.data.instanceStageData.stageData);

		loadSymbolsSpecialPrefabs();
	}

	/// <summary>
	/// A null stage data adds nothing, and only the timed challenge type adds an experience; every
	/// other type is ignored.
	/// </summary>
	public void handleStageData(MelriRia.IStageData stageData)
	{
		if(stageData != null)
		{
			switch (stageData.getStageDataType())
			{
			case MelriRia.eStageDataType.TIMED_CHALLENGE_DATA:
				onReelSideExperiences.Add (new MelriRia.ReelChallengeExperience ());
				break;
			}
		}
	}

	/// <summary>
	/// Must be called before resetStrip or removeSymbolsBelowFinal, which use the pool without
	/// checking it.
	/// </summary>
	public void setSymbolsPool(SymbolsPool pool)
	{
		symbolsPool = pool;
	}

	//Call this on spin end to reset positions
	public void resetPositions()
	{
		// Measured before the reset. Example: reel moved down 4.5 gives (0, -4.5, 0); adding it
		// back to children of the reel cancels the reset, so they stay where they were on screen.
		Vector3	difference = transform.position	- originalPosition;

        transform.position = originalPosition;

        //Reposition symbols to original location. We are doing this because they might have been cut, and we don't want to rely on the associated arithmetic.
        for (int i = 0; i < symbolList.Count; i++)
        {
            // x comes from the first symbol and y steps down one spacing per index, so any drift
            // during the spin is thrown away.
            symbolList[i].gameObject.transform.position = new Vector3(
                                                                    originalFirstSymbolPosition.x,
                                                                    originalFirstSymbolPosition.y - i * yDistanceBetweenSymbols,
                                                                    originalSymbolPositions[i].z
                                                                );
        }

		//Offset tall symbols
		foreach(GameObject tallSymbol in resultTallSymbols)
		{
			tallSymbol.transform.position += difference;
		}
		
		foreach(Symbol symbol in symbolsAboveStrip)
		{
			symbol.transform.position += difference;
		}

		// Hands this spin's above-strip symbols to the next placeTallSymbols call, which skips
		// that many strip cells.
		previousSymbolsAboveResult.Clear();
		previousSymbolsAboveResult.AddRange(symbolsAboveStrip);

		symbolsAboveStrip.Clear();
	}
	
	/// <summary>
	/// Box around the visible cells. Example: 3 cells of height 1.5, width 2, bottom cell at y 0:
	/// height 4.5, lower edge -0.75, centre y 1.5.
	/// </summary>
	public Bounds getViewportBounds()
	{
		float height = getSymbolHeight()* (symbolList.Count);
		float width = getSymbolWidth();
		
		Vector3 lowerCenter = positionToAdd - new Vector3(0,getSymbolHeight() * 0.5f);
		Vector3 center = lowerCenter + new Vector3(0,height*0.5f);
		
		return new Bounds(center, new Vector3(width,height));
	}
	
	public float getSymbolWidth()
	{
		return xDistanceBetweenSymbols;
	}
	
	public float getSymbolHeight()
	{
		return yDistanceBetweenSymbols;
	}

	//Might be an issue with symbols that have been scaled, this'll be the unscaled version
	public float getSymbolHeightUnscaled()
	{
		return yDistanceBetweenSymbolsUnscaled;
	}
	
	/// <summary>
	/// Needs at least symbolList.Count entries in result, and extra entries are ignored. Side
	/// experiences are reset first, then see each symbol after it is set, and see the strip only
	/// after tall graphics are rebuilt.
	/// </summary>
	public void loadResultSymbols(MelriRia.ResultSymbolData[] result, Reel previousReel)
	{
		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			sideExperience.Reset();
		}

		for(int i = 0; i < symbolList.Count; i++)
		{
			MelriRia.ResultSymbolData resultDataForSymbol = result[i];

            string symbolItemId = resultDataForSymbol.itemIdentifier;
            // The dimensions are used without a null check, so every result item id is expected to
            // have them.
            MelriRia.SymbolDimensions dimensions = machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(symbolItemId);
			
			Symbol symbol = symbolList[i];

            List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(dimensions.symbolIdentifier, dimensions.itemIdentifier);

            // The symbol is set twice: first sprite names and symbol index, then its full
            // dimensions.
            symbol.setSymbol((int)dimensions.symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
            symbol.setSymbol(dimensions);

            foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
			{
				sideExperience.HandleResultSymbol(symbol, resultDataForSymbol);
			}
		}
		
		//Replace the symbols
		removeResultTallSymbol();
		// Off-screen result graphics go first, so the new ones join a list holding only graphics
		// still near the view.
		placeTallSymbols(previousReel);

		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			sideExperience.HandleStripList(stripList);
		}
	}

	/// <summary>
	/// Picks one of the tall sprite names for the symbol at random; Unity's integer Random.Range
	/// excludes its upper bound, so the index runs from 0 to Count - 1. Returns null when there are
	/// none, and callers then use the item identifier as the sprite name.
	/// </summary>
	private string getTallSymbolSpriteName(int symbolIndex)
	{
        List<string> tallSymbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetTallSymbolSpriteNames((OddsData.SYMBOLS)symbolIndex);
        if (tallSymbolSpriteNames != null && 0 < tallSymbolSpriteNames.Count)
        {
            int randomSpriteIndex = Random.Range(0, tallSymbolSpriteNames.Count);
            return tallSymbolSpriteNames[randomSpriteIndex];
        }
		return null;
	}

    /// <summary>
    /// Same random choice as the other overloads, looked up by a string identifier.
    /// </summary>
    private string getTallSymbolSpriteName(string symbolIdentifier)
    {
        List<string> tallSymbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetTallSymbolSpriteNames(symbolIdentifier);
        if (tallSymbolSpriteNames != null && 0 < tallSymbolSpriteNames.Count)
        {
            int randomSpriteIndex = Random.Range(0, tallSymbolSpriteNames.Count);
            return tallSymbolSpriteNames[randomSpriteIndex];
        }
        return null;
    }

    /// <summary>
    /// Same random choice, looked up by full dimensions; the placement methods use this overload.
    /// </summary>
    private string getTallSymbolSpriteName(MelriRia.SymbolDimensions symbolDimensions)
    {
        List<string> tallSymbolSpriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetTallSymbolSpriteNames(symbolDimensions);
        if (tallSymbolSpriteNames != null && 0 < tallSymbolSpriteNames.Count)
        {
            int randomSpriteIndex = Random.Range(0, tallSymbolSpriteNames.Count);
            return tallSymbolSpriteNames[randomSpriteIndex];
        }
        return null;
    }

    /// <summary>
    /// Returns null for an index outside stripList so a shorter previous reel does not throw during
    /// placement.
    /// </summary>
    private Symbol getSymbolAtIndex(int index)
    {
        if (0 <= index && index < this.stripList.Count)
        {
            return this.stripList[index];
        }
        return null;
    }

   
    //Place tall symbols on first start
    //The only difference between this and the other one is that the first symbol list has already been alrigned back to the start (They don't skip the dissapearing symbols)
    public void setTallOnStart(Reel previousReel)
    {
        // Walks the visible cells once; after a tall symbol the index jumps past the cells it
        // covers.
        for (var i = 0; i < this.symbolList.Count; i++)
        {
            MelriRia.SymbolDimensions symbolDimensions = this.machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(this.symbolList[i].dimensions.itemIdentifier);
            var height = 1;
            if (symbolDimensions != null)
            {
                height = symbolDimensions.height;
            }
            // A visible item id without dimensions keeps height 1 and is not treated as tall.
            var tall = symbolDimensions != null && !symbolDimensions.isStack && 1 < height;
            if (tall)
            {
                // If we're spinning on the next reel, we should use the width of the previous reel's symbol
                var width = symbolDimensions.width;
                var useSymbolWidthFromPreviousReel = false;
                // When the previous reel's symbol in this row is wider than one, this reel takes
                // that width minus one. Example: width 3 there gives 2 here, and no graphic is
                // made, because the previous reel's graphic already spans this cell.
                if (previousReel != null && previousReel.symbolList.Count > i)
                {
                    var previousReelSymbol = previousReel.symbolList[i];
                    if (previousReelSymbol != null && 1 < previousReelSymbol.width)
                    {
                        useSymbolWidthFromPreviousReel = true;
                        width = (int)previousReelSymbol.width - 1;
                    }
                }

                this.symbolList[i].height = height;
                this.symbolList[i].width = width;

                // With the loop's own i++ the next visited cell is i + height.
                if (useSymbolWidthFromPreviousReel)
                {
                    // Skip the next cell since we don't need to double up
                    i += height - 1;
                }
                else
                {
                    GameObject graphicsGameObject = new GameObject();

                    string spriteName = getTallSymbolSpriteName(this.symbolList[i].dimensions);
                    if (spriteName == null)
                    {
                        spriteName = symbolDimensions.itemIdentifier;
                    }

                    // Uses the first visible symbol's sprite collection; the fallback name is the
                    // item identifier.
                    tk2dSprite sprite = tk2dSprite.AddComponent(graphicsGameObject, this.symbolList[0].sprite.Collection, this.symbolList[0].sprite.GetSpriteIdByName(spriteName));
                    if (generatedSymbolPrefabGraphicGameObjectDictionary.ContainsKey(symbolDimensions.itemIdentifier))
                    {
                        GameObject extraSymbolGraphics = (GameObject)GameObject.Instantiate(generatedSymbolPrefabGraphicGameObjectDictionary[symbolDimensions.itemIdentifier]);
                        extraSymbolGraphics.transform.position = new Vector3(0, 0, -0.001f);
                        extraSymbolGraphics.transform.parent = graphicsGameObject.transform;
                    }

                    // Amount to shift down so the symbols take up the whole cell
                    float graphicsYOffset = (float)yDistanceBetweenSymbols * ((float)height - 1) / 2f;

                    // Amount to shift left or right so the symbols take up the whole cell
                    float graphicsXOffset = (-1 * sprite.GetUntrimmedBounds().size.x) / (float)symbolDimensions.width;
                    if (symbolDimensions.width == 1)
                    {
                        graphicsXOffset = 0;
                    }
                    float zOffset = 0.1f;

                    // Example: height 3, spacing 1.5, untrimmed width 4, dimension width 2: y
                    // offset 1.5 and x offset -2, so the graphic lands 1.5 lower, 2 to the right
                    // and 0.1 lower in z than cell i's sprite.
                    graphicsGameObject.transform.position = symbolList[i].sprite.transform.position - new Vector3(graphicsXOffset, graphicsYOffset, zOffset);

                    for (int j = 0; j < height; j++)
                    {
                        // Stops at the bottom: with 3 cells and a height-3 symbol at cell 2, only
                        // cell 2 is updated.
                        if ((i + j) < this.symbolList.Count)
                        {
                            this.symbolList[i + j].setSymbol(symbolDimensions);
                            // Hides each covered cell's own sprite so only the merged graphic
                            // shows.
                            this.symbolList[i + j].sprite.gameObject.SetActive(false);
                        }
                    }

                    // Skip ahead so we don't re-calculate for symbols we just handled
                    i += height - 1;

                    // The "tall" prefix makes resetStrip skip this object; removeResultTallSymbol
                    // handles it instead.
                    graphicsGameObject.transform.tag = "tallResultSymbol";

                    resultTallSymbols.Add(graphicsGameObject);
                    graphicsGameObject.transform.parent = this.gameObject.transform;
                }
            }
        }
    }
		
	//Cut to result, place tall symbols in the right place while
	public void placeTallSymbols(Reel previousReel)
	{
		// Counts how many more strip cells the current tall graphic still covers; it, graphicsNode
		// and animatedSymbol carry over from one loop step to the next.
		int tallSymbolAdjustSpaceLeft = 0;

        var spriteCollection = symbolList[0].sprite.Collection;
        tk2dSprite graphicsNode = null;
        MelriRia.IAnimatedSymbol animatedSymbol = null;

		// One less than the tallest configured symbol, never below 1. Example: tallest 4 gives 3,
		// tallest 1 gives 0, raised to 1.
		var maxSymbolHeight = this.machineSettings.HEIGHT_CONFIGURATION.getMaxSymbolHeight() - 1;
		if (maxSymbolHeight < 1)
		{
			maxSymbolHeight = 1;
		}

        // Example: 20 strip symbols, 3 visible, 2 kept from above gives 15 steps; a negative count
        // runs none.
        var spinningSymbolsCount = this.stripList.Count - this.symbolList.Count - this.previousSymbolsAboveResult.Count;
		for(int i = 0; i < spinningSymbolsCount; i++)
		{
			//For each symbol strip([we want to place the graphical symbol a bit above the strip]) symbol, see if it's tall, check against total height, place it in the correct x
			Symbol currentSymbolInStrip = stripList[i];

            currentSymbolInStrip.Reset();

            MelriRia.SymbolDimensions dimensions = currentSymbolInStrip.dimensions;
            var height = 1;
            var width = 1;
            if (dimensions != null)
            {
                height = dimensions.height;
                width = dimensions.width;
            }

            Symbol previousReelSymbol = null;
			// A wide symbol on the previous reel in this row carries over: width drops by one, its
			// graphic and animation are shared, and the counter of 1 covers just this cell without
			// making a new graphic.
			if (previousReel != null)
			{
                previousReelSymbol = previousReel.getSymbolAtIndex(i);
				if (previousReelSymbol != null && 1 < previousReelSymbol.width)
				{
					width = (int)previousReelSymbol.width - 1;
                    graphicsNode = previousReelSymbol.graphicsNode;
                    animatedSymbol = previousReelSymbol.animatedSymbol;
                    tallSymbolAdjustSpaceLeft = 1;
				}
			}

            var createAndStartTall = 1 < height;

            // A new graphic needs no cover left from an earlier one, a height different from what
            // the cell already records, and a non-stack symbol.
            var createNewGraphicsNode = tallSymbolAdjustSpaceLeft == 0 && currentSymbolInStrip.height != height && !dimensions.isStack;

            GameObject newGameObject = null;
			// The counter is set to the full height, including this cell, and the coverage step
			// below counts it down in this same step.
			if (createNewGraphicsNode && createAndStartTall)
			{
				tallSymbolAdjustSpaceLeft = height;
				newGameObject = new GameObject("GeneratedSymbolGraphic");

				if (MelriRia.AnimatedSymbolFactory.hasSymbolAnimation(dimensions, machineSettings))
				{
					animatedSymbol = MelriRia.AnimatedSymbolFactory.addAnimatedSymbolToObject(newGameObject, dimensions, machineSettings);
                    // Lets placed animations be split back into single cells through
                    // onAnimatedSymbolSplit.
                    animatedSymbol.onAnimatedSymbolSplit = onAnimatedSymbolSplit;
				}
				
				string spriteName = getTallSymbolSpriteName(currentSymbolInStrip.dimensions);
				if (spriteName == null)
				{
					spriteName = dimensions.itemIdentifier;
				}

                graphicsNode = tk2dSprite.AddComponent(newGameObject, spriteCollection, currentSymbolInStrip.sprite.GetSpriteIdByName(spriteName));
				
				if (this.generatedSymbolPrefabGraphicGameObjectDictionary.ContainsKey(currentSymbolInStrip.dimensions.itemIdentifier) == true)
				{
					GameObject extraSymbolGraphics = (GameObject)GameObject.Instantiate(this.generatedSymbolPrefabGraphicGameObjectDictionary[currentSymbolInStrip.dimensions.itemIdentifier]);
					extraSymbolGraphics.transform.position = new Vector3(0, 0, -0.001f);
					extraSymbolGraphics.transform.parent = newGameObject.transform;
				}
				
				// Amount to shift down so the symbols take up the whole cell
				float graphicsYOffset = -(float)yDistanceBetweenSymbols * ((float)height - 1) / 2f;
				
				// Amount to shift left or right so the symbols take up the whole cell
				float graphicsXOffset = ((float)graphicsNode.GetUntrimmedBounds().size.x) / (float)width;
				if (dimensions.width == 1)
				{
					graphicsXOffset = 0;
				}
				float zOffset = -0.1f;
				
				// Example: height 3, spacing 1.5, untrimmed width 4, width 2: offsets (+2, -1.5,
				// -0.1) are added, giving the same net shift as setTallOnStart.
				newGameObject.transform.position = currentSymbolInStrip.sprite.transform.position + new Vector3(graphicsXOffset, graphicsYOffset, zOffset);

                newGameObject.transform.parent = this.gameObject.transform;
            }

            // Near-result cells count as in range. Example: 3 visible cells, height 1,
            // maxSymbolHeight 3: steps 0 to 7 qualify.
            bool isInResultRange = i - height - maxSymbolHeight <= symbolList.Count;

            // Each covered cell hides its sprite and records the shared graphic and size, so later
            // steps know it is already part of a tall symbol.
            if (tallSymbolAdjustSpaceLeft > 0)
			{
				tallSymbolAdjustSpaceLeft--;
				
                currentSymbolInStrip.sprite.gameObject.SetActive(false);
                currentSymbolInStrip.graphicsNode = graphicsNode;
                currentSymbolInStrip.height = height;
                currentSymbolInStrip.width = width;
            }
            else if (isInResultRange)
            {
                // Single cells near the result get a pooled animation when one exists for their
                // dimensions; a null leaves the plain sprite.
                animatedSymbol = this.animatedSymbolPool.Instantiate(dimensions, this.machineSettings);
                if (animatedSymbol != null)
                {
                    newGameObject = animatedSymbol.getTransform.gameObject;

                    newGameObject.transform.position = currentSymbolInStrip.sprite.transform.position;
                    newGameObject.transform.parent = this.gameObject.transform;
                }
            }

            if (animatedSymbol != null)
            {
                animatedSymbol.setResourceRequestString(this.machineSettings.MACHINE_TAG);
                currentSymbolInStrip.setAnimatedSymbol(animatedSymbol);
                currentSymbolInStrip.animatedSymbol.AnimationGameObject = newGameObject;
            }

            // In-range graphics go to resultTallSymbols and are removed once far below the view;
            // the rest go to reelObjects, which resetStrip destroys.
            if (newGameObject != null)
            {
                if (isInResultRange)
                {
                    newGameObject.transform.tag = "tallResultSymbol";
                    resultTallSymbols.Add(newGameObject);
                }
                else
                {
                    newGameObject.transform.tag = "tallSymbol";
                    this.reelObjects.Add(newGameObject);
                }
            }
		}
	}

    /// <summary>
    /// Reads an animation component from each of the first symbolList.Count strip symbols, so
    /// stripList must be at least that long.
    /// </summary>
    public void place3DAnimatedSymbols()
    {
        for (var i = 0; i < this.symbolList.Count; i++)
        {
            Symbol symbol = this.stripList[i];
            symbol.setAnimatedSymbol(symbol.GetComponent<MelriRia.IAnimatedSymbol>());
        }
    }

    /// <summary>
    /// Runs when a tall animation splits: each underlying symbol that is still active and has
    /// sprite animation, or line animations turned on, gets its own one-cell animated graphic.
    /// </summary>
    private void onAnimatedSymbolSplit(MelriRia.IAnimatedSymbol animatedSymbolCompleted)
    {
        foreach (Symbol symbol in animatedSymbolCompleted.underlyingSymbols)
        {
            var symbolIdentifier = (OddsData.SYMBOLS)symbol.symbolIndex;
            var symbolSupportsSpriteAnimation = this.machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation((OddsData.SYMBOLS)symbol.symbolIndex, MelriRia.AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION);
            var symbolLineAnimationsEnabled = this.machineSettings.data.specialEffects.symbolLineAnimationsConfig.useSymbolLineAnimations;
            var symbolVisibile = symbol.gameObject.activeSelf;
            if (symbolVisibile && (symbolSupportsSpriteAnimation || symbolLineAnimationsEnabled))
            {
                symbol.Reset();

                // Replace the animation symbol with a sprite + line animation symbol
                GameObject newGameObject = new GameObject("GeneratedSymbolGraphic");

                // Built from the symbol enum: its name is the item id and every numeric argument
                // is 1.
                MelriRia.SymbolDimensions symbolDimensions = new MelriRia.SymbolDimensions(symbolIdentifier.ToString(), 1, 1, 1, symbolIdentifier);
                MelriRia.IAnimatedSymbol animatedSymbol = MelriRia.AnimatedSymbolFactory.addAnimatedSymbolToObject(newGameObject, symbolDimensions, this.machineSettings);
                animatedSymbol.setResourceRequestString(this.machineSettings.MACHINE_TAG);

                newGameObject.transform.position = symbol.sprite.transform.position;
                newGameObject.transform.parent = this.transform;
                if (animatedSymbol != null)
                {
                    symbol.setAnimatedSymbol(animatedSymbol);
                }

                // Tagged and listed like other non-result reel objects, so resetStrip's cleanup
                // removes it.
                newGameObject.transform.tag = "tallSymbol";
                this.reelObjects.Add(newGameObject);
            }
        }
    }
	
	//Remove tall symbols that are, or are close, to the end of the strip
	public void removeResultTallSymbol()
	{
		// The surviving graphics are gathered into a new list that replaces the old one.
		var remainingResultTallSymbols = new List<GameObject>();

		//Remove stuff that's about to get destroyed
		foreach(GameObject tallSymbolGO in resultTallSymbols)
		{
			//If tall symbol is a bit below the bottom, destroy it
			if(tallSymbolGO.transform.position.y + (yDistanceBetweenSymbols * symbolList.Count)< 0)
			{
                // Animated graphics go back to the pool; plain ones are destroyed.
                MelriRia.IAnimatedSymbol tallSymbol = (MelriRia.IAnimatedSymbol)tallSymbolGO.GetComponent(typeof(MelriRia.IAnimatedSymbol));
                if (tallSymbol != null)
				{
					animatedSymbolPool.Destroy(tallSymbol);
				}
				else
				{
					Object.Destroy (tallSymbolGO);
				}
			}
			else
			{
				remainingResultTallSymbols.Add(tallSymbolGO);
			}
		}

		resultTallSymbols = remainingResultTallSymbols;
	}
	
	public void removeNonResultReelObjects()
	{
		foreach(GameObject reelObject in reelObjects)
		{
			// Skips entries that are already null, which includes objects Unity has destroyed.
			if(reelObject != null)
			{
                MelriRia.IAnimatedSymbol animatedSymbol = (MelriRia.IAnimatedSymbol)reelObject.GetComponent(typeof(MelriRia.IAnimatedSymbol));
                if (animatedSymbol != null)
				{
					animatedSymbolPool.Destroy(animatedSymbol);
				}
				else
				{
					Object.Destroy(reelObject);
				}
			}
		}
		
		// The list is emptied even though it keeps no reference to what was destroyed.
		reelObjects.Clear();
	}

	public void onSpinStart()
	{
		destroyReelObjectsToDestroyOnSpinStart ();
	}

	//Destroy leftover reel objects that are badly stucked in the middle of the reel.
	private void destroyReelObjectsToDestroyOnSpinStart()
	{
		// Every listed object is destroyed before the list is cleared.
		foreach(GameObject go in m_ReelObjectsToDestroyOnSpinStart)
		{
			Object.Destroy (go);
		}
		m_ReelObjectsToDestroyOnSpinStart.Clear ();
	}
	
	//Destroy everything below the result symbols.
	//Need to change this to be not constant, but issues with tall symbols destroying has arisen, so leaving it for now. This has a better system for child objects
	public void resetStrip()
	{
		// Unity's default call includes the reel's own transform and only active objects.
		Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
            Symbol symbolAboveStrip = symbolsAboveStrip.Find(delegate (Symbol symbol)
            {
                return symbol.gameObject.transform == child;
            });
            // Symbols kept above the strip survive, as resetPositions will move them on.
            if(symbolAboveStrip != null)
			{
				continue; //SKip symbols that are above strip
			}

			// Objects tagged with a "tall" prefix are left here; reelObjects are destroyed after
			// this loop and result graphics by removeResultTallSymbol.
			if((child.tag == null || child.tag.Substring(0,4) != "tall"))
			{
				Symbol symbol = (Symbol)child.gameObject.GetComponent(typeof(Symbol));
				// Symbols tagged "resultSymbol" stay; every other symbol goes back to the pool.
				if(symbol != null && symbol.tag != "resultSymbol")
				{
					 symbolsPool.DestroySymbol(child.gameObject);
				}
			}
		}

		stripList.Clear();

		removeNonResultReelObjects();
	}
	
	/// <summary>
	/// Returns to the pool every non-result child symbol below y 0 or above the first visible
	/// symbol.
	/// </summary>
	public void removeSymbolsBelowFinal()
	{
		Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
			Symbol symbol = (Symbol)child.gameObject.GetComponent(typeof(Symbol));
			if(symbol != null && symbol.tag != "resultSymbol")
			{
				Vector3 pos = child.position;
				if(pos.y < 0 || child.position.y > this.symbolList[0].transform.position.y)
				{
					symbolsPool.DestroySymbol(child.gameObject);
				}
			}
		}
	}

	public void onReelMovementStop()
	{
		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			// Passes the one-based reelNumber unchanged, unlike modifyReelBeforeAnimation.
			sideExperience.OnReelMovementStop(reelNumber);
		}
	}

	private void loadSymbolsSpecialPrefabs()
	{
		// Only the first prefab name of each entry is loaded, and entries with no names are
		// skipped; a repeated item identifier makes Dictionary.Add throw.
		foreach (MelriRia.SymbolGeneratedGraphicPrefabNames symbolsWithGeneratedGraphicsNames in this.machineSettings.data.symbolGeneratedGraphicPrefabDefinitions.symbolsList)
		{
			if (symbolsWithGeneratedGraphicsNames.GeneratedSymbolPrefabGraphicNames.Count > 0)
			{
				GameObject loadedPrefab = ResourceManager.sharedManager.LoadPrefab(symbolsWithGeneratedGraphicsNames.GeneratedSymbolPrefabGraphicNames[0], this.machineSettings.MACHINE_TAG);
				this.generatedSymbolPrefabGraphicGameObjectDictionary.Add(symbolsWithGeneratedGraphicsNames.itemIdentifier, loadedPrefab);
			}
		}
	}

	/// <summary>
	/// Every side experience must agree; the first false stops the loop, and with no experiences
	/// the reel animates.
	/// </summary>
	public bool shouldAnimateReel(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
	{
		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
            if (!sideExperience.shouldAnimateReel(previousSpinResult, currentSpinResult, reelIndex))
            {
                return false;
            }
        }
		return true;
	}

	public void modifyReelBeforeAnimation(ISpinResult previousSpinResult, ISpinResult currentSpinResult)
	{
		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			// Passes the zero-based index, so experiences see reel 1 as 0.
			sideExperience.modifyReelBeforeAnimation(this.reelNumber - 1, previousSpinResult, currentSpinResult);
		}
	}

	public void setCascadeSymbolWithSideExperiences(Symbol animationSymbol, MelriRia.ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MelriRia.MachineSettings machineSettings)
	{
		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			// Every side experience gets the same symbol and data, in the order Init added them.
			sideExperience.setCascadeSymbol(animationSymbol, resultSymbolData, symbolSpriteNames, machineSettings);
		}
	}

	/// <summary>
	/// Checks if reel definitions should be recalculated as a result of side experiences.
	/// </summary>
	/// <returns><c>true</c> if recalculation is required, <c>false</c> otherwise.</returns>
	/// <param name="reelIndex">Reel index.</param>
	public bool shouldRecalculateReelDefinitions(int reelIndex)
	{
		// Any single experience asking is enough; with none the result is false. Callers must run
		// calculateReelDefinitions themselves.
		bool recalculateDefinitions = false;

		foreach (MelriRia.ISideExperienceOnReel sideExperience in onReelSideExperiences)
		{
			if (sideExperience.shouldRecalculateReelDefinitions(reelIndex))
			{
				recalculateDefinitions = true;
				break;
			}
		}

		return recalculateDefinitions;
	}
}
