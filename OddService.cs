/*
 * Holds one machine's symbol odds tables and chooses which one a spin uses. Construction copies
 * machine settings into fields and loads default tables, namely regular spins, optional free spins
 * and identifier-keyed additional tables. pollOdds sends those settings, together with the names
 * of the registered side-experience parsers, to the server. It may replace the tables from the
 * response, feed matching side-experience entries to their parsers, and update the odds id; any
 * failure restores the defaults. getCurrentOdds then picks overriding, additional, free-spins or
 * regular odds in that order of precedence, and IncrementSpin counts spins against the overriding
 * table. Parsers must be registered before pollOdds so that they are both requested and parsed.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

public class OddService : IOddsService
{

    /// <summary>
    /// Odds id reported by getOddsId until a server response supplies odds_id; it is restored
    /// whenever the defaults reload.
    /// </summary>
    private readonly string DEFAULT_ODDS_ID = "DEFAULT";

    private SpinSettings spinSettings;



    /// <summary>
    /// Registered parsers. Their unique names are sent and matched against the response, and their
    /// identifiers select additional tables in getCurrentOdds.
    /// </summary>
    private List<ISideExperienceOdds> sideExperienceOddsList = new List<ISideExperienceOdds>();
    
    
    /// <summary>
    /// Table chosen most recently; IncrementSpin and getSackOdds act on it.
    /// </summary>
    private OddsTypeData currentOddsData;
    private Dictionary<OddsType, OddsTypeData> _oddTypesDictionary = new Dictionary<OddsType, OddsTypeData>();
    /// <summary>
    /// Additional tables keyed by string identifier, filled both from the server and from settings
    /// tables.
    /// </summary>
    private Dictionary<string, OddsTypeData> _additioanlOddTypesDictionary = new Dictionary<string, OddsTypeData>(); 
    private string odds_id;

    private bool hasJackpot;
    private bool hasBonus;
    private MelriRia.MachineTableType tableType;
    private MelriRia.MachineType machineType;
    private HeightConfiguration heightConfiguration;
    private bool isTallWilds;
    private bool isSticky;
    private string machineTag;
    private MachineSettings machineSettings;
    /// <summary>
    /// Builds a new MachineSettings from the given flags and then takes the same setup path as the
    /// settings constructor.
    /// </summary>
    public OddService(bool hasBonus, bool hasJackpot, MachineTableType tableType, MachineType machineType,
	    bool isTallWilds, bool isSticky, HeightConfiguration heightConfiguration, string machineTag)
    {
        MachineSettings settings = new MachineSettings();
        settings.data = new MachineSettingsData();
        settings.data.bonusConfiguration.hasBonus = hasBonus;
        settings.data.jackpotConfiguration.hasJackpot = hasJackpot;
        settings.data.machineTableType = tableType;
        settings.data.machineType = machineType;
        settings.data.enableStickyWilds = isSticky;
        settings.data.heightConfiguration = heightConfiguration;
        // Assigned because pollOdds casts this object for every table it builds.
        settings.data.flyingSackOdds = new MelriRia.FlyingSackOdds();

	    Construct(settings);

	}

    public OddService(MachineSettings settings)
    {
        Construct(settings);
    }

	/// <summary>
	/// Fields are copied before loadDefaultOdds, which reads machineSettings; the copied flags
	/// become request fields in pollOdds.
	/// </summary>
	private void Construct(MachineSettings settings)
	{
        this.machineSettings = settings;

		this.machineTag = settings.MACHINE_TAG;
		this.hasBonus = settings.BONUS_CONFIGURATION.hasBonus;
		this.hasJackpot = settings.JACKPOT_CONFIGURATION.hasJackpot;
		this.tableType = settings.MACHINE_TABLE_TYPE;
		this.machineType = settings.MACHINE_TYPE;
		this.isTallWilds = settings.IsTallWilds();
		this.isSticky = settings.ENABLE_STICKY_WILDS;
		this.heightConfiguration = settings.HEIGHT_CONFIGURATION;
		loadDefaultOdds();
	}


    /// <summary>
    /// Null parsers are ignored, so every listed parser can be called without a null check.
    /// </summary>
    public void addSideExperienceParser(ISideExperienceOdds sideExperienceOddsToAdd)
    {
        if (sideExperienceOddsToAdd != null)
        {
            sideExperienceOddsList.Add(sideExperienceOddsToAdd);
        }
    }

    /// <summary>
    /// Clears both dictionaries, then always adds the regular table and adds the free-spins table
    /// only when the settings enable it, before merging the settings' additional tables. Also
    /// serves as the fallback after any failure while handling the server response.
    /// </summary>
    public  void loadDefaultOdds()
    {
        currentOddsData = DefaultOddsData.getDefaultOdds(machineSettings);
        odds_id = DEFAULT_ODDS_ID;

        _oddTypesDictionary.Clear();
        _additioanlOddTypesDictionary.Clear();
        _oddTypesDictionary.Add(OddsType.RegularSpinsOdds, currentOddsData);

        if (machineSettings.freeSpinSymbolOddsTable.useSymbolOddsTable)
        {
            _oddTypesDictionary.Add(OddsType.FreeSpinsOdds,DefaultOddsData.getFreeSpinOdds(machineSettings));
        }

        loadAdditionalOdds();
    }

    /// <summary>
    /// Comma-joins the parsers' unique names, for example "A" and "B" give "A,B"; an empty list
    /// gives an empty string.
    /// </summary>
    private string getSideExperiencePhpArray(List<ISideExperienceOdds> list)
    {
        string joinedNames = string.Empty;
        if (0 < list.Count)
        {
            joinedNames += list[0].getOddsUniqueName();
        }
        for (int i = 1; i < list.Count; i++)
        {
            joinedNames = joinedNames + "," + list[i].getOddsUniqueName();
        }
        return joinedNames;
    }

    /// <summary>
    /// The response is handled in a callback, so the current tables stay in use until the callback
    /// runs.
    /// </summary>
    public virtual void pollOdds(IPlayer player, int lines){
        ServerRequest request = Reporter.getStandardServerRequest(player);
        request.addFields(Reporter.makeStandardReport(player));
        request.addField("lines", lines);
        request.addField("machineType", this.machineType.ToString());
        request.addField("machineTableType", this.tableType.ToString());
        request.addField("istallwilds", this.isTallWilds.ToString());
        request.addField("hasBonus", this.hasBonus.ToString());
        request.addField("isstickywilds", this.isSticky.ToString());
        string sideExperiences = getSideExperiencePhpArray(sideExperienceOddsList);
        request.addField("sideExperiences", sideExperiences);
       
        request.sendRequest("getgameconstants.php", delegate (ServerResponse www) {
            LogManager.sharedManager.Log("gameConstants:" + www.text);    
            try
            {
                JSONObject jObject = new JSONObject(www.text);
                // An explicit override of false leaves the tables and the odds id unchanged; a
                // missing override field is treated as consent.
                if (jObject.hasFieldOfType("override", JSONObject.Type.BOOL)) {
                    bool overrides = jObject.GetField("override").b;
                    if (!overrides)
                        return;
                }
                JSONObject oddsInfo = jObject.GetField("oddsInfo");
                JSONObject sideExperiencesArray = jObject.GetField("sideExperiences");

                // New dictionaries replace the old ones, so a default table survives only if the
                // server resends it or, for additional tables, if loadAdditionalOdds re-adds it.
                if (oddsInfo)
                {
                    this._oddTypesDictionary = new Dictionary<OddsType, OddsTypeData>();
                    _additioanlOddTypesDictionary = new Dictionary<string, OddsTypeData>();
                    JSONObject spinsOddsArray = oddsInfo.GetField("spinsOddsList");
                    JSONObject additionalSpinsOddsArray = null;

                    if (oddsInfo.HasField("additionalSpinsOddsList"))
                    {
                        additionalSpinsOddsArray = oddsInfo.GetField("additionalSpinsOddsList");
                    }
                    // Regular and additional entries are concatenated so that one loop builds both
                    // kinds of table.
                    List<JSONObject> consolidatedExperienceViewArray = new List<JSONObject>();

                    for (int i = 0; i < spinsOddsArray.Count; i++)
                    {
                        JSONObject currentJsonObject = spinsOddsArray[i];
                        consolidatedExperienceViewArray.Add(currentJsonObject);
                    }
                    if (additionalSpinsOddsArray!=null && additionalSpinsOddsArray.Count > 0)
                    {
                        for (int i = 0; i < additionalSpinsOddsArray.Count; i++)
                        {
                            JSONObject currentJsonObject = additionalSpinsOddsArray[i];
                            consolidatedExperienceViewArray.Add(currentJsonObject);
                        }
                    }

                    for (int i = 0; i < consolidatedExperienceViewArray.Count; i++)
                    {
                        JSONObject spinsOddslistItem = consolidatedExperienceViewArray[i];
                        JSONObject odds = spinsOddslistItem.GetField("probabilitiesArray");

                        // Enum.Parse throws on an unknown type name; the outer catch then reloads
                        // the defaults.
                        OddsType oddsType = (OddsType) Enum.Parse(typeof(OddsType),spinsOddslistItem.GetField("oddsType").str);
                        int maxSpinsDuration = (int) spinsOddslistItem.GetField("maxSpinsDuration").f;
                        // Read from the response root rather than the list item; entry j applies
                        // to reel j of every table.
                        JSONObject addedSymbols = jObject.GetField("addedsymbols");
                        List<OddsData> oddsDataList = new List<OddsData>();
                        // Both tables are registered before their contents are filled. Later
                        // writes to oddsDataList and sackData still reach them because they are
                        // shared references.
                        OddsTypeData oddsData = new OddsTypeData((IFlyingSackOdds)machineSettings.data.flyingSackOdds);
                        FlyingSackData sackData = new FlyingSackData((IFlyingSackOdds)machineSettings.data.flyingSackOdds);
                        oddsData.Type = oddsType;
                        oddsData.Odds = oddsDataList;
                        oddsData.MaxSpinsDuration = maxSpinsDuration;
                        oddsData.FlyingSackOdds = sackData;

                        // AdditionalOdds tables are keyed by oddsIdentifier and all other types by
                        // their type. Dictionary.Add throws on a duplicate key, which sends the
                        // whole response to the default fallback.
                        if (oddsType == OddsType.AdditionalOdds)
                        {
                            string oddsIdentifier = spinsOddslistItem.GetField("oddsIdentifier").str;
                            _additioanlOddTypesDictionary.Add(oddsIdentifier,oddsData);
                        }
                        else
                        {
                            _oddTypesDictionary.Add(oddsType, oddsData);
                        }

                        Debug.Log( $"oddsType={oddsType}, maxSpinsDuration={maxSpinsDuration}");
                        
                        // Each probabilitiesArray entry is one reel with positional weights:
                        // indexes 0–7 are NORMAL_1–8, then 8 is scatter, 9 is bonus, 10 is wild,
                        // and 11 is jackpot, which is read only when the machine has a jackpot and
                        // set to 0 otherwise.
                        for (int j = 0; j < odds.Count; j++)
                        {
                            JSONObject reelOdds = odds[j];
                            OddsData odd = new OddsData();
                            
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, ((int)reelOdds[0].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, ((int)reelOdds[1].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, ((int)reelOdds[2].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, ((int)reelOdds[3].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, ((int)reelOdds[4].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, ((int)reelOdds[5].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, ((int)reelOdds[6].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, ((int)reelOdds[7].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.SCATTER, ((int)reelOdds[8].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.BONUS, ((int)reelOdds[9].f));
                            odd.setOddForSymbol(OddsData.SYMBOLS.WILD, ((int)reelOdds[10].f));
                            if (this.hasJackpot) {
                                odd.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, ((int)reelOdds[11].f));
                            } else {
                                odd.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
                            }

                            // Added symbols are applied only for item IDs known to the height
                            // configuration; unknown IDs are skipped silently.
                            if (addedSymbols[j] != null)
                            {
                                var reelAddedSymbols = addedSymbols[j];
                                if (reelAddedSymbols.keys != null)
                                {
                                    foreach (string itemId in reelAddedSymbols.keys)
                                    {
                                        if (heightConfiguration.hasItemID(itemId))
                                        {
                                            SymbolDimensions dim = this.heightConfiguration.getSymbolDimensionByItemId(itemId);
                                            int probability = (int)reelAddedSymbols[itemId].f;
                                            odd.setOddsForSymbol(dim.symbolIdentifier, itemId, probability);
                                        }
                                    }
                                }
                            }
                            oddsDataList.Add(odd);
                        }
                        // This table layout forces wild weights to zero on the fourth and fifth
                        // reels, so at least five reels must have been parsed.
                        if (this.tableType == MachineTableType.TABLE_4X4X4X3X2)
                        {
                            oddsDataList[3].setOddForSymbol(OddsData.SYMBOLS.WILD, 0);
                            oddsDataList[4].setOddForSymbol(OddsData.SYMBOLS.WILD, 0);
                        }
                        // Any missing sack field resets the sack data to its defaults. A missing
                        // sackprob object is only logged, and the sack keeps the values its
                        // constructor gave it.
                        JSONObject sackprob = spinsOddslistItem.GetField("sackprob");
                        if (sackprob) {
                            try
                            {
                                sackData.probability = (int)sackprob.GetField("prob").f;
                                sackData.minIntervalBetweenSacks = (int)sackprob.GetField("interval").f;
                                sackData.minWinAmount = (int)sackprob.GetField("minwin").f;
                                sackData.maxWinAmount = (int)sackprob.GetField("maxwin").f;
                                sackData.diamond_probability = (int)sackprob.GetField("diamond_prob").f;
                                sackData.diamond_minIntervalBetweenSacks = (int)sackprob.GetField("diamond_interval").f;
                                sackData.diamond_minWinAmount = (int)sackprob.GetField("diamond_minwin").f;
                                sackData.diamond_maxWinAmount = (int)sackprob.GetField("diamond_maxwin").f;
                            }
                            catch (Exception)
                            {
                                LogManager.sharedManager.LogError("flying sack failed getting odds");
                                sackData.LoadDefaults();
                            }
                        } else
                        {
                            LogManager.sharedManager.LogError("No Sack Dict Found!");
                        }
                    }

                    // A side-experience entry goes to each parser whose unique name equals its
                    // "type" string; entries with no matching parser are ignored.
                    if (sideExperiencesArray && sideExperiencesArray.IsArray)
                    {
                        foreach (var experienceData in sideExperiencesArray.list)
                        {
                            foreach (ISideExperienceOdds parser in sideExperienceOddsList)
                            {
                                if (experienceData.hasFieldOfType("type", JSONObject.Type.STRING) && string.Equals(experienceData.GetField("type").str, parser.getOddsUniqueName()))
                                {
                                    parser.Parse(experienceData);
                                }
                            }
                        }
                    }

                    // Local additional tables fill in the identifiers that the server did not send.
                    loadAdditionalOdds();

                    // Indexing throws if the server sent no RegularSpinsOdds table, which falls
                    // through to the default reload.
                    this.currentOddsData = _oddTypesDictionary[OddsType.RegularSpinsOdds];
                }
                else
                {
                    LogManager.sharedManager.LogError("failed getting contants!");
                }

                // The odds id is read even when oddsInfo is absent, but not when override was
                // false.
                JSONObject oddsIdObject = jObject.GetField("odds_id");
                if (oddsIdObject)
                {
                    odds_id = oddsIdObject.str;
                }
            }
            catch (Exception e)
            {
                // Reloading the defaults also resets odds_id to the default id.
                Debug.Log(e.StackTrace);
                LogManager.sharedManager.LogError("failed getting contants!");
                loadDefaultOdds();
                return;
            }


        });
    }

    public string getOddsId()
    {
        return odds_id;
    }

    /// <summary>
    /// Only the overriding table counts spins; this count is what ends overriding odds in
    /// shouldUseOverridingOddsData.
    /// </summary>
    public  void IncrementSpin()
    {
        if (currentOddsData.Type == OddsType.OverridingOdds)
        {
            currentOddsData.CurrentSpinCount++;
        }
    }

    /// <summary>
    /// Collects the non-empty identifiers from the parsers, then chooses by precedence: active
    /// overriding odds, one additional identifier, free spins, then regular. Two or more
    /// identifiers are logged as a collision and fall back to regular. An identifier with no loaded
    /// table throws on lookup, and when no branch applies the previous table is returned.
    /// </summary>
    public  OddsTypeData getCurrentOdds(SpinCounters spinCounters,bool inFreeSpins)
    {
        var ids = new  List<string>();
    
        foreach (var expereience in sideExperienceOddsList)
        {
        
            var identifier = expereience.getOddsIdentifier();
            if (identifier != null && identifier != string.Empty)
            {
                ids.Add(identifier);
            }
        }

        if (shouldUseOverridingOddsData(spinCounters))
        {
            currentOddsData = _oddTypesDictionary[OddsType.OverridingOdds];
        }
        else if (ids.Count > 0)
        {
            if (ids.Count == 1)
            {
                currentOddsData = _additioanlOddTypesDictionary[ids[0]];
            }
            else
            {
                string colidedID = string.Empty;
            
                foreach (var id in ids)
                {
                    colidedID += id + ",";
                }
                LogManager.instance.LogError("There is Symbol odds colision between: " + colidedID);
                currentOddsData = _oddTypesDictionary[OddsType.RegularSpinsOdds];
            }
        }
        else if (shouldUseFreeSpinsOdds(inFreeSpins))
        {
            currentOddsData = _oddTypesDictionary[OddsType.FreeSpinsOdds];
        } 
        else if (shouldUseRegularSpinsOdds(spinCounters))
        {
            currentOddsData = _oddTypesDictionary[OddsType.RegularSpinsOdds];
        }
        
        return currentOddsData;
    }
    
    private bool shouldUseOverridingOddsData(SpinCounters spinCounters)
    {
        var shoudUse = false;

        if (_oddTypesDictionary.ContainsKey(OddsType.OverridingOdds))
        {
            OddsTypeData typeData = _oddTypesDictionary[OddsType.OverridingOdds];

            // Active while the duration is nonzero and the count has not reached it. With a
            // duration of 3, counts 0, 1 and 2 use overriding odds and 3 stops them; a duration of
            // 0 never activates them.
            shoudUse =  typeData.MaxSpinsDuration == 0 ? false : typeData.CurrentSpinCount == typeData.MaxSpinsDuration ? false : true;
        } 
        
        return shoudUse;

    }

    /// <summary>
    /// Free-spins odds apply only if such a table was loaded, so a free spin without one falls
    /// through to regular odds.
    /// </summary>
    private bool shouldUseFreeSpinsOdds(bool inFreeSpins)
    {
        var shoudUse = false;

        if (_oddTypesDictionary.ContainsKey(OddsType.FreeSpinsOdds))
        {
            shoudUse = inFreeSpins;
        }

        return shoudUse;

    }    
    
    private bool shouldUseRegularSpinsOdds(SpinCounters spinCounters)
    {
            var shoudUse = false;

        if (_oddTypesDictionary.ContainsKey(OddsType.RegularSpinsOdds))
        {
            shoudUse =  true;
        }

        return shoudUse;

    }
    
    


    
    /// <summary>
    /// Returns the sack data of the table chosen most recently, so its result depends on the last
    /// getCurrentOdds call.
    /// </summary>
    public FlyingSackData getSackOdds() {
        return currentOddsData.FlyingSackOdds;
    }

    private void Start()
    {
        

    }

    void Update()
    {
           
    }

    /// <summary>
    /// Adds each settings table for an identifier not already present, so tables sent by the server
    /// take precedence. Identifiers for which no table can be built are skipped.
    /// </summary>
    void loadAdditionalOdds()
    {
        if (machineSettings.symbolOddsTables != null)
        {
            foreach (var symbolOddsTable in machineSettings.symbolOddsTables)
            {
                OddsTypeData oddsTypeData =
                    DefaultOddsData.getOddsByIdentifier(this.machineSettings, symbolOddsTable.symbolOddsIdentifier);
                if (oddsTypeData != null && !_additioanlOddTypesDictionary.ContainsKey(symbolOddsTable.symbolOddsIdentifier))
                {
                    _additioanlOddTypesDictionary.Add(symbolOddsTable.symbolOddsIdentifier, oddsTypeData);
                }
            }
        }

    }
}
