/*
 * Holds the serializable settings classes a slot machine reads for pay tables, reel odds,
 * jackpots, symbol sprites, stop sounds and particles, symbol sizes, win effects and win
 * thresholds. Most classes only carry fields, and their lookup methods search a list or array by
 * symbol enum or item identifier string. Several of those lookups log through LogManager and
 * return null or zero when nothing matches. HeightConfiguration is the one with shared state: a
 * dictionary keyed by item identifier is rebuilt from its separate symbol fields. Its setters and
 * Refreash must run after those fields change, or the lookups that read the dictionary see stale
 * entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRia;
using UnityEngine;


namespace MelriRia
{
    /// <summary>
    /// Pay data for symbol combinations. symbolPayData is searched linearly by getPayTableValue,
    /// and the collections list groups several symbols under one paying symbol.
    /// </summary>
    [Serializable]
    public class CombinationConfiguration
    {
        public bool hasSymbolCombination = false;
        /// <summary>
        /// Starts with a single entry for NORMAL_1, so a fresh configuration finds a pay value only
        /// for that symbol.
        /// </summary>
        public SymbolPayData[] symbolPayData =
        {
            new SymbolPayData(OddsData.SYMBOLS.NORMAL_1) 
        };
        public List<CombinationCollectionConfiguration> CombinationCollectionConfigurations = new List<CombinationCollectionConfiguration>();

        public CombinationConfiguration()
        {

        }

        /// <summary>
        /// Returns the pay for a given count of matches. The first entry matching both symbol and
        /// value type wins, so with duplicate entries later ones are never read. matches is used
        /// directly as an index into that entry's pay array, so it must be within the array's
        /// bounds. When no entry matches, the error is logged and 0 is returned, which a caller
        /// cannot tell apart from a configured pay of 0.
        /// </summary>
        public long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matches)
        {
            foreach (SymbolPayData data in symbolPayData)
            {
                if (data.symbolIdentifier == symbol && data.valueType == valueType)
                {
                    return data.pay[matches];
                }
            }
            LogManager.sharedManager.LogError("Could Not Find PayTable Value For Symbol:" + symbol.ToString() + " withType:" + valueType.ToString());
            return 0;
        }
    }

    [Serializable]
	public class CombinationCollectionConfiguration
	{
		/// <summary>
		/// new OddsData.SYMBOLS() is the enum's zero value, whichever member that is.
		/// </summary>
		public OddsData.SYMBOLS payingSymbolIdentifier = new OddsData.SYMBOLS();
		public List<OddsData.SYMBOLS> symbolsCombinationsCollection = new List<OddsData.SYMBOLS>();

		public CombinationCollectionConfiguration()
		{
		}
	}

	[Serializable]
	public class SymbolOddsTableData
	{
		public bool useSymbolOddsTable = false;
		
		public string symbolOddsIdentifier = string.Empty;

		/// <summary>
		/// One slot per symbol, sized by OddsData.SYMBOLS_NUM and filled by the constructor in enum
		/// declaration order.
		/// </summary>
		public SymbolOddsPerReel[] table = new SymbolOddsPerReel[OddsData.SYMBOLS_NUM];

		/// <summary>
		/// Extra odds rows that name a specific item as well as a symbol, kept apart from the
		/// per-symbol table.
		/// </summary>
		public List<CustomSymbolOddsPerReel> tableAddedOdds = new List<CustomSymbolOddsPerReel>();
		/// <summary>
		/// Walks every value of the SYMBOLS enum and puts a SymbolOddsPerReel into the next table
		/// slot. The loop writes as many slots as the enum has values, so SYMBOLS_NUM must be at
		/// least that count or the indexing throws. Slot i then holds the i-th declared enum value,
		/// not the value whose number is i.
		/// </summary>
		public SymbolOddsTableData()
		{
			int i = 0;
			foreach (OddsData.SYMBOLS symbol in Enum.GetValues(typeof(OddsData.SYMBOLS)))
			{
				table[i] = new SymbolOddsPerReel(symbol);
				i++;
			}
		}
	}

	[Serializable]
	public class SymbolOddsPerReel
	{
		public OddsData.SYMBOLS symbol;
		/// <summary>
		/// Six odds entries, one per reel position by the class name. Every value starts at 0.
		/// </summary>
		public int[] odds = new int[6];

		public SymbolOddsPerReel(OddsData.SYMBOLS symbol)
		{
			this.symbol = symbol;
		}
	}

	[Serializable]
	public class CustomSymbolOddsPerReel
	{
		public OddsData.SYMBOLS symbol;
		public string itemName;
		/// <summary>
		/// Same fixed six-entry layout as SymbolOddsPerReel, with the item name added to tell
		/// custom entries apart.
		/// </summary>
		public int[] odds = new int[6];
	}
		
	[Serializable]
	public class JackpotConfiguration
	{
		public bool hasJackpot = false;

		public bool hasProgressiveJackpots = false;

		public bool hasQuickHitJackpot = false;

		public bool shouldDisableBigWinOnJackpot = false;

		public QuickHitJackpotConfiguration quickHitJackpotConfig;

		public ProgressiveJackpotConfiguration progressiveJackpotConfig;

		public int initialJackpot = 0;

		//Peek
		public bool shouldPeekJackpot = true;

		/// <summary>
		/// Hidden in the Unity inspector, so its value comes from code or from earlier serialized
		/// data, and it defaults to 0.
		/// </summary>
		[HideInInspector]
		public float jackpotPeekIntervalSeconds;

		//Rise
		public float jackpotWinScreenDelay = 2f;

		[HideInInspector]
		public float jackpotRiseIntervalSeconds;

		[HideInInspector]
		public int jackpotRisePerTick;						// number of credits rising per interval for end of spin rise

    }

    [Serializable]
    public class QuickHitJackpotConfiguration
    {
        public QuickHitJackpotParams[] quickHitJackpots;

        /// <summary>
        /// Default of 0.25 seconds between rise ticks for this jackpot group.
        /// </summary>
        public float jackpotRiseIntervalSeconds = 0.25f;				// interval length of the progressive jackpot rise animations
    }

    [Serializable]
    public class ProgressiveJackpotConfiguration
    {
        public bool hasProgressiveJackpot = false;

        public bool hasBetMultiplier = false;

        public ProgressiveJackpotParams[] progressiveJackpots;

        public float jackpotRiseIntervalSeconds = 0.25f;				// interval length of the progressive jackpot rise animations
    }

        [Serializable] 
        public class QuickHitJackpotDisplayConfig
        {
            public bool ShouldDisplayJackpotWinScreen = true;
        }

        [Serializable]
        public class SymbolSpritesDefinitions
        {

            /// <summary>
            /// Not initialized here, so every lookup method below needs the list to have been
            /// assigned, normally by serialization.
            /// </summary>
            public List<SymbolSpriteNames> symbolsList;

            public bool shouldCheckSpriteAnimationByItemIdentifier = false;

            public SymbolSpritesDefinitions() { }

            /// <summary>
            /// Returns the sprite names of the first entry whose symbol matches, ignoring item
            /// identifiers. On a miss it logs an error and returns null. The list it returns is the
            /// entry's own list, not a copy.
            /// </summary>
            public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol)
            {
                SymbolSpriteNames spriteNames = symbolsList.Find(x => x.symbol == symbol);
                if (spriteNames == null)
                {
                    LogManager.sharedManager.LogError("Could not find sprite name for:" + symbol.ToString());
                    return null;
                }

                return spriteNames.spriteNames;
            }

            /// <summary>
            /// Looks up by item identifier first and falls back to the first entry with a matching
            /// symbol. An item-specific entry therefore overrides the generic one for its symbol.
            /// Only when both searches miss does it log and return null.
            /// </summary>
            public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol, string itemIdentifier)
            {
                SymbolSpriteNames spriteNames = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);
                if (spriteNames == null)
                {
                    spriteNames = symbolsList.Find(x => x.symbol == symbol);
                    if (spriteNames == null)
                    {
                        LogManager.sharedManager.LogError("Could not find sprite name for:" + symbol.ToString());
                        return null;
                    }
                }
                return spriteNames.spriteNames;
            }

            /// <summary>
            /// Unlike the other overloads, this builds a new list: the regular sprite names
            /// followed by any tall sprite names. A caller can change the result without touching
            /// the configuration. It looks up only by item identifier, with no fallback to the
            /// symbol.
            /// </summary>
            public List<string> GetSymbolSpriteNames(string itemIdentifier)
            {
                SymbolSpriteNames spriteNames = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);
                if (spriteNames != null)
                {
                    var allNames = new List<string>(spriteNames.spriteNames);
                    if (spriteNames.tallSpriteNames != null && spriteNames.tallSpriteNames.Count > 0)
                        allNames.AddRange(spriteNames.tallSpriteNames);
                    return allNames;
                }
                else
                {
                    LogManager.sharedManager.LogError("Could not find sprite name for:" + itemIdentifier);
                }
                return null;

            }

            /// <summary>
            /// Returns null without logging when no entry exists. It can also return null when the
            /// entry exists but has no tall names, and callers cannot tell the two cases apart.
            /// </summary>
            public List<string> GetTallSymbolSpriteNames(OddsData.SYMBOLS symbol)
            {
                SymbolSpriteNames tallSpriteNames = symbolsList.Find(x => x.symbol == symbol);
                return tallSpriteNames != null ? tallSpriteNames.tallSpriteNames : null;
            }

            public List<string> GetTallSymbolSpriteNames(string itemIdentifier)
            {
                SymbolSpriteNames tallSpriteNames = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);

                if (tallSpriteNames != null)
                    return tallSpriteNames.tallSpriteNames;
                return null;
            }

            /// <summary>
            /// Tries the dimension's item identifier first, then its primary symbol. Null from the
            /// item lookup, whether the entry is missing or has no tall list, triggers the symbol
            /// fallback.
            /// </summary>
            public List<string> GetTallSymbolSpriteNames(SymbolDimensions symbolDimensions)
            {
                var res = GetTallSymbolSpriteNames(symbolDimensions.itemIdentifier);
                if (res == null)
                {
                    res = GetTallSymbolSpriteNames(symbolDimensions.symbolIdentifier);
                }
                return res;
            }

            /// <summary>
            /// Same item-then-symbol fallback as the matching GetSymbolSpriteNames overload, but it
            /// returns the tall list. That list may be null even when an entry is found.
            /// </summary>
            public List<string> GetTallSymbolSpriteNames(OddsData.SYMBOLS symbol, string itemIdentifier)
            {
                SymbolSpriteNames spriteNames = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);
                if (spriteNames == null)
                {
                    spriteNames = symbolsList.Find(x => x.symbol == symbol);
                    if (spriteNames == null)
                    {
                        LogManager.sharedManager.LogError("Could not find sprite name for:" + symbol.ToString());
                        return null;
                    }
                }
                return spriteNames.tallSpriteNames;
            }

            /// <summary>
            /// True only when the first entry for the symbol has sprite animation turned on and its
            /// animation type equals the requested one, which defaults to SPRITE_ANIMATION. A
            /// missing entry gives false.
            /// </summary>
            public bool SymbolHasSpriteAnimation(OddsData.SYMBOLS symbol, AnimatedSymbolFactory.AnimatedSymbolType type = AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION)
            {
                SymbolSpriteNames symbolSprites = symbolsList.Find(x => x.symbol == symbol);
                if (symbolSprites != null)
                {
                    return symbolSprites.hasSpriteAnimation && symbolSprites.symbolAnimationType == type;
                }
                return false;
            }

            /// <summary>
            /// Same test as the symbol overload, but it matches by item identifier and does not
            /// fall back to the symbol.
            /// </summary>
            public bool SymbolHasSpriteAnimation(string itemIdentifier, AnimatedSymbolFactory.AnimatedSymbolType type = AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION)
            {
                SymbolSpriteNames symbolSprites = symbolsList.Find(x => x.itemIdentifier == itemIdentifier);
                if (symbolSprites != null)
                {
                    return symbolSprites.hasSpriteAnimation && symbolSprites.symbolAnimationType == type;
                }
                return false;
            }
        }

        [Serializable]
        public class SymbolGeneratedGraphicPrefabDefinitions
        {

            public List<SymbolGeneratedGraphicPrefabNames> symbolsList = new List<SymbolGeneratedGraphicPrefabNames>();
        }

        [Serializable]
        public class SymbolsStopDefinitions
        {
            /// <summary>
            /// Per-symbol stop settings. Each lookup below takes the first entry whose symbol
            /// matches.
            /// </summary>
            public List<SymbolStopDefinition> symbolsList = new List<SymbolStopDefinition>();

            public bool useSecondarySymbolTypes;

            /// <summary>
            /// Lazily filled caches for the particle prefabs, one per symbol that
            /// GetSymbolParticleEffect knows. They persist for the life of this instance, so each
            /// prefab is loaded at most once while it stays non-null.
            /// </summary>
            GameObject bonus_stopped_particle_prefab;
            GameObject scatter_stopped_particle_prefab;
            GameObject normal_9_stopped_particle_prefab;
            GameObject normal_1_stopped_particle_prefab;
            GameObject normal_2_stopped_particle_prefab;
            GameObject jackpot_stopped_particle_prefab;
            GameObject wild_stopped_particle_prefab;

            public SymbolsStopDefinitions()
            {

            }
        
            /// <summary>
            /// Builds the name of a stop sound resource from the lowercased symbol name and a sound
            /// number, then loads it under the caller's resource tag. A symbol with no stop
            /// definition logs an error and gives null.
            /// </summary>
            public AudioClip GetSymbolStoppedSound(OddsData.SYMBOLS symbol, int stopCount, string resourceRequestTag)
            {
                SymbolStopDefinition symboleStopData = symbolsList.Find(x => x.symbol == symbol);
                if (symboleStopData == null)
                {
                    LogManager.sharedManager.LogError("Could not find sprite name for:" + symbol.ToString());
                    return null;
                }

                // The stop count, capped at the number of stop sounds for this symbol, picks the sound.
                int soundNumber = Mathf.Min(stopCount, symboleStopData.numberOfStopSounds);
                // Example: WILD with stopCount 5 and numberOfStopSounds 3 gives soundNumber 3 and
                // the name "wild_stopped_sound_3". With stopCount 2 the name is
                // "wild_stopped_sound_2".
                string soundName = string.Format("{0}_stopped_sound_{1}", symbol.ToString().ToLower(), soundNumber.ToString());

                return ResourceManager.sharedManager.LoadSound(soundName, resourceRequestTag);
            }

            /// <summary>
            /// Handles only BONUS, SCATTER, NORMAL_9, NORMAL_1, NORMAL_2, JACKPOT and WILD. Each is
            /// loaded on first request under the given tag and then returned from its cached field.
            /// The tag of a later call is ignored once that symbol's prefab is cached.
            /// </summary>
            public GameObject GetSymbolParticleEffect(OddsData.SYMBOLS symbol, string resourceRequestTag)
            {
                if (symbol.Equals(OddsData.SYMBOLS.BONUS))
                {
                    if (bonus_stopped_particle_prefab == null)
                    {
                        bonus_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("bonus_stopped_particle", resourceRequestTag);
                    }
                    return bonus_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.SCATTER))
                {
                    if (scatter_stopped_particle_prefab == null)
                    {
                        scatter_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("scatter_stopped_particle", resourceRequestTag);
                    }
                    return scatter_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.NORMAL_9))
                {
                    if (normal_9_stopped_particle_prefab == null)
                    {
                        normal_9_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("normal_9_stopped_particle", resourceRequestTag);
                    }
                    return normal_9_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.NORMAL_1))
                {
                    if (normal_1_stopped_particle_prefab == null)
                    {
                        normal_1_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("normal_1_stopped_particle", resourceRequestTag);
                    }
                    return normal_1_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.NORMAL_2))
                {
                    if (normal_2_stopped_particle_prefab == null)
                    {
                        normal_2_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("normal_2_stopped_particle", resourceRequestTag);
                    }
                    return normal_2_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.JACKPOT))
                {
                    if (jackpot_stopped_particle_prefab == null)
                    {
                        jackpot_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("jackpot_stopped_particle", resourceRequestTag);
                    }
                    return jackpot_stopped_particle_prefab;
                }
                else if (symbol.Equals(OddsData.SYMBOLS.WILD))
                {
                    if (wild_stopped_particle_prefab == null)
                    {
                        wild_stopped_particle_prefab = ResourceManager.sharedManager.LoadPrefab("wild_stopped_particle", resourceRequestTag);
                    }
                    return wild_stopped_particle_prefab;
                }

                // Reached for any symbol outside the seven above. The caller gets null after a
                // warning.
                LogManager.sharedManager.LogWarnning("requested stopped particle effect is unknown");
                return null;
            }

            /// <summary>
            /// False both when the symbol has no stop definition and when its definition turns the
            /// sound off.
            /// </summary>
            public bool SymbolHasStoppedSound(OddsData.SYMBOLS symbol)
            {
                SymbolStopDefinition symbolStopDefinition = symbolsList.Find(x => x.symbol == symbol);
                return (symbolStopDefinition != null ? symbolStopDefinition.hasSymbolStoppedSound : false);
            }

            public bool SymbolHasStoppedParticle(OddsData.SYMBOLS symbol)
            {
                SymbolStopDefinition symbolStopDefinition = symbolsList.Find(x => x.symbol == symbol);
                return (symbolStopDefinition != null ? symbolStopDefinition.hasParticleEffect : false);
            }

            /// <summary>
            /// Returns 0 when the symbol has no stop definition, not the field's default of 3.
            /// </summary>
            public int GetRequiredNumOfAppearanceToWin(OddsData.SYMBOLS symbol)
            {
                SymbolStopDefinition symbolStopDefinition = symbolsList.Find(x => x.symbol == symbol);
                if (symbolStopDefinition != null)
                {
                    return symbolStopDefinition.numOfAppearanceToWin;
                }
                return 0;
            }

            /// <summary>
            /// Counts how many entries in the symbol's specificReels list are greater than
            /// reelIndex. For example, specificReels {0, 2, 4} with reelIndex 1 gives 2. success is
            /// true only when a definition exists with a non-empty list. Otherwise the result is 0
            /// with success false, which separates "no reel restriction" from a real count of 0.
            /// </summary>
            public int GetReelsLeft(int reelIndex, OddsData.SYMBOLS symbol, out bool success)
            {
                SymbolStopDefinition symbolStopDefinition = symbolsList.Find(x => x.symbol == symbol);
                var result = 0;
                success = false;
                if (symbolStopDefinition != null && symbolStopDefinition.specificReels != null && symbolStopDefinition.specificReels.Count > 0)
                {
                    success = true;
                    for (var i = 0; i < symbolStopDefinition.specificReels.Count; i++)
                    {
                        if (reelIndex < symbolStopDefinition.specificReels[i])
                        {
                            result++;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// One sprite-lookup entry. Lookups match it either by itemIdentifier or by symbol,
        /// depending on the method.
        /// </summary>
        [Serializable]
        public class SymbolSpriteNames
        {
            public string itemIdentifier;

            public OddsData.SYMBOLS symbol;

            public List<string> spriteNames;

            public List<string> tallSpriteNames;

            public bool hasSpriteAnimation = false;

            public AnimatedSymbolFactory.AnimatedSymbolType symbolAnimationType = AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION;
        }

        [Serializable]
        public class SymbolGeneratedGraphicPrefabNames
        {
            public string itemIdentifier;

            public List<string> GeneratedSymbolPrefabGraphicNames;
        } 

        [Serializable]
        public class SymbolLineAnimationsConfig
        {
            /// <summary>
            /// A fixed suffix string for prefab names tied to symbol line animations.
            /// </summary>
            public const string PREFAB_NAME_SUFFIX = "_SymbolEventAnimation";
            public bool useSymbolLineAnimations = false;

            public SymbolLineAnimationSettings[] animations;
        }

        [Serializable]
        public class SymbolLineAnimationSettings
        {
            public string itemIdentifier;
            public SymbolAnimationEvents[] runOn;
            /// <summary>
            /// Default of -0.1. By the field's own comment, this is the distance from the mask.
            /// </summary>
            public float offsetFromSymbol = -0.1f; // distance from mask
        }

        [Serializable]
        public class SymbolStopDefinition
        {
            public OddsData.SYMBOLS symbol;
            public bool hasSymbolStoppedSound = false;
            public bool hasParticleEffect = false;
            /// <summary>
            /// Not read by any method here.
            /// </summary>
            public OddsData.SYMBOLS[] spriteSymmbols;
            public int numberOfStopSounds = 3;
            public float offsetFromSymbol = -0.5f; // relative to top of reel
            public float intervalBetweenSound = 0.35f; // used to generate duration for reel stop sound effect
            public int numOfAppearanceToWin = 3; // number of apperance required to give winning
            public float EffectDestroyDelay = 2f;// used to generate reel stop effect 
            /// <summary>
            /// Read by GetReelsLeft. An empty list makes that method report failure.
            /// </summary>
            public List<int> specificReels = new List<int>();
        }

        [Serializable]
        public class HeightConfiguration
        {
            public bool useTallWilds = false;

            /// <summary>
            /// Private and set only through setMachineType, so changing it always rebuilds the
            /// dictionary. Any value other than CLASSIC adds the scatter and bonus symbols.
            /// </summary>
            private MachineType machineType;

            /// <summary>
            /// Private and set only through setHasJackpot. When true, the rebuilt dictionary
            /// includes the jackpot dimensions.
            /// </summary>
            private bool hasJackpot;

            /// <summary>
            /// Public and read only while the dictionary is being rebuilt. Changing it has no
            /// effect until Refreash or one of the setters runs.
            /// </summary>
            public bool hasMysteryBox;

            /// <summary>
            /// Cache for the mystery box sprite collection, filled on the first successful
            /// setMysteryBoxSprite call.
            /// </summary>
            private tk2dSpriteCollectionData mysteryBoxSpriteCollectionData;
        
            /// <summary>
            /// The eight default regular symbols, each 1x1 with one symbol. getSizesInArray relies
            /// on these sitting in slots 0 to 7.
            /// </summary>
            public SymbolDimensions[] regularSymbols =
            {
                new SymbolDimensions("NORMAL_1",       1, 1, 1, OddsData.SYMBOLS.NORMAL_1),
                new SymbolDimensions("NORMAL_2",       1, 1, 1, OddsData.SYMBOLS.NORMAL_2),
                new SymbolDimensions("NORMAL_3",       1, 1, 1, OddsData.SYMBOLS.NORMAL_3),
                new SymbolDimensions("NORMAL_4",       1, 1, 1, OddsData.SYMBOLS.NORMAL_4),
                new SymbolDimensions("NORMAL_5",       1, 1, 1, OddsData.SYMBOLS.NORMAL_5),
                new SymbolDimensions("NORMAL_6",       1, 1, 1, OddsData.SYMBOLS.NORMAL_6),
                new SymbolDimensions("NORMAL_7",       1, 1, 1, OddsData.SYMBOLS.NORMAL_7),
                new SymbolDimensions("NORMAL_8",       1, 1, 1, OddsData.SYMBOLS.NORMAL_8),
            };

            public SymbolDimensions wildDimensions = new SymbolDimensions("WILD",        1, 1, 1, OddsData.SYMBOLS.WILD);

            /// <summary>
            /// Extra symbol dimensions. The rebuild adds them before the regular symbols and skips,
            /// with a logged error, any whose identifier is already present.
            /// </summary>
            public List<SymbolDimensions> addedSymbols = new List<SymbolDimensions> { };

            // Set from outside
            string resourceTag = string.Empty;

            public SymbolDimensions scatterDimensions = new SymbolDimensions("SCATTER",     1, 1, 1, OddsData.SYMBOLS.SCATTER);

            public SymbolDimensions bonusDimensions = new SymbolDimensions("BONUS",       1, 1, 1, OddsData.SYMBOLS.BONUS);

            /// <summary>
            /// Private jackpot and mystery box dimensions. They are added to the dictionary only
            /// when their flag is set, but getSizesInArray always reads the jackpot height.
            /// </summary>
            private SymbolDimensions jackpotDimensions = new SymbolDimensions("JACKPOT",     1, 1, 1, OddsData.SYMBOLS.JACKPOT);

            private SymbolDimensions mysteryBoxtDimensions = new SymbolDimensions("MYSTERY_BOX",     1, 1, 1, OddsData.SYMBOLS.MYSTERY_BOX);

            /// <summary>
            /// Index of every active symbol by item identifier. Each rebuild replaces it with a new
            /// dictionary instead of clearing it, so a reference taken earlier from
            /// getFullSymbolDimensionList keeps the old contents.
            /// </summary>
            private Dictionary<string, SymbolDimensions> symbolDimensionDictionary = new Dictionary<string, SymbolDimensions>() { };

            /// <summary>
            /// Field initializers run before this body, so the first dictionary is built from the
            /// default dimensions, with no jackpot or mystery box.
            /// </summary>
            public HeightConfiguration()
            {
                MakeSymbolsDimensionsDictionary();
            }

            public void setHasJackpot(bool hasJackpot)
            {
                this.hasJackpot = hasJackpot;
                MakeSymbolsDimensionsDictionary();
            }

            public void setMachineType(MachineType machineType)
            {
                this.machineType = machineType;
                MakeSymbolsDimensionsDictionary();
            }

            /// <summary> 
            /// Scans the full list of symbols for those that are of the chosen type, and returns only them.
            /// </summary>
            /// <param name="type">The selected type.</param>
            public List<SymbolDimensions> getAllSymbolsWithType(OddsData.SYMBOLS type)
            {
                List<SymbolDimensions> result = new List<SymbolDimensions>();

                // Reads only the dictionary, so symbols whose flags are off (jackpot, mystery box,
                // or scatter and bonus on CLASSIC machines) are never returned.
                foreach (var dimensions in symbolDimensionDictionary.Values)
                {
                    if (dimensions.IsOfType(type))
                    {
                        result.Add(dimensions);
                    }
                }

                return result;
            }

            /// <summary>
            /// Must run before the first setMysteryBoxSprite call, because that call loads its
            /// prefab under this tag.
            /// </summary>
            public void setResourceTag(string resourceTag)
            {
                this.resourceTag = resourceTag;
            }

            /// <summary>
            /// Rebuilds the dictionary from the current fields. It is needed after editing
            /// hasMysteryBox, addedSymbols or any dimension list directly, since the lookups read
            /// only the dictionary.
            /// </summary>
            public void Refreash()
            {
                MakeSymbolsDimensionsDictionary();
            }

            public bool hasItemID(string itemID)
            {
                if (symbolDimensionDictionary.ContainsKey(itemID))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// True only when every regular symbol is taller than one. One symbol of height 1 makes
            /// it false, and an empty array leaves it true. Scatter, bonus, wild and jackpot are
            /// not considered.
            /// </summary>
            public bool isStackedSymbols()
            {
                bool result = true;
                foreach (SymbolDimensions dimensions in regularSymbols)
                {
                    if (dimensions.height <= 1)
                    {
                        result = false;
                    }
                }
                return result;
            }

            /// <summary>
            /// Raises every regular and wild height below 1 up to 1, so a serialized 0 or negative
            /// height becomes 1. Scatter, bonus, jackpot and added symbols are left as they are.
            /// </summary>
            public void makeSureSizeIsPositive()
            {
                for (int i = 0; i < regularSymbols.Length; i++)
                {
                    regularSymbols[i].height = Mathf.Max(1, regularSymbols[i].height);
                }

                wildDimensions.height = Mathf.Max(1, wildDimensions.height);
            }

            /// <summary>
            /// Fixed layout of twelve heights: slots 0 to 7 hold the regular symbols in array
            /// order, 8 scatter, 9 bonus, 10 wild and 11 jackpot. The jackpot height is included
            /// even when hasJackpot is false.
            /// </summary>
            public int[] getSizesInArray()
            {
                int[] result = new int[12];

                for (int i = 0; i < regularSymbols.Length; i++)
                {
                    result[i] = regularSymbols[i].height;
                }

                result[8] = scatterDimensions.height;
                result[9] = bonusDimensions.height;
                result[10] = wildDimensions.height;
                result[11] = jackpotDimensions.height;

                return result;
            }

            /// <summary>
            /// True when any regular symbol or the wild is taller than one without being marked as
            /// a stack. Scatter, bonus, jackpot and added symbols are not checked.
            /// </summary>
            public bool hasTallNotStack()
            {
                for (int i = 0; i < regularSymbols.Length; i++)
                {
                    if (1 < regularSymbols[i].height && !regularSymbols[i].isStack)
                    {
                        return true;
                    }
                }

                if (1 < wildDimensions.height && !wildDimensions.isStack)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Builds the dictionary in this order: jackpot if enabled, scatter and bonus on
            /// non-CLASSIC machines, mystery box if enabled, wild, added symbols, then regular
            /// symbols. Only the added symbols are checked for identifiers already present. Every
            /// other entry goes in with Dictionary.Add, which throws on a duplicate key, so
            /// identifiers across these groups must be distinct.
            /// </summary>
            private void MakeSymbolsDimensionsDictionary()
            {
                symbolDimensionDictionary = new Dictionary<string, SymbolDimensions>() { };

                if (hasJackpot)
                {
                    symbolDimensionDictionary.Add(this.jackpotDimensions.itemIdentifier, this.jackpotDimensions);
                }

                if (machineType != MachineType.CLASSIC)
                {
                    symbolDimensionDictionary.Add(this.scatterDimensions.itemIdentifier, this.scatterDimensions);
                    symbolDimensionDictionary.Add(this.bonusDimensions.itemIdentifier, this.bonusDimensions);
                }

                if (hasMysteryBox)
                {
                    symbolDimensionDictionary.Add(this.mysteryBoxtDimensions.itemIdentifier, this.mysteryBoxtDimensions);
                }

                symbolDimensionDictionary.Add(this.wildDimensions.itemIdentifier, this.wildDimensions);

                if (addedSymbols != null)
                {
                    foreach (var sym in addedSymbols)
                    {
                        if (symbolDimensionDictionary.ContainsKey(sym.itemIdentifier))
                        {
                            Debug.LogError("symbolDimensionDictionary already contains value by key:" + sym.itemIdentifier);
                            continue;
                        }

                        symbolDimensionDictionary.Add(sym.itemIdentifier, sym);
                    }
                }

                foreach (SymbolDimensions s in this.regularSymbols)
                {
                    symbolDimensionDictionary.Add(s.itemIdentifier, s);
                }
            }

            /// <summary>
            /// Returns the live dictionary itself, not a copy. A caller that changes it alters what
            /// every lookup here sees until the next rebuild.
            /// </summary>
            public Dictionary<string, SymbolDimensions> getFullSymbolDimensionList()
            {
                return symbolDimensionDictionary;
            }

            /// <summary>
            /// Misses are logged as plain information, not errors, and return null.
            /// </summary>
            public SymbolDimensions getSymbolDimensionByItemId(string itemId)
            {
                if (symbolDimensionDictionary.ContainsKey(itemId))
                {
                    return symbolDimensionDictionary[itemId];
                }

                LogManager.instance.Log("Didn't find : " + itemId);

                return null;
            }

            /// <summary>
            /// Matches only the primary symbolIdentifier, not secondary identifiers. When several
            /// entries match, the result is whichever one the dictionary enumerates first. Null
            /// means no active symbol has that type.
            /// </summary>
            public string getDefaultIdentifierForType(OddsData.SYMBOLS type)
            {
                foreach (SymbolDimensions dimensions in getFullSymbolDimensionList().Values)
                {
                    if (dimensions.symbolIdentifier == type)
                    {
                        return dimensions.itemIdentifier;
                    }
                }

                return null;
            }

            /// <summary>
            /// Gives the largest height among the active symbols. Because the wild is always added,
            /// the result is at least the wild's height. Inactive jackpot or mystery box sizes are
            /// ignored.
            /// </summary>
            public int getMaxSymbolHeight()
            {
                int max = 0;

                foreach (SymbolDimensions dimensions in getFullSymbolDimensionList().Values)
                {
                    if (max < dimensions.height)
                    {
                        max = dimensions.height;
                    }
                }

                return max;
            }

            /// <summary>
            /// Loads the mystery box prefab under the stored resource tag on first use and keeps
            /// its sprite collection. A failed load is not cached, so the next call tries again.
            /// When no collection is available, the sprite is left unchanged and an error is
            /// logged.
            /// </summary>
            public void setMysteryBoxSprite(tk2dSprite sprite, string spriteName)
            {
                if (mysteryBoxSpriteCollectionData == null)
                {
                    GameObject prefab = ResourceManager.sharedManager.LoadPrefab("mysteryBoxSpritePrefab", resourceTag);
                    if (prefab != null)
                    {
                        mysteryBoxSpriteCollectionData = prefab.GetComponent<tk2dSprite>().Collection;
                    }
                }

                if (mysteryBoxSpriteCollectionData != null)
                {
                    sprite.SetSprite(mysteryBoxSpriteCollectionData, spriteName);
                }
                else
                {
                    LogManager.instance.LogError("Couldn't find mysteryBox SpriteCollectionData");
                }
            }
        }

        [Serializable]
        public class SymbolDimensions
        {
            public string itemIdentifier;
            public OddsData.SYMBOLS symbolIdentifier;
            /// <summary>
            /// Extra types this symbol also counts as, checked by IsOfType and copied by the copy
            /// constructor.
            /// </summary>
            public List<OddsData.SYMBOLS> secondaryIdentifiers = new List<OddsData.SYMBOLS>();
            public int height = 1;
            public int width = 1;
            public int odds = 1;
            public int NumOfSymbols = 1;
            public bool isStack = false;
            [DefaultValue(0)]
            public List<int> addedStackedSymbols = new List<int>();
            [DefaultValue(0)]
            public List<int> specificReelsList = new List<int>();
            /// <summary>
            /// True as soon as any reel index is listed. An empty list means the symbol is not
            /// limited to particular reels.
            /// </summary>
            public bool isLimitedToSpecificReels { get { return specificReelsList.Count > 0; } }

            public SymbolDimensions()
            {

            }

            /// <summary>
            /// Copies every field. The three lists become new lists with the same items, so editing
            /// a copy's lists leaves the source's lists unchanged.
            /// </summary>
            public SymbolDimensions(SymbolDimensions otherSymbolDimensions)
            {
                Construct(otherSymbolDimensions.itemIdentifier,
                      otherSymbolDimensions.width,
                      otherSymbolDimensions.height,
                      otherSymbolDimensions.NumOfSymbols,
                      otherSymbolDimensions.symbolIdentifier);
                odds = otherSymbolDimensions.odds;
                isStack = otherSymbolDimensions.isStack;
                addedStackedSymbols = new List<int>(otherSymbolDimensions.addedStackedSymbols);
                specificReelsList = new List<int>(otherSymbolDimensions.specificReelsList);
                secondaryIdentifiers = new List<OddsData.SYMBOLS>(otherSymbolDimensions.secondaryIdentifiers);
            }

            /// <summary>
            /// The width comes before the height here. In the HeightConfiguration defaults, the
            /// first number after the identifier is therefore the width and the second the height.
            /// </summary>
            public SymbolDimensions(string itemIdentifier, int width, int height,
                               int numberOfSymbols, OddsData.SYMBOLS symbolIdentifier)
            {
                Construct(itemIdentifier, width, height, numberOfSymbols, symbolIdentifier);
            }

            /// <summary>
            /// Matches the primary identifier first, then any secondary identifier.
            /// </summary>
            public bool IsOfType(OddsData.SYMBOLS symbolType)
            {
                if (this.symbolIdentifier == symbolType)
                {
                    return true;
                }
                if (this.secondaryIdentifiers.Contains(symbolType))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Shared by both non-default constructors. odds, isStack and the lists keep their
            /// initializer values unless a caller sets them afterwards.
            /// </summary>
            private void Construct(string itemIdentifier, int width, int height, int numberOfSymbols, OddsData.SYMBOLS symbolIdentifier)
            {
                this.itemIdentifier = itemIdentifier;
                this.symbolIdentifier = symbolIdentifier;
                this.height = height;
                this.width = width;
                this.NumOfSymbols = numberOfSymbols;
            }
        }

        [Serializable]
        public class SpecialEffectsConfiguration
        {
            // AnimateSymbolsOnWin properties
            public bool disableBetUpHighlight  = false; // Disables Bet Up Highlight
            public bool animateSymbolsOnWin  = false;
            public bool symbolsSpriteAnimationOnWin = false;
            public bool hasExperienceGainAnimation = false;
            public float animateSymbolsOnWinTargetSize = 0.8f;

            /// <summary>
            /// Two styles for the line animator. DEFAULT is the selected value below.
            /// </summary>
            public enum LineAnimatorType { DEFAULT, VEGAS };
            public bool showLineWinAmount = false;
            public LineAnimatorType lineAnimatorType = LineAnimatorType.DEFAULT;
            public bool animateSymbolsBeforeLines = false;
            public bool animateWinLinesTwice = false;
            public bool quickAutoSpinLineShow = false;
            public bool scatterTorches = true;
            public bool drawWinningSquaresBySymbolBounds = false;
            public float distanceBetweenLineWins = 2.5f;
            public bool drawWinningLineIn3DLayer = false;
            public float stopSpinSoundFadeDuration = 2.0f;
            public bool hasCustomSpinAnimator = false;
            public bool shouldUseBonanzaSpinAnimation = false;
            public bool hasResultPatternSymbolAnimations = false;
            public enum WinDisplayOrderType { DEFAULT, BONANZA};
            public WinDisplayOrderType winDisplayOrderType = WinDisplayOrderType.DEFAULT;

            /// <summary>
            /// The nested settings objects are created with defaults, so this configuration never
            /// starts with null sub-configurations.
            /// </summary>
            public ReelAnimationSettings reelAnimationSettings = new ReelAnimationSettings();

            public ReelPopulationOverrideValues reelPopulationOverrideValues = new ReelPopulationOverrideValues();

            public WinningSquaresDrawSettings winningSquaresDrawSettings = new WinningSquaresDrawSettings();
            public ResultPatternSymbolAnimationSetting resultPatternSymbolAnimationSetting = new ResultPatternSymbolAnimationSetting();

            public SymbolLineAnimationsConfig symbolLineAnimationsConfig = new SymbolLineAnimationsConfig();
        }

        [Serializable]
        public class WinThresholdConfiguration
        {
            public bool shouldUseThresholdConfiguration;

            public double averageLineWin = 0;

            public long averageSideExperienceWin = 0;

            public double averageBonusWin = 0;

            public long averageFlyingSackWin = 0;

            public bool shouldOverrideBigWinsRatio;
            public float BigWinRatioCoins;
            public float BigWinRatioPremiumCoins;
            public float MegaWinRatioCoins;
            public float MegaWinRatioPremiumCoins;
            public float UltraWinRatioCoins;
            public float UltraWinRatioPremiumCoins;
            /// <summary>
            /// Default coin ratios are 8, 16 and 24 for big, mega and ultra wins, and the premium
            /// coin ratios are 1, 2 and 4. shouldOverrideBigWinsRatio starts false.
            /// </summary>
            public WinThresholdConfiguration()
            {
                BigWinRatioCoins = 8;
                BigWinRatioPremiumCoins = 1;
                MegaWinRatioCoins = 16;
                MegaWinRatioPremiumCoins = 2;
                UltraWinRatioCoins = 24;
                UltraWinRatioPremiumCoins = 4;
            }
        }

        [Serializable]
        public class ResultPatternSymbolAnimationSetting
        {
            public bool shouldAddToReel;
            public bool shouldPlayAnimationSound;
            public float timeToWait = 2f;
            /// <summary>
            /// Starts as an empty array, so no result pattern animation is defined until entries
            /// are added.
            /// </summary>
            public ResultPatternSymbolAnimationDefinition[] resultPatternSymbolAnimationDefinitions = new ResultPatternSymbolAnimationDefinition[]
            {
            };
        }

        [Serializable]
        public class ResultPatternSymbolAnimationDefinition
        {
            public string  symbol;
            public int height;
            public int width;
            /// <summary>
            /// Builds the prefab name from symbol, width and height, in that order. For example,
            /// symbol "WILD" with width 2 and height 3 gives "result_pattern_WILD_2x3".
            /// </summary>
            public string getPrefabName()
            {
                return string.Format("result_pattern_{0}_{1}x{2}", symbol, width, height);
            }
        }
        [Serializable]
        public class ShakeReelsOnStopConfiguration
        {
            public bool shakeReelsOnStop;
            /// <summary>
            /// Tween timings for shaking the reels on stop: the down movement defaults to 0.05 for
            /// both duration and length, and the up movement to 0.05 duration and 0.02 length.
            /// </summary>
            public float downTweenDuration = 0.05f;
            public float downTweenSymbolLength = 0.05f;
            public float upTweenDuration = 0.05f;
            public float upTweenSymbolLength = 0.02f;
        }

}
