/*
 * Loads a slot machine's configuration from MachineSettings.xml into a serializable data object
 * and serves it to the rest of the game through getters, most of which return one field of data
 * with no caching. Deserialize replaces data wholesale. In edit mode it reads the project folder;
 * in play mode it reads a text asset through the resource manager. It then copies jackpot state,
 * machine type and, for mystery box machines, the tag into the height configuration, and Serialize
 * writes data back to the same path. Awake loads nothing: it runs initializaData on whatever data
 * already holds, which sorts pattern animations, repeats the height setup, resizes the component's
 * two symbol odds tables and then refreshes the height configuration. Bet lists come from
 * LevelComponent, grid shapes from a static table keyed by table type, and special symbol limits
 * from per-symbol entries with machine-wide fallbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml.Serialization;
using MelriRia;

namespace MelriRia
{
    /// <summary>
    /// Exposes a machine's configuration, loaded from XML, through read-only properties, and
    /// answers which bets a level unlocks.
    /// </summary>
    public class MachineSettings : MonoBehaviour, IMachineSettings
    {
        public const string PREFAB_NAME = "machineSettingsPrefab";
        /// <summary>
        /// The tag names the folder under Assets/Content that Serialize and Deserialize use in edit
        /// mode, is the lookup key for the play-mode text asset, and is handed to the height
        /// configuration on mystery box machines.
        /// </summary>
        [SerializeField]
        [Tooltip("Tag of the machine, should be the same as the machine's folder in 'Content'")]
        private string machineTag;
        /// <summary>
        /// Every getter reads through this reference at call time; because Deserialize assigns a
        /// new object, anyone who kept a nested configuration from before a reload still holds the
        /// old one.
        /// </summary>
        public MachineSettingsData data;

        #region backwards Compatibilities
        /// <summary>
        /// Component-level pay table kept outside data, so Serialize and Deserialize leave it
        /// untouched.
        /// </summary>
        public PayTableData payTableData = new PayTableData();
        [HideInInspector]
        public int numberOfAdditionalSymbolOddsTables = 0;
        /// <summary>
        /// Lives on the component rather than in data, so the XML round trip never carries it;
        /// initializaData resizes its table to OddsData.SYMBOLS_NUM rows.
        /// </summary>
        [HideInInspector]
        public SymbolOddsTableData symbolOddsTable = new SymbolOddsTableData();
        /// <summary>
        /// Kept in step with symbolOddsTable: the same resize runs on it, and it is likewise
        /// outside the XML.
        /// </summary>
        [HideInInspector]
        public SymbolOddsTableData freeSpinSymbolOddsTable = new SymbolOddsTableData();
        [HideInInspector]
        public SymbolOddsTableData[] symbolOddsTables;

        #endregion

        #region Machine Properties
        /// <summary>
        /// Most getters in this region return a field of data as it stands, so a value read before
        /// Deserialize and one read after may differ; ENABLE_STOP_SPIN and HEIGHT_CONFIGURATION do
        /// more than read, and MACHINE_TAG reads the component's own field.
        /// </summary>
        public bool HAS_BALANCE_TIER_SYSTEM
        {
            get
            {
                return data.hasBalanceTierSystem;
            }
        }

        /// <summary>
        /// True when the XML leaves the element out, since XmlSerializer starts from a new
        /// MachineSettingsData whose field begins true.
        /// </summary>
        public bool SHOULD_SPIN_ON_MAX_BET_PRESSED
        {
            get
            {
                return data.should_spin_on_max_bet_pressed;
            }
        }

        public bool SHOULD_AUTO_RAISE_BET
        {
            get { return data.should_auto_raise_bet; }
        }

        public bool ENABLE_GAMBLE
        {
            get
            {
                return data.enable_gamble;
            }
        }

        /// <summary>
        /// Falls back to 0.97 when the XML has no value, through the field initializer in
        /// MachineSettingsData.
        /// </summary>
        public float CONSTANT_GAMBLE_PAYOUT
        {
            get
            {
                return data.constant_gamble_payout;
            }
        }

        public bool ENABLE_STICKY_WILDS
        {
            get { return data.enableStickyWilds; }
        }

        /// <summary>
        /// Unlike HEIGHT_CONFIGURATION, this reads the height configuration directly, so its size
        /// is not forced positive before hasTallNotStack runs.
        /// </summary>
        public bool ENABLE_STOP_SPIN
        {
            // Stop-spin is turned off for machines that have tall symbols without stacking,
            // whatever the XML flag says.
            get { return data.enableStopSpin && !data.heightConfiguration.hasTallNotStack(); }
        }

        public bool ENABLE_LINE_CONTROL {
            get { return data.enableLineControl; }
        }

        public bool ENABLE_FLYING_SACK {
            get { return data.enableFlyingSack; }
        }

        public bool ENABLE_DIAMOND_SACK {
            get { return data.enableDiamondSack; }
        }

        /// <summary>
        /// Defaults to 1; GetPossibleBets does not read it, so callers pass in whatever minimum
        /// they want applied.
        /// </summary>
        public int MINIMUM_BET
        {
            get { return data.minimumBet; }
        }
        /// <summary>
        /// Also 1 by default and held apart from MINIMUM_BET, so the two can differ on one machine.
        /// </summary>
        public int MINIMUM_BET_JACKPOT_ELIGIBILITY
        {
            get { return data.minimumBetJackpotEligibility; }
        }

        /// <summary>
        /// 25 unless the XML sets another value.
        /// </summary>
        public int LOWEST_BONUS_DENOMINATION
        {
            get { return data.lowestBonusDenomination; }
        }
        /// <summary>
        /// The backing field is marked XmlIgnore and has no initializer, so after Deserialize it is
        /// null until something assigns it; Awake iterates it for composite machines.
        /// </summary>
        public List<MachineSettings> MACHINE_SETTINGS_LIST
        {
            get { return data.multipleMachineSettings; }
        }

        public MachineType MACHINE_TYPE
        {
            get { return data.machineType; }
        }

        public CurrencyType CURRENCY_TYPE
        {
            get { return data.currencyType; }
        }

        public CalculationType CALCULATION_TYPE
        {
            get { 

                return data.calculationType;
            }
        }

        public CascadeType CASCADE_TYPE
        {
            get { return data.cascadeType; }
        }

        /// <summary>
        /// TWENTY_FIVE when the XML gives no value.
        /// </summary>
        public LineQuantity NUMBER_OF_LINES
        {
            get { return data.numberOfLines; }
        }

        public double FEATURE_TAX_PERCENTAGE
        {
            get { return data.featureTaxPercentage; }
        }

        public JackpotConfiguration JACKPOT_CONFIGURATION
        {
            get{ return data.jackpotConfiguration;}
        }

        public HeightConfiguration HEIGHT_CONFIGURATION
        {
            get
            { 
                // Size is forced positive on each read, so callers never see a non-positive height
                // configuration.
                data.heightConfiguration.makeSureSizeIsPositive ();
                return data.heightConfiguration;
            }
        }

        public SpecialEffectsConfiguration SpecialEffects
        {
            get { return data.specialEffects; }
        }

        public BonusConfiguration BONUS_CONFIGURATION
        {
            get { return data.bonusConfiguration; }
        }

        public ScatterConfiguration SCATTER_CONFIGURATION
        {
            get { return data.scatterConfiguration; }
        }

        public MachineTableType MACHINE_TABLE_TYPE
        {
            get { return data.machineTableType; }
        }

        /// <summary>
        /// Changing the tag only redirects the next Serialize, Deserialize or mystery box setup;
        /// data already loaded stays as it was.
        /// </summary>
        public string MACHINE_TAG
        {
            get { return machineTag; }
            set { machineTag = value; }
        }

        public List<int> SYMBOL_ODDS_LIST
        {
            get { return data.SymbolOdds; }
        }

        public List<string> RANDOM_SOUNDS_LIST
        {
            get { return data.RandomiseSoundList; }
        }

        public SymbolSpritesDefinitions SYMBOL_SPRITES_DEFINITIONS
        {
            get { return data.symbolSpritesDefinitions; }
        }

        public SymbolGeneratedGraphicPrefabDefinitions SYMBOL_GENERATED_GRAPHIC_PREFAB_DEFINATIONS {
            get { return data.symbolGeneratedGraphicPrefabDefinitions; }
        }

        public SymbolsStopDefinitions SYMBOL_STOP_DEFINITIONS
        {
            get { return data.symbolsStopDefenitions; }
        }

        #endregion

        #region Additional Properties

        public MachineTableDimensions MACHINE_TABLE_DIMENSIONS
        {
            get
            {
                // Throws KeyNotFoundException if the configured table type has no entry in
                // tableTypesDictionary.
                return GetMachineTableDimensions();
            }
        }

        public bool HAS_REAL_SPIN_SOUND
        {
            get
            {
                return data.hasReelSpinSound;
            }
        }

        public bool HAS_SCATTER_SOUND
        {
            get
            {
                return data.hasScatterSound;
            }
        }

        public bool HAS_BET_SOUND
        {
            get
            {
                return data.hasBetSound;
            }
        }

        public bool HAS_SPIN_START_SOUND
        {
            get
            {
                return data.hasSpinStartSound;
            }
        }

        public bool HAS_SCATTER_BUILD_UP
        {
            get
            {
                return data.hasScatterBuildup;
            }
        }

        public bool STICKY_ON_FIRST_SCATTER_SPIN
        {
            get
            {
                return data.sideExperiencesConfiguration.stickyOnFirstScatterSpin;
            }
        }

        /// <summary>
        /// This field has no initializer, unlike most nested configurations in MachineSettingsData,
        /// so a Deserialize whose XML lacks the element leaves it null.
        /// </summary>
        public WinScreensDefinitions WIN_SCREENS_DEFINITIONS
        {
            get
            {
                return data.winScreensDefinitions;
            }
        }

        public bool HAS_PREVIEW_SCREEN
        {
            get
            {
                return data.hasPreviewScreen;
            }
        }

        /// <summary>
        /// Passes the level and the caller's minimum straight to LevelComponent; nothing here
        /// clamps either one or folds in MINIMUM_BET, so this machine's settings play no part in
        /// the call.
        /// </summary>
        public List<int> GetPossibleBets(int level, int minimumBetForMachine)
        {
            int lvl = level;
          	return LevelComponent.getBetsUnlockedForLevel (lvl, minimumBetForMachine);
            
        }
        /// <summary>
        /// Passes the literal 1 where GetPossibleBets passes a caller-chosen minimum, so this
        /// machine's MINIMUM_BET plays no part here either.
        /// </summary>
        public  List<int> GetPossiblePremiumBets(long premiumBalance)
        {
            return LevelComponent.getBetsUnlockedForPremiumBalance(premiumBalance, 1);
        }
        public int getMaxBetIndex(){
            // int.MaxValue as the level asks for the index reached when every level is unlocked.
            return LevelComponent.getMaxBetIndexForLevel (int.MaxValue);
        }

        

        #endregion
        /// <summary>
        /// Maps each table type to its grid; reelLengths holds one entry per column and may be
        /// shorter than numOfRows on ragged layouts, e.g. FIVE_BY_FOUR_RAGGED gives 4,4,4,3,2.
        /// </summary>
        private static Dictionary<MachineTableType, MachineTableDimensions> tableTypesDictionary = new Dictionary<MachineTableType, MachineTableDimensions>()
        {
            {
                MachineTableType.FIVE_BY_THREE,
                new MachineTableDimensions()
                {
                    numOfRows = 3,
                    numOfColumns = 5,
                    reelLengths = new List<int> { 3, 3, 3, 3, 3 },
                }
            },
            {
                MachineTableType.FIVE_BY_FOUR,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 5,
                    reelLengths = new List<int>{4, 4, 4, 4, 4}
                }
            },
            {
                MachineTableType.THREE_BY_THREE,
                new MachineTableDimensions()
                {
                    numOfRows = 3,
                    numOfColumns = 3,
                    reelLengths = new List<int> { 3, 3, 3 },
                }
            },
            {
                MachineTableType.THREE_BY_ONE,
                new MachineTableDimensions()
                {
                    numOfRows = 1,
                    numOfColumns = 3,
                    reelLengths = new List<int>{1, 1, 1}
                }
            },
            {
                MachineTableType.FIVE_BY_FOUR_RAGGED,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 5,
                    reelLengths = new List<int>()
                    {
                        4,
                        4,
                        4,
                        3,
                        2,
                    }
                }
            },
            {
                MachineTableType.FIVE_BY_FOUR_RAGGED2,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 5,
                    reelLengths = new List<int>()
                    {
                        3,
                        4,
                        4,
                        4,
                        3,
                    }
                }
            },
            {
                MachineTableType.SIX_BY_SIX,
                new MachineTableDimensions()
                {
                    numOfRows = 6,
                    numOfColumns = 6,
                    reelLengths = new List<int>()
                    {
                        6,
                        6,
                        6,
                        6,
                        6,
                        6
                    }
                }
            },
            {
                MachineTableType.THREE_BY_FOUR,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 3,
                    reelLengths = new List<int>()
                    {
                        4,
                        4,
                        4
                    }
                }
            },
            {
                MachineTableType.SIX_BY_FOUR,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 6,
                    reelLengths = new List<int>()
                    {
                        4,
                        4,
                        4,
                        4,
                        4,
                        4

                    }
                }
            },
            {
                MachineTableType.FIVE_BY_SIX,
                new MachineTableDimensions()
                {
                    numOfRows = 6,
                    numOfColumns = 5,
                    reelLengths = new List<int>()
                    {
                        6,
                        6,
                        6,
                        6,
                        6,
                    }
                }
            },
            {
                MachineTableType.FIVE_BY_FIVE,
                new MachineTableDimensions()
                {
                    numOfRows = 5,
                    numOfColumns = 5,
                    reelLengths = new List<int>()
                    {
                        5,
                        5,
                        5,
                        5,
                        5,
                    }
                }
            },
            {
                MachineTableType.SIX_BY_FIVE,
                new MachineTableDimensions()
                {
                    numOfRows = 5,
                    numOfColumns = 6,
                    reelLengths = new List<int>()
                    {
                        5,
                        5,
                        5,
                        5,
                        5,
                        5,
                    }
                }
            },
            {
                MachineTableType.FIVE_BY_FOUR_FRUIT,
                new MachineTableDimensions()
                {
                    numOfRows = 4,
                    numOfColumns = 5,
                    reelLengths = new List<int>()
                    {
                        2,
                        4,
                        4,
                        4,
                        2,
                    }
                }
            },
            {
                MachineTableType.MYSTERY_BOX_TABLE,
                new MachineTableDimensions()
                {
                    numOfRows = 7,
                    numOfColumns = 6,
                    reelLengths = new List<int>()
                    {
                        3,
                        3,
                        3,
                        7,
                        7,
                        7,
                    }
                }
            }
        };

        /// <summary>
        /// Worked case: MYSTERY_BOX_TABLE gives numOfRows 7 and numOfColumns 6 with reel lengths
        /// 3,3,3,7,7,7, so numOfRows is the tallest reel and not every reel's length.
        /// </summary>
        public MachineTableDimensions GetMachineTableDimensions()
        {
            // Returns the shared dictionary instance, so changes to it by a caller affect every
            // machine of that type.
            return tableTypesDictionary[data.machineTableType];
        }

        /// <summary>
        /// Reads wildDimensions directly rather than through HEIGHT_CONFIGURATION, so the size is
        /// not forced positive first; a height of 2 gives true, while 1 or 0 gives false.
        /// </summary>
        public bool IsTallWilds()
        {
            // Wilds count as tall only when they are taller than one row.
            bool toReturn = 1 < data.heightConfiguration.wildDimensions.height;
            return toReturn;
        }

        /// <summary>
        /// Writes all of data and overwrites any file already there; the legacy tables and
        /// machineTag are component fields and are not written. StreamWriter does not create
        /// folders, so the tag's folder under Assets/Content must already exist.
        /// </summary>
        public void Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MachineSettingsData));
            // The path is relative to the working directory, which only matches the project layout
            // when run from the editor.
            StreamWriter writer = new StreamWriter("Assets/Content/" + machineTag + "/MachineSettings.xml");
            serializer.Serialize(writer, data);
            writer.Close();
        }

        /// <summary>
        /// Builds a fresh MachineSettingsData from the XML, so any element the file lacks takes its
        /// field initializer value, not the value previously in data. Afterwards it repeats only
        /// the height setup; the animation sort, odds table resize and Refreash run only in
        /// initializaData.
        /// </summary>
        public void Deserialize()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MachineSettingsData));
            // Outside play mode the file is read straight from the project folder; in play mode it
            // comes through the resource manager.
            if (!Application.isPlaying)
            {
                // A missing file throws here, while the play-mode branch below returns quietly
                // when the asset is missing.
                StreamReader reader = new StreamReader("Assets/Content/" + machineTag + "/MachineSettings.xml");
                data = (MachineSettingsData)serializer.Deserialize(reader);
                reader.Close();
            }
            else
            {
                TextAsset textAsset = ResourceManager.sharedManager.LoadTextAsset("MachineSettings", machineTag);
                if (textAsset == null)
                {
                    // A missing asset leaves the previous data in place and skips the derived
                    // setup below.
                    return;
                }
                StringReader reader = new StringReader(textAsset.text);
                data = (MachineSettingsData)serializer.Deserialize(reader);
            }

            // Height configuration needs to know if any jackpot kind is on; hasJackpot,
            // progressive and quick-hit each count.
            data.heightConfiguration.setHasJackpot(data.jackpotConfiguration.hasJackpot || data.jackpotConfiguration.hasProgressiveJackpots || data.jackpotConfiguration.hasQuickHitJackpot);
            // Mirrors the same setup in initializaData, so data loaded after Awake also gets its
            // jackpot flag, machine type and tag on the height configuration.
            data.heightConfiguration.setMachineType(data.machineType);
            if (data.heightConfiguration.hasMysteryBox)
            {
                // The resource tag is set only for mystery box machines, the only case that reads
                // it here.
                data.heightConfiguration.setResourceTag(MACHINE_TAG);
            }
        }

        public bool HAS_FIVE_OF_A_KIND_SCREEN
        {
            get
            {
                return data.hasFiveOfAKindScreen;
            }
        }

        public bool HAS_SIX_OF_A_KIND_SCREEN
        {
            get
            {
                return data.hasSixOfAKindScreen;
            }
        }

        /// <summary>
        /// Has no default, so after Deserialize it is null unless the XML sets it, whereas the
        /// six-of-a-kind name starts as 6OfAKind.
        /// </summary>
        public string FIVE_OF_A_KIND_PREFAB_NAME
        {
            get
            {
                return data.fiveOfAKindPrefabName;
            }
        }

        public string SIX_OF_A_KIND_PREFAB_NAME
        {
            get
            {
                return data.sixOfAKindPrefabName;
            }
        }

        /// <summary>
        /// A per-symbol entry overrides the machine-wide flag; the first matching entry wins.
        /// </summary>
        public bool ShouldLimitSpecailSymbolOnePerReel(OddsData.SYMBOLS symbolType)
        {
            // The count check only skips the search; Find on an empty list would return null and
            // reach the same fallback.
            if (0 < data.symbolGeneratorConfiguration.symbolLimits.Count)
            {
                // Worked case: with a WILD entry whose limitToOnePerReel is false and no SCATTER
                // entry, WILD returns false even though the machine-wide flag defaults to true,
                // and SCATTER returns that machine-wide flag.
                SymbolLimitConfiguration limit = data.symbolGeneratorConfiguration.symbolLimits.Find(symbolLimit => symbolLimit.symbol == symbolType);
                if (limit != null)
                {
                    // Returned whatever the entry's maxQuantity is; the quantity plays no part in
                    // this answer.
                    return limit.limitToOnePerReel;
                }
            }
            return data.limitToOneSpecialSymbolPerReel;
        }

        public bool LIMIT_NUMBER_OF_SPECIAL_SYMBOLS
        {
            get
            {
                return data.limitNumberOfSpecialSymbols;
            }
        }

        /// <summary>
        /// The last matching entry wins here, unlike the first-match lookup above, and a
        /// maxQuantity of zero or less falls through to the machine-wide rule.
        /// </summary>
        public int getLimitOfSpecialSymbol(OddsData.SYMBOLS symbolType)
        {
            int limit = 0;
            if (0 < data.symbolGeneratorConfiguration.symbolLimits.Count)
            {
                SymbolLimitConfiguration matchingLimit = null;
                // Scans the whole list, so a later entry for the same symbol replaces an earlier
                // one: entries WILD 3 then WILD 0 end on the second, whose 0 falls through to the
                // machine-wide rule even though the earlier entry said 3.
                foreach (SymbolLimitConfiguration symbolLimit in data.symbolGeneratorConfiguration.symbolLimits)
                {
                    if (symbolLimit.symbol == symbolType)
                    {
                        matchingLimit = symbolLimit;
                    }
                }
                if (matchingLimit != null && 0 < matchingLimit.maxQuantity)
                {
                    return matchingLimit.maxQuantity;
                }
            }
            if (!LIMIT_NUMBER_OF_SPECIAL_SYMBOLS)
            {
                // Without a machine-wide limit the answer is five.
                return 5;
            }
            // With the machine-wide limit on, quantityOfSpecialSymbols is returned unchecked, so a
            // value of 0 or below from the XML comes back as it is.
            return data.quantityOfSpecialSymbols;
        }

        /// <summary>
        /// Unity calls Awake once when the component loads; it does not call Deserialize, so it
        /// prepares whatever data the component already holds. When the type is COMPOSITE, the
        /// child list must be non-null.
        /// </summary>
        public void Awake()
        {
            initializaData();
            // Composite machines also initialize each child's data; children must already have
            // their own data loaded.
            if (data.machineType == MachineType.COMPOSITE)
            {
                foreach (MachineSettings machineSettings in MACHINE_SETTINGS_LIST)
                {
                    machineSettings.initializaData();
                }
            }
        }

        /// <summary>
        /// Public so a composite parent can run it on its children; every step reads data, so data
        /// must be in place before any call.
        /// </summary>
        public void initializaData()
        {
            // When this flag is on, resultPatternSymbolAnimationSetting and its definitions array
            // must be present, since both are dereferenced before sorting.
            if (data.specialEffects.hasResultPatternSymbolAnimations)
            {
                // The array is sorted in place, so the new order shows through SpecialEffects too;
                // for example, patterns of 3x3, 2x3 and 1x5 end up ordered by area as 9, 6, 5.
                ResultPatternSymbolAnimationDefinition[] realDefinitions = data.specialEffects.resultPatternSymbolAnimationSetting.resultPatternSymbolAnimationDefinitions;
                // Sorts by area, largest first, so larger patterns are tried before the smaller
                // ones they contain.
                Array.Sort(realDefinitions, delegate(ResultPatternSymbolAnimationDefinition t1, ResultPatternSymbolAnimationDefinition t2)
                {
                    // Never returns zero, so equal areas keep no stable order between runs.
                    return t1.width * t1.height <= t2.height * t2.width ? 1 : -1;
                });
            }
            data.heightConfiguration.setHasJackpot(data.jackpotConfiguration.hasJackpot || data.jackpotConfiguration.hasProgressiveJackpots || data.jackpotConfiguration.hasQuickHitJackpot);
            data.heightConfiguration.setMachineType(data.machineType);
            if (data.heightConfiguration.hasMysteryBox)
            {
                data.heightConfiguration.setResourceTag(MACHINE_TAG);
            }
            // Touches only the component's legacy odds tables, nothing inside data.
            refreshSymbolOddsTable();
            // Refresh runs last, after jackpot, machine type and resource tag are set on the
            // height configuration.
            data.heightConfiguration.Refreash();
        }

        /// <summary>
        /// Both tables and their arrays must be non-null; when a length already equals SYMBOLS_NUM,
        /// the array is left alone, including any null rows it holds.
        /// </summary>
        private void refreshSymbolOddsTable() {
            // Pads or trims the table to exactly SYMBOLS_NUM entries; kept rows stay in place and
            // new rows get default odds for their symbol index.
            if (OddsData.SYMBOLS_NUM != symbolOddsTable.table.Length)
            {
                SymbolOddsPerReel[] resizedTable = new SymbolOddsPerReel[OddsData.SYMBOLS_NUM];
                // Copies the smaller of the two lengths, e.g. 10 stored rows and 12 symbols copies
                // 10 and creates 2.
                Array.Copy(symbolOddsTable.table, resizedTable, symbolOddsTable.table.Length <= OddsData.SYMBOLS_NUM ? symbolOddsTable.table.Length : OddsData.SYMBOLS_NUM);
                // When the stored table is longer, the loop does not run and the extra rows are
                // dropped.
                for (int i = symbolOddsTable.table.Length; i < OddsData.SYMBOLS_NUM; ++i)
                {
                    // Row i is built for the symbol whose enum value is i, so new rows line up
                    // with the symbol values the table is indexed by.
                    resizedTable[i] = new SymbolOddsPerReel((OddsData.SYMBOLS)i);
                }
                // Swaps in a new array; anything still holding the old array keeps its old length.
                symbolOddsTable.table = resizedTable;
            }

            // The free-spin table gets the same resize so both tables index by the same symbol
            // values.
            if (OddsData.SYMBOLS_NUM != freeSpinSymbolOddsTable.table.Length)
            {
                SymbolOddsPerReel[] resizedTable = new SymbolOddsPerReel[OddsData.SYMBOLS_NUM];
                Array.Copy(freeSpinSymbolOddsTable.table, resizedTable, freeSpinSymbolOddsTable.table.Length <= OddsData.SYMBOLS_NUM ? freeSpinSymbolOddsTable.table.Length : OddsData.SYMBOLS_NUM);
                for (int i = freeSpinSymbolOddsTable.table.Length; i < OddsData.SYMBOLS_NUM; ++i)
                {
                    resizedTable[i] = new SymbolOddsPerReel((OddsData.SYMBOLS)i);
                }
                freeSpinSymbolOddsTable.table = resizedTable;
            }
        }

        /// <summary>
        /// Reads from scatterConfiguration, the same object SCATTER_CONFIGURATION returns.
        /// </summary>
        public bool ADD_EXPERINCE_DURING_FREE_SPINS
        {
            get
            {
                return data.scatterConfiguration.addExperienceDuringFreeSpins;
            }
        }
    }

    /// <summary>
    /// Plain data shape written to and read from MachineSettings.xml; field names are the XML
    /// element names, so renaming one drops existing values on load.
    /// </summary>
    [Serializable]
    public class MachineSettingsData
    {
        /// <summary>
        /// Ignored by XmlSerializer, so child machines never come from MachineSettings.xml.
        /// </summary>
        [XmlIgnore]
        public List<MachineSettings> multipleMachineSettings;
        public MachineType machineType;
        public CascadeType cascadeType;
        public CalculationType calculationType;
        public CurrencyType currencyType;
        public bool useBonanzaGetSymbolByOdds;
        [Tooltip("Randomise win sounds from a poll of win sound, desregard the win value")]
        public bool useRandomWinSounds;
        [Tooltip("Generate result symbols using a constant reel")]
        public bool useConstantReel;
        public bool serializedConstantReels;
        /// <summary>
        /// Starts as an empty array, not null, and keeps that value when the XML has no such
        /// element.
        /// </summary>
        [HideInInspector]
        public ConstantReelsDefiniton[] constantReels = new ConstantReelsDefiniton[0];
        [Tooltip("When creating symbols for cascade don't create special symbols (used in bonanza)")]
        public bool disabelSpecialSymbolsOnCascade;
        [Tooltip("When leveling up and opening a new stage should the user see an unlock popup")]
        public bool hasStageUnlockPopup;
        /// <summary>
        /// At the default of 0.075 seconds per symbol, a reel moving 20 symbols takes 20 times
        /// 0.075, which is 1.5 seconds.
        /// </summary>
        [Tooltip("Length in seconds determning how fast reels should move by one symbol")]
        public float reelSpinDurationPerSymbol = 0.075f;
        public bool useSmallUnlockPopup;
        public double featureTaxPercentage;
        public bool should_spin_on_max_bet_pressed = true;
        public bool should_auto_raise_bet;
        public bool hasBalanceTierSystem = false;
        public bool enable_gamble;
        public float constant_gamble_payout = 0.97f;
        public bool enableStopSpin = true;
        public bool enableLineControl = false;
        public bool enableFlyingSack = false;
        public FlyingSackOdds flyingSackOdds = new FlyingSackOdds();
        public bool enableDiamondSack = false;
        public bool enableStickyWilds = false;
        public MachineTableType machineTableType;
        public bool hasReelSpinSound;
        public bool hasScatterSound;
        [Tooltip("Value describing how many symbols should be added as part of a scatter anticipation")]
        public int scatterAnticipationLength = 12;
        public bool hasSpinStartSound;
        public bool hasScatterBuildup;
        public ScatterBuildupConfiguration scatterBuildupConfiguration = new ScatterBuildupConfiguration();
        public bool hasPreviewScreen;
        public bool hasBetSound;
        public bool hasCustomFreeSpinsContainer;
        public bool useScenesInsteadOfScreens;
        public bool useMenuPrefab;
        /// <summary>
        /// Created up front so the calls MachineSettings makes on it have an object even when the
        /// XML omits the element.
        /// </summary>
        public HeightConfiguration heightConfiguration = new HeightConfiguration();
        public bool shouldDisableQuickSpin;
        public bool hasAverageBetBox;
        public LineQuantity numberOfLines = LineQuantity.TWENTY_FIVE;
        public SymbolSpritesDefinitions symbolSpritesDefinitions = new SymbolSpritesDefinitions();
        public SymbolGeneratedGraphicPrefabDefinitions symbolGeneratedGraphicPrefabDefinitions = new SymbolGeneratedGraphicPrefabDefinitions();
        public SymbolsStopDefinitions symbolsStopDefenitions = new SymbolsStopDefinitions();
        public List<int> SymbolOdds;
        public List<string> RandomiseSoundList;
        public List<string> RandomSpinSounds;
        public List<string> BetSoundsList;
        public SpecialEffectsConfiguration specialEffects = new SpecialEffectsConfiguration();
        public WinScreensDefinitions winScreensDefinitions;
        public bool hasFiveOfAKindScreen;
        public bool useSmallFiveOfAKindScreen;
        public bool hasSixOfAKindScreen;
        public bool useSmallSixOfAKindScreen;
        public string fiveOfAKindPrefabName;
        /// <summary>
        /// Default prefab name, kept when the XML does not give one; the five-of-a-kind name has no
        /// such default.
        /// </summary>
        public string sixOfAKindPrefabName = "6OfAKind";
        public WinThresholdConfiguration winThresholdConfiguration = new WinThresholdConfiguration();
        /// <summary>
        /// Once no per-symbol cap applies, this flag chooses in getLimitOfSpecialSymbol between
        /// quantityOfSpecialSymbols and the fixed five.
        /// </summary>
        public bool limitNumberOfSpecialSymbols;
        /// <summary>
        /// Machine-wide fallback for ShouldLimitSpecailSymbolOnePerReel when no per-symbol entry
        /// matches; true unless the XML turns it off.
        /// </summary>
        public bool limitToOneSpecialSymbolPerReel = true;
        public bool useContinousSpecialSymbolWin;
        public bool calculateTallSpecialSymbolsAsSingleSymbol;
        /// <summary>
        /// Default set of symbols whose wins are treated as continuous.
        /// </summary>
        public List<OddsData.SYMBOLS> symbolsForContinuousWin = new List<OddsData.SYMBOLS>() { OddsData.SYMBOLS.BONUS, OddsData.SYMBOLS.JACKPOT, OddsData.SYMBOLS.MYSTERY_BOX, OddsData.SYMBOLS.SCATTER };
        /// <summary>
        /// Default of five matches the fallback used when no machine-wide limit is set.
        /// </summary>
        public int quantityOfSpecialSymbols = 5;
        public bool enableResultSetMirroring = false;
        /// <summary>
        /// Created by default so the limit lookups can read symbolLimits.Count when the XML has no
        /// such element.
        /// </summary>
        public SymbolGeneratorConfiguration symbolGeneratorConfiguration = new SymbolGeneratorConfiguration();
        public SideExperiencesConfiguration sideExperiencesConfiguration = new SideExperiencesConfiguration();
        /// <summary>
        /// Its three jackpot flags are ORed into the height configuration's jackpot state, both on
        /// load and in initializaData.
        /// </summary>
        public JackpotConfiguration jackpotConfiguration = new JackpotConfiguration();
        public CascadeAnimationSettings cascadeAnimationSettings = new CascadeAnimationSettings();
        public BonusConfiguration bonusConfiguration = new BonusConfiguration();
        public ScatterConfiguration scatterConfiguration = new ScatterConfiguration();
        public PremiumCoinConfigurations premiumCoinConfigurations = new PremiumCoinConfigurations();
        public bool useFreeSpinsReelsInRetrigger = true;
        public bool shouldDisableScatterWinOnRespinWin;
        #region Bonanza
        [Tooltip("Used in predefined bonuses, makes sure that the number from the server can be devided using this value")]
        public int lowestBonusDenomination = 25;
        [Tooltip("Limit it minimum bet in this machines to this value")]
        public int minimumBet = 1;
        public int minimumBetJackpotEligibility = 1;
        public InstanceStageData instanceStageData = new InstanceStageData();
        #endregion
    }

    /// <summary>
    /// A named set of constant reels; each reel lists its symbols as strings, and both arrays start
    /// empty rather than null.
    /// </summary>
    [Serializable]
    public class ConstantReelsDefiniton
    {
        /// <summary>
        /// Marks what a set of constant reels is used for.
        /// </summary>
        public enum ConstantReelsDefinitonType
        {
            DEFAULT,
            FREESPINS,
            CUSTOM,
        }
        public ConstantReelsDefinitonType type;
        public string name;
        public ConstantReelDefiniton[] reels = new ConstantReelDefiniton[0];
    }

    [Serializable]
    public class ConstantReelDefiniton
    {
        public string[] symbols = new string[0];
    }

    /// <summary>
    /// Pay table shape held by the component's payTableData field, outside the XML data; data and
    /// scatterData each start with twelve entries, NORMAL_1 to NORMAL_8 followed by BONUS, WILD,
    /// SCATTER and JACKPOT.
    /// </summary>
    [Serializable]
    public class PayTableData
    {
        public bool useTableData;
        public CombinationConfiguration combinationConfiguration = new CombinationConfiguration();
        /// <summary>
        /// One entry per symbol in a fixed order; pay values start zero until set.
        /// </summary>
        public SymbolPayData[] data = new SymbolPayData[]{
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_1),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_2),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_3),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_4),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_5),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_6),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_7),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_8),
           new SymbolPayData(OddsData.SYMBOLS.BONUS),
           new SymbolPayData(OddsData.SYMBOLS.WILD),
           new SymbolPayData(OddsData.SYMBOLS.SCATTER),
           new SymbolPayData(OddsData.SYMBOLS.JACKPOT),
        };

        public bool useScatterTableData;
        public bool useScatterCombination;

        public SymbolPayData[] scatterData = new SymbolPayData[]{
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_1),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_2),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_3),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_4),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_5),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_6),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_7),
           new SymbolPayData(OddsData.SYMBOLS.NORMAL_8),
           new SymbolPayData(OddsData.SYMBOLS.BONUS),
           new SymbolPayData(OddsData.SYMBOLS.WILD),
           new SymbolPayData(OddsData.SYMBOLS.SCATTER),
           new SymbolPayData(OddsData.SYMBOLS.JACKPOT),
        };
        public CombinationConfiguration combinationConfigurationScatter = new CombinationConfiguration();
        public TYPE type;
        public enum TYPE
        {
            DEFAULT,
            DECIMAL,
        }
    }

    [Serializable]
    public class SymbolPayData
    {
        public OddsData.SYMBOLS symbolIdentifier;
        /// <summary>
        /// Six slots, one per possible match count, so a six-column machine can hold pays up to six
        /// of a kind.
        /// </summary>
        public int[] pay = new int[6];
        /// <summary>
        /// Bet multiplier unless the three-argument constructor sets another type.
        /// </summary>
        public PayTableValue.PayTableValueType valueType = PayTableValue.PayTableValueType.BET_MULTIPLIER;

        /// <summary>
        /// Stores the given pays array itself, so later changes by the caller show up here.
        /// </summary>
        public SymbolPayData(OddsData.SYMBOLS symbolIdentifier, int[] pays, PayTableValue.PayTableValueType valueType)
        {
            this.symbolIdentifier = symbolIdentifier;
            // A null pays leaves pay null rather than the six-slot default, and an array of any
            // other length is kept at that length.
            pay = pays;
            this.valueType = valueType;
        }

        /// <summary>
        /// Pays stay at the six zero defaults and the type stays bet multiplier.
        /// </summary>
        public SymbolPayData(OddsData.SYMBOLS symbolIdentifier)
        {
            this.symbolIdentifier = symbolIdentifier;
        }
    }

    [Serializable]
    public class SymbolGeneratorConfiguration
    {
        /// <summary>
        /// Empty list means every symbol uses the machine-wide limits.
        /// </summary>
        public List<SymbolLimitConfiguration> symbolLimits = new List<SymbolLimitConfiguration>();
    }

    [Serializable]
    public class SymbolLimitConfiguration
    {
        /// <summary>
        /// The list may hold several entries for one symbol, so the one-per-reel answer and the
        /// count can come from different entries for the same symbol.
        /// </summary>
        public OddsData.SYMBOLS symbol;
        /// <summary>
        /// Zero or less means no per-symbol cap, so the machine-wide limit applies.
        /// </summary>
        public int maxQuantity;
        /// <summary>
        /// Read only by ShouldLimitSpecailSymbolOnePerReel; getLimitOfSpecialSymbol looks at
        /// maxQuantity alone.
        /// </summary>
        public bool limitToOnePerReel;
    }
}
