/*
 * A reel symbol built on a tk2d sprite. setSymbol picks its sprite and size data, Reset restores a
 * visible 1x1 state for reuse, and the static helpers draw symbols or sizes by weighted odds.
 * Bounds come from the untrimmed size of one 1x1 sprite, captured in Reset and scaled by the
 * dimensions. Animation requests go to an attached IAnimatedSymbol, which setAnimatedSymbol links
 * back to this symbol and Reset detaches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class Symbol : MonoBehaviour
{

    
    private int symbolSpriteIndex;

    // Current Symbol object's sprite
    public tk2dSprite sprite;
    private tk2dSpriteCollectionData m_tk2dSpriteCollection;
    private tk2dSpriteCollectionData m_sharedTk2dSpriteCollection;

    [HideInInspector]
    public tk2dSprite graphicsNode;

    public int height;

    public int width;

    [HideInInspector]
    public float symbol1x1Width;

    [HideInInspector]
    public float symbol1x1Height;

    public IAnimatedSymbol animatedSymbol { get; private set; }

    public int symbolIndex { get; private set; }

    public string spriteName { get; private set; }

    private bool m_shouldAnimate = true;

    public bool shouldAnimate {
        get {
          
                return m_shouldAnimate;
            
        }
        set {
           
                m_shouldAnimate = value;
            
        }
    }

    public SymbolDimensions dimensions { get; private set; }


    private void Awake()
    {
        // Reset runs before the collection is cached. Both read the inspector-assigned sprite, so
        // that sprite must be set.
        Reset();
        m_tk2dSpriteCollection = sprite.Collection;
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// Rest symbol object to its original values
    /// </summary>
    public void Reset ()
    {
        // Width and height go back to 1, but dimensions keeps its last value until setSymbol
        // replaces it.
        height = 1; width = 1;
        symbol1x1Width = sprite.GetUntrimmedBounds().size.x;
        symbol1x1Height = sprite.GetUntrimmedBounds().size.y;
        graphicsNode = sprite;
        animatedSymbol = null;
        sprite.gameObject.SetActive(true);
        gameObject.SetActive(true);
        shouldAnimate = true;
    }


    void Update()
    {

    }

    public string GetGraphicsNodeSpriteName ()
    {
        return graphicsNode.GetCurrentSpriteDef().name;
    }

    
    /// <summary>
    /// Scratch list shared by every call of getRandomSymbolWithMaxHeight; each call clears and
    /// refills it.
    /// </summary>
    private static List<SymbolDimensions> symbolDimensions = new List<SymbolDimensions>();

    public static SymbolDimensions getRandomSymbolWithMaxHeight (int reelNumber, int maxHeight, List<SymbolDimensions> symbolDimensionsForGeneration)
    {


        symbolDimensions.Clear();
        foreach (SymbolDimensions dimension in symbolDimensionsForGeneration) {
            // A candidate taller than maxHeight is dropped unless it is a stack. specificReelsList
            // is read for every candidate, so it must not be null even when the reel limit is off.
            bool shouldBeFiltered = (maxHeight < dimension.height && !dimension.isStack);
            bool isLimitedToSpecificReels = dimension.isLimitedToSpecificReels;
            bool isCurrentReelContainsThisSymbol = dimension.specificReelsList.Contains(reelNumber);

            /// only consider the current symbol if it shouldn't be filtered
            if (shouldBeFiltered == false) {
           
                /// further filter if this symbol is limited to specific reel numbers
                if (isLimitedToSpecificReels == true && isCurrentReelContainsThisSymbol == false) {
                    continue;
                }
                
                symbolDimensions.Add(dimension);
            }
            
        }

        
        int sumOfOdds = 0;
        foreach (SymbolDimensions dimensions in symbolDimensions) {
            sumOfOdds += dimensions.odds;
        }

        // With odds 2, 3 and 5 the sum is 10. A draw of 4 passes cumulative 2 and stops at 5,
        // which returns the second candidate. The method returns null when no candidate survives
        // or all odds are 0.
        int randomAggregatedOdds = UnityEngine.Random.Range(0, sumOfOdds);

        
        int currentAggregatedOdds = 0;
        for (int i = 0; i < symbolDimensions.Count; ++i) {
            currentAggregatedOdds += symbolDimensions[i].odds;

            if (randomAggregatedOdds < currentAggregatedOdds) {
                return symbolDimensions[i];
            }
        }

        return null;
    }

    

    public static int getRandomSymbolWithMaxSize(bool hasJackpot, MachineType machineType, int maxSize, List<int> symbolOdds, HeightConfiguration heightConfiguration)
    {
        int sizeIndex = 0;

     
        // With odds given, the index is drawn by weight and maxSize is not checked. Odds [1, 0, 3]
        // give index 0 for a draw of 0 and index 2 for draws 1 to 3. An all-zero list leaves index
        // 0.
        if(symbolOdds != null && symbolOdds.Count > 0){

            int sumOdds = 0;
            for (int i = 0; i < symbolOdds.Count; i++) {
                sumOdds += symbolOdds[i];
            }
        
            int randSym = UnityEngine.Random.Range(0, sumOdds);

            int aggSum = 0;
            for (int j = 0; j < symbolOdds.Count; j++) {
                aggSum += symbolOdds[j];
                if (randSym < aggSum){
                    sizeIndex = j;
                    break;
                }
            }

        }
        else
        {

            // Without odds, indices are drawn uniformly and redrawn until sizes[index] is at most
            // maxSize. The drawn range must therefore contain a fitting size, or the loop keeps
            // drawing.
            int[] sizes = heightConfiguration.getSizesInArray(); 

            
            do {

                

                if (hasJackpot) {
                    sizeIndex = UnityEngine.Random.Range(0, 11);
                } else {
                    sizeIndex = UnityEngine.Random.Range(0, 10);

                }
                /// if it's a classic (3 rows) machine, then only allow values of rows less than 3.
                if (machineType == MachineType.CLASSIC) {
                    // This 0 to 3 draw replaces the earlier one, so hasJackpot has no effect on
                    // classic machines.
                    sizeIndex = UnityEngine.Random.Range(0, 4);
                }

            }
            while (maxSize < sizes[sizeIndex]);

        }

        return sizeIndex;
    }


    /// <summary>
    /// Returns current symbol graphics node position
    /// </summary>
    public Vector3 getGraphicsNodePosition ()
    {
        return graphicsNode.transform.position;
    }

    /// <summary>
    /// Returns current symbol graphics node size
    /// </summary>
    public Vector3 getGraphicsNodeBounds ()
    {
        // dimensions must already be set by setSymbol. A 1x1 sprite measuring 2 by 3, with
        // dimensions 1 wide and 3 high, gives (2, 9).
        if (dimensions.isStack == false) {
            return new Vector3(symbol1x1Width * dimensions.width, symbol1x1Height * dimensions.height);
        }

        /// stack symbols should have only one height, width & graphicsNodeBounds because they they can only be 1x1.
        return new Vector3(symbol1x1Width, symbol1x1Height);

    }
    /// <summary>
    /// Returns current symbol position
    /// </summary>
    public Vector3 getSymbolPosition ()
    {
        return sprite.transform.position;
    }

    /// <summary>
    /// Returns current symbol size
    /// </summary>
    public Vector3 getSymbolBounds ()
    {
        return new Vector3(symbol1x1Width, symbol1x1Height);
    }

    /// <summary>
    /// Plays event animation on current symbol object.
    /// </summary>
    public IEnumerator getAnimationForEvent (SymbolAnimationEvents symbolEvent, int reelNumber, bool soundShouldPlay = true)
    {
        // Null means no animation: either no animated symbol is attached or animation is turned
        // off.
        if (animatedSymbol != null && m_shouldAnimate == true) {
            return animatedSymbol.getAnimationForEvent(symbolEvent, reelNumber, soundShouldPlay);
        }

        return null;
    }

    /// <summary>
    /// Sets most specialized animated symbol that associated with this symbol object (if any)
    /// </summary>
    public void setAnimatedSymbol (IAnimatedSymbol animatedSymbol)
    {
        // A null argument leaves the current animated symbol in place. Otherwise this symbol is
        // registered as one of its underlying symbols.
        if (animatedSymbol != null) {
            this.animatedSymbol = animatedSymbol;
            animatedSymbol.addUnderlyingSymbol(this);
        }
    }

    public void setSymbol (SymbolDimensions dimension)
    {
        dimensions = dimension;
    }


    /// <summary>
    /// Sets a new sprite according to a given symbol index (by reel & main symbol configurations).
    /// </summary>
    public void setSymbol (int symbolIndex, List<string> symbolSpriteNames, HeightConfiguration heightConfiguration)
    {
        this.symbolIndex = symbolIndex;
        // symbolSpriteNames must not be empty; one name is chosen at random.
        int index = UnityEngine.Random.Range(0, symbolSpriteNames.Count);

        var spriteName = symbolSpriteNames[index];
        // Dimensions are looked up by the item identifier of the index read as OddsData.SYMBOLS.
        dimensions = heightConfiguration.getSymbolDimensionByItemId(OddsData.getItemIdentifierString((OddsData.SYMBOLS)symbolIndex));
        // The mystery box symbol is drawn by the height configuration, but only when it has one.
        if (heightConfiguration.hasMysteryBox && symbolIndex == (int)OddsData.SYMBOLS.MYSTERY_BOX) {
            heightConfiguration.setMysteryBoxSprite(sprite, spriteName);

        } else {
            // Uses the collection cached in Awake.
            sprite.SetSprite(m_tk2dSpriteCollection, spriteName);
        }
                
        this.spriteName = spriteName;

    }

    public void GrayOutSprite ()
    {
        // The suffix check makes repeated calls do nothing, and spriteName must already be set. A
        // missing grayout sprite only logs an error.
        if (!spriteName.EndsWith("_grayout")) {
            if (sprite.Collection.spriteExists(spriteName + "_grayout")) {
                spriteName += "_grayout";
                sprite.SetSprite(spriteName);
            } else {
                
                LogManager.sharedManager.LogError(spriteName + "_grayout doesn't exists in collection");
            }

        }
    }

}
