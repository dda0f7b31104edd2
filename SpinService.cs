/*
 * Runs one slot machine's spin cycle. The constructor builds the symbol generator, the regular and
 * free-spin pay tables, the results calculator and the list of side experiences, choosing each
 * from the machine settings. Each spin charges the bet or uses up a follow-up spin, copies the
 * current odds, draws and calculates a result set, and then credits wins, free spins, score and
 * level-ups. Side experiences are called at fixed points along that path and can change the bet,
 * the odds, the symbols and the rewards. A spin counts as ended only when no flying sack or bonus
 * is still pending, so the end-of-spin hooks and reporting may run later from the sack or bonus
 * methods.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;
using Object = System.Object;

public class SpinService : AbstractSpinService, ISpinService {
    
    protected ISymbolsGenerator symbolsGenerator;
    protected SpinResultsCalcualtor spinResultsCalculator;
    protected FlyingSackGenerator sackGenerator;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    protected bool processingScatter;

    /// <summary>
    /// Grid kept from the previous result set so that wilds can stay in place on follow-up spins.
    /// It is refreshed on every draw when sticky wilds are enabled in the machine settings.
    /// </summary>
    protected ResultSet lastResultForStickyWilds;
    
    protected IMachineData machineData;
    protected SpinCounters spinCounters;
    /// <summary>
    /// Result of the latest spin. The sack, bonus and free-spin methods update it later, and
    /// didSpinEnd reads its sack state.
    /// </summary>
    protected SpinResult lastSpinResult;
    
    /// <summary>
    /// Set to 1 in the constructor. Multiplied into the score added on each spin.
    /// </summary>
    public int lineNumberScoreFactor { get; set; }
    public float premiumCoinScoreFactor { get; set; }

    /// <summary>
    /// Set to true on follow-up spins and false on paid spins. It gates wild copying in
    /// getResultSet and is passed on to side experiences.
    /// </summary>
    public bool stickWilds;
    /// <summary>
    /// Starts true. Gates the analytics reports in runSpinEnd and gamble.
    /// </summary>
    private bool shouldReport = true;
    
    private IStageData m_StageData;

    /// <summary>
    /// Copied from each spin result. While true, didSpinEnd returns false until
    /// addBonusToSpinResult clears it.
    /// </summary>
    private bool hasBonus;

    /// <summary>
    /// Holds the win of the latest paid spin plus everything added by later free spins, sacks and
    /// bonuses. It resets at the next paid spin.
    /// </summary>
    private long _lastWinAmount;
    public long LastWinAmount
    {
        get { return _lastWinAmount; }
    }
    
    private PayTable paytable;
    private PayTable freeSpinPaytable;

    private CurrencyType m_currencyType;

    /// <summary>
    /// True while a free-spin run is in progress. spin updates it and uses it to choose the
    /// free-spin reels.
    /// </summary>
    private bool m_InFreeSpins = false;

    /// <summary>
    /// Static, so it applies to every instance. Odds are polled when the total spin count is a
    /// multiple of this value, for example on spins 8, 16 and 24.
    /// </summary>
    private static int pollEveryXSpins = 8;

    /// <summary>
    /// The order of steps matters: the counters, odds service, symbol generator and calculator must
    /// all exist before AddSideExperiences runs, because many side experiences receive them or
    /// register parsers with the odds service.
    /// </summary>
    public SpinService (MachineSettings machineSettings, IMachineData machineData) {
        
        lineNumberScoreFactor = 1;
        
        premiumCoinScoreFactor = 1;
        
        this.machineSettings = machineSettings;
        this.machineData = machineData;
        spinCounters = new SpinCounters();
        oddService = new OddService(machineSettings);
        
        m_currencyType = machineSettings.CURRENCY_TYPE;
        
        // Chooses the constant-reel generator when the machine data asks for it and the regular
        // generator otherwise. Several side experiences later receive this same instance.
        if(machineSettings.data.useConstantReel) {
            symbolsGenerator = new SymbolsGeneratorConstReel(machineSettings);
            }
        else {
            symbolsGenerator = new SymbolsGenerator(machineSettings);
            }
        // The second argument tells the free-spin table apart from the regular one. spin gives one
        // or the other to the calculator before each calculation.
        paytable = new PayTable(machineSettings, false);
        
        freeSpinPaytable = new PayTable(machineSettings, true);
        // The calculator starts with the regular pay table. spin then sets a table explicitly on
        // every spin.
        spinResultsCalculator = new SpinResultsCalcualtor(paytable, machineSettings.LOWEST_BONUS_DENOMINATION, machineSettings.BONUS_CONFIGURATION, 
            machineSettings.GetMachineTableDimensions(), machineSettings.MACHINE_TABLE_TYPE, machineSettings.data.limitToOneSpecialSymbolPerReel, 
            machineSettings.data.useContinousSpecialSymbolWin, machineSettings.data.calculateTallSpecialSymbolsAsSingleSymbol, machineSettings.HEIGHT_CONFIGURATION, 
            machineSettings.data.scatterBuildupConfiguration.buildUpSymbol, machineSettings.data.symbolsForContinuousWin, machineSettings.CALCULATION_TYPE, machineSettings.CURRENCY_TYPE);
        sackGenerator = new FlyingSackGenerator(machineSettings.ENABLE_FLYING_SACK,machineSettings.ENABLE_DIAMOND_SACK);
        AddSideExperiences();
        
        // Runs after AddSideExperiences, so a race experience is appended after any ordering sort
        // and ends up last in the list.
        handleRaceSideExperience(machineSettings.data.instanceStageData.stageData);
    }

    /// <summary>
    /// Created lazily by initBalanceTierComponent and also added to the side experience list.
    /// runSpinEnd reads its added premium balance when it exists.
    /// </summary>
    SpinServiceBalanceTierComponent balanceTierComponent;
    
    /**leels configuration - dependend side experinced added here**/
    private void AddSideExperiences() {
        // Each enabled flag appends one experience. Unless ordering is turned on at the end, the
        // list keeps the order of these checks, and that order is the order in which every
        // per-spin hook loop runs. Only some of the experiences register an odds parser with the
        // current odds service here.
        if(machineSettings.data.sideExperiencesConfiguration.hasScatterToStickyWildSideExperience) {
            var stickyExp = new ScatterToStickyWildSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(stickyExp);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasWildTunesSideExperience) {
            var experience = new WildTunesSideExperience();
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.mirrorReelsConfiguration.hasMirrorReelsExperience) {
            var mirrorReels = new MirrorReelsSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(mirrorReels);
    }
        if(machineSettings.data.sideExperiencesConfiguration.hasTornadoSideExperience) {
            TornadoSlotsSideExperience se = new TornadoSlotsSideExperience(spinResultsCalculator);
            sideExperiences.Add(se);
            this.oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.puzzleSideExperienceConfiguration.hasPuzzleSideExperience) {
            PuzzleSideExperience se = new PuzzleSideExperience(machineSettings);
            sideExperiences.Add(se);
            this.oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience) {
            GenieSideExperience se = new GenieSideExperience(spinResultsCalculator, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience) {
            SymbolSideBarSideExperience se = new SymbolSideBarSideExperience(machineSettings.MACHINE_TAG,machineSettings.data.sideExperiencesConfiguration.sideBarSymbolToCollect, 
                machineSettings.data.sideExperiencesConfiguration.symbolSideBarConfiguration, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        
        if(machineSettings.data.sideExperiencesConfiguration.hasCoinRain) {
            var se = new CoinRainSideExperience();
            sideExperiences.Add(se);
            oddService.addSideExperienceParser(se.getSideExperinceOddsParser());
        }
        
        if(machineSettings.data.sideExperiencesConfiguration.hasNightOfTheWolfExperience) {
            var experienec = new NightOfTheWolfSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(experienec);
        }
        
        if(machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds) {
            var experience = new ExpandedWildSideExperience(machineSettings.data.sideExperiencesConfiguration.expandedWildsConfiguration, symbolsGenerator);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasDetectReelStateExperience) {
            var experience = new DetectReelStateExperience(machineSettings.data.sideExperiencesConfiguration.detectReelStateConfiguration);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasEnforceReelStateExperience) {
            var experience = new EnforceReelStateSideExperience(machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolsRewardFreeSpinsExperience) {
            var experience = new SymbolsRewardFreeSpinsSideExperience(machineSettings);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience) {
            var experience = new WildMultiplierSideExperience(machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.useNodeSideExperience) {
            var experience = new NodeSideExperience(machineSettings, symbolsGenerator);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience) {
            var experience = new ConstReelsChangedDuringFreeSpinsSideExperience(symbolsGenerator, machineSettings.data.sideExperiencesConfiguration.featureReels);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasOddsTableCangeForFreeSpinsExperience) {
            var experience = new OddsTableChangeForFreeSpinsSideExperience(machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience) {
            var experience = new SelectConstReelByItemSideExperience(spinResultsCalculator, machineSettings, symbolsGenerator);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience) {
            var experience = new MatchAnySideExperience(spinResultsCalculator, machineSettings.HEIGHT_CONFIGURATION.regularSymbols, machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience) {
            var experience = new AllWaysWildSideExperience(machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience) {
            var experience = new RespinSideExperience(machineSettings, spinResultsCalculator, symbolsGenerator);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience) {
            var experience = new SymbolSwappingSideExperience(spinResultsCalculator, machineSettings, symbolsGenerator);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.stickyLineWinsDuringRespinSideExperienceConfiguration
            .hasStickyLineWinsDuringRespinSideExperience) {
            sideExperiences.Add(new StickyLineWinsDuringRespinSideExperience(machineSettings, spinResultsCalculator,
                machineSettings.data.sideExperiencesConfiguration.stickyLineWinsDuringRespinSideExperienceConfiguration));
        }
        
        if(machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience) {
            var experience = new StickySymbolsSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience) {
            var experience = new SymbolsToWildSideExperience(machineSettings);
            sideExperiences.Add(experience);
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolOddsScatterChangeSideExperience) {
            var experience = new SymbolOddsScatterChangeSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience) {
            var experience = new FreeSpinNumberGeneratorSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        // Added only when the minimum bet for jackpot eligibility is above 1. No configuration
        // flag controls it.
        if(machineSettings.data.minimumBetJackpotEligibility > 1) {
            sideExperiences.Add(new JackpotEligibilitySideExperience(machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasJumpingWildsExperience) {
            var experience = new JumpingWildsSideExperience(machineSettings);
            sideExperiences.Add(experience);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience) {
            var experience = new WildDragonSideExperience(machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildPathSideExperience) {
            var experience = new WildPathSideExperience(machineSettings);
            sideExperiences.Add(experience);
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience) {
            var experience = new OnReelsWildSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(experience);
        }

        if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration
            .hasAdditionalFreeSpinsFromSymbol) {
            AdditionalFreeSpinsFromSymbolSideExperience experience = new AdditionalFreeSpinsFromSymbolSideExperience(
                machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration
                    .symbolsList, true, machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.has3dReelsExperience) {
            sideExperiences.Add(new GoldenReelsSideExperience());
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasSecondStrikeSideExperience) {
            sideExperiences.Add(new SecondStrikeSideExperience(machineSettings));
        }

        if (machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration
            .hasConsecutiveWinsSideExperience) {
            var experience = new ConsecutiveWinsSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(experience);
            oddService.addSideExperienceParser(experience.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.hasBlankPadding) {
            sideExperiences.Add(new BlankSymbolsPadding(
                machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.symbolIdentifier,
                machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration
                    .firstSymbolBlankOnReelOdds));
        }
        
        if(machineSettings.data.sideExperiencesConfiguration.tallSymbolLockSideExperienceConfiguration.hasSymbolLockSideExperience) {
            sideExperiences.Add(new TallSymbolLockSideExperience(machineSettings.data.sideExperiencesConfiguration.tallSymbolLockSideExperienceConfiguration.symbolToLock));
        }

        if (machineSettings.data.sideExperiencesConfiguration.CluedoSideExperienceConfiguration
            .hasCluedoSideExperience) {
            var cluedoExperience = new CluedoSideExperience(machineSettings.data.sideExperiencesConfiguration.CluedoSideExperienceConfiguration);
            sideExperiences.Add(cluedoExperience);
            oddService.addSideExperienceParser(cluedoExperience.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.rewardFromSymbolSideExperienceConfiguration
            .hasRewardFromSymbolSideExperience) {
            sideExperiences.Add(new RewardFromSymbolSideExperience(
                machineSettings.data.sideExperiencesConfiguration.rewardFromSymbolSideExperienceConfiguration,
                (int) machineSettings.NUMBER_OF_LINES));
        }

        if (machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration
            .hasWildWinLineMultiplierExperience) {
            
            // Starts as an empty list, so the wild multiplier experience always gets a list even
            // when population odds are turned off.
            List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> symbolPopulationOddsList = new List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds>(); 
            if (machineSettings.data.sideExperiencesConfiguration.symbolPopulationOddsSideExperienceConfiguration.hasSymbolPopulationOddsSideExperience) {
                symbolPopulationOddsList = machineSettings.data.sideExperiencesConfiguration.symbolPopulationOddsSideExperienceConfiguration.symbolPopulationOddsList;
            }
            
            sideExperiences.Add(new WildWinLineMultiplierSideExperience(spinResultsCalculator,
                (int) machineSettings.NUMBER_OF_LINES,
                machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration
                    .wildMultiplierList,
                machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration
                    .shouldCalculateAllWildsInLine,
                symbolPopulationOddsList));
        }

        if (machineSettings.data.sideExperiencesConfiguration.rewardOnTriggerSideExperienceConfiguration
            .hasRewardOnTriggerSideExperience) {
            sideExperiences.Add(new RewardOnTriggerSideExperience(machineSettings, machineSettings.data.sideExperiencesConfiguration.rewardOnTriggerSideExperienceConfiguration));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasLuckyCallExperience) {
            // Receives the player object at construction time, so it depends on player already
            // being set when the constructor runs.
            var lcExp = new LuckyCallExperience(player);
            sideExperiences.Add(lcExp);
            oddService.addSideExperienceParser(lcExp.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.thunderCatSideExperienceConfigurations
            .hasThunderCatSideExperience) {
            sideExperiences.Add(new ThunderCatSideExperience(spinResultsCalculator, symbolsGenerator, machineSettings, machineSettings.data.sideExperiencesConfiguration.thunderCatSideExperienceConfigurations));
        }

        if (machineSettings.data.sideExperiencesConfiguration.bunnyHopSideExperienceConfiguration
            .hasBunnyHopSideExperience) {
            sideExperiences.Add(new BunnyHopSideExperience(machineSettings.data.sideExperiencesConfiguration.bunnyHopSideExperienceConfiguration, (int)machineSettings.NUMBER_OF_LINES));
        }

        if (machineSettings.data.sideExperiencesConfiguration.hasTimedChallengeExperience) {
            sideExperiences.Add(new TimedChallengeSideExperience(machineSettings, (int)machineSettings.NUMBER_OF_LINES, spinResultsCalculator));
        }

        if (machineSettings.data.sideExperiencesConfiguration.HasFrenzyExperience) {
            sideExperiences.Add(new FrenzyProgressiveValuesSideExperience((int) machineSettings.NUMBER_OF_LINES));
        }

        if (machineSettings.data.sideExperiencesConfiguration.HotRoadExperienceConfigutarions.HasHotRoadExperience) {
            sideExperiences.Add(new HotRaodBonusSideExperience(machineSettings, spinResultsCalculator, machineSettings.data.sideExperiencesConfiguration.HotRoadExperienceConfigutarions));
        }
        
        if (machineSettings.data.sideExperiencesConfiguration.useDancingWildSideExperience) {
            sideExperiences.Add(new DancingWildSideExperience(machineSettings));
        }
        
        if (machineSettings.data.sideExperiencesConfiguration.useSymbolTransformSideExperience) {
            sideExperiences.Add(new SymbolTransformSideExperience(machineSettings));
        }
        if (machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.hasRaccoonHoodExperience) {
            var raccoonHoldExp = new RaccoonHoodSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(raccoonHoldExp);
            oddService.addSideExperienceParser(raccoonHoldExp.getSideExperinceOddsParser());
        }

        if (machineSettings.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration.hasJackpotSideExperience) {
            sideExperiences.Add(new JackpotSideExperience(machineSettings, spinResultsCalculator, (int) machineSettings.NUMBER_OF_LINES, machineSettings.data.winThresholdConfiguration));
        }
        
        if (machineSettings.data.sideExperiencesConfiguration.useSymbolCollectAndRevealSideExperience) {
            var symbolCollectReveal = new SymbolCollectAndRevealSideExperience();
            sideExperiences.Add(symbolCollectReveal);
        }
        
        if (machineSettings.data.sideExperiencesConfiguration.wonderlandMagicSideExperienceConfigurations.hasExperience) {
            var wonderlandExperience = new WonderlandMagicSideExperience(machineSettings.MACHINE_TABLE_DIMENSIONS, machineSettings.data.sideExperiencesConfiguration.wonderlandMagicSideExperienceConfigurations, machineSettings.MACHINE_TAG, (int) machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(wonderlandExperience);
            oddService.addSideExperienceParser(wonderlandExperience.getSideExperinceOddsParser());
        }

        // The sort only covers the experiences added so far. The race experience and the balance
        // tier component are added later and are appended after the sorted ones.
        if (machineSettings.data.sideExperiencesConfiguration.useSideExperienceOrders) {
            // Side experiences that are not orderable go before those that are. When both are not
            // orderable, they compare as equal, so those can end up in
            // any order. Orderable ones are sorted by ascending Order.
            sideExperiences.Sort(delegate(ISideExperience se1, ISideExperience se2) {
                IOrderableSideExperience s1 = se1 as IOrderableSideExperience;
                IOrderableSideExperience s2 = se2 as IOrderableSideExperience;
                
                if (s1 == null)
                    return s2 == null ? 0 : -1;
                if (s2 == null)
                    return 1;

                if (s1.Order < s2.Order) return -1;
                if (s1.Order > s2.Order) return 1;
                return 0;
            });
        }
    }

    /// <summary>
    /// Replaces the odds service and registers the parser of every experience that returns one,
    /// including experiences that were not registered in the constructor. The parsers registered in
    /// the constructor stay with the old service.
    /// </summary>
    public void setOddsService(IOddsService oddsService) {
        this.oddService = oddsService;
        foreach (ISideExperience sideExperience in sideExperiences) {
            if(sideExperience.getSideExperinceOddsParser() != null) {
                oddsService.addSideExperienceParser(sideExperience.getSideExperinceOddsParser());
            }
        }
    }

    /// <summary>
    /// Adds a race experience only for race stage data. Every call that passes the check adds one
    /// more experience.
    /// </summary>
    public void handleRaceSideExperience(IStageData stageData) {
        if (stageData != null && stageData.getStageDataType() == eStageDataType.RACE_DATA) {
            // The cast depends on the stage data type check above.
            RaceSideExperience exp = new RaceSideExperience(machineSettings, spinResultsCalculator, ((RaceStageData)stageData).raceManager);
            sideExperiences.Add(exp);
        }
    }
    
    /// <summary>
    /// Draws with the current non-free-spin odds. This overload does not let side experiences
    /// modify the odds first.
    /// </summary>
    public virtual ResultSet getResultSet(int columns, int rows) {
        return getResultSet(columns, rows, oddService.getCurrentOdds(spinCounters, false).Odds);
    }
    
    /// <summary>
    /// Draws symbols into a new result set sized by the machine settings, then asks the sack
    /// generator for a sack win using the spins counted since the last small and big sacks.
    /// </summary>
    public virtual ResultSet getResultSet(int columns, int rows, List<OddsData> odds) {
        var collectedOdds = odds;
            
        ResultSet result = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
        result.setActualAndVisibleSymbols(symbolsGenerator.generate(columns, rows, collectedOdds));
        result.SackWin = sackGenerator.GenerateSackWin(oddService.getSackOdds(), spinCounters.NumOfSpinsBetweenFlyingSack, spinCounters.NumOfSpinsBetweenDiamondSack);
        
        //deal with sticky wilds
        if(machineSettings.ENABLE_STICKY_WILDS && stickWilds && lastResultForStickyWilds != null) {
            for(int y = 0; y < lastResultForStickyWilds.actualSymbols.Length; y++) {
                for(int x = 0; x < lastResultForStickyWilds.actualSymbols[y].Length; x++) {
                    if(lastResultForStickyWilds.actualSymbols[y][x].symbolIdentifier == (int)OddsData.SYMBOLS.WILD) {
                        result.actualSymbols[y][x].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
                        result.actualSymbols[y][x].itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
                    }
                }
            }
        }
        if(machineSettings.ENABLE_STICKY_WILDS) {
            // The clone is taken after the wilds are copied, so wilds build up across consecutive
            // follow-up spins until a paid spin clears stickWilds.
            lastResultForStickyWilds = result.Clone();
        }
        return result;
    }
    
    /// <summary>
    /// Lets every side experience add its own initial data to the given result set.
    /// </summary>
    public void addInitialSideExperienceData(ResultSet result) {
        foreach (ISideExperience exp in sideExperiences) {
           exp.addSideExperienceInitialData(result); 
        }
    }

    public int getCurrentFreeSpins() {
        return spinCounters.CurrentFreeSpins;
    }

    #region spinStuff
        /// <summary>
        /// Public spins always poll. The private overload is where pollServer can be false.
        /// </summary>
        public ISpinResult spin(long bet, int lines, SpinOptions spinOptions) {
            ISpinResult result = spin(bet, lines, true, spinOptions);
            return result;
        }

    #endregion

    
    /// <summary>
    /// One reusable odds holder. Each spin refills it from the odds service, and its Odds list is
    /// what side experiences modify and what the draw uses.
    /// </summary>
    private OddsTypeData clonedOdds = new OddsTypeData();
    
    /// <summary>
    /// Side experience hooks run in this order: shouldChangeBet, OnBeforeResultSetOddsGeneration,
    /// ModifyOddsData, SetOddsData with ModifyResultSetBeforeCalculation,
    /// ModifyWinningSymbolsCombinationWinsAfterCalculation, then ModifyResultSetAfterCalculation
    /// with the reward calls, and finally onSpinEnded.
    /// </summary>
    private ISpinResult spin(long bet, int lines, bool pollServer, SpinOptions spinOptions) {
        // Only logs an error. The new spin still goes ahead even though the previous sack or bonus
        // is unresolved.
        if(!didSpinEnd())
            LogManager.sharedManager.LogError("Spin Happened again before spin had ended!!!");

        List<long> newBets = new List<long>();

        //check if we need to handle the bet
        foreach (ISideExperience sideExperience in sideExperiences) {
            // Every experience is asked, but a bet change is used only when exactly one of them
            // asks for it.
            if(sideExperience.shouldChangeBet(bet, hasFollowUpSpin())) {
                newBets.Add(sideExperience.getNewBet(bet));
            }
        }

        if(newBets.Count > 1) {
            LogManager.sharedManager.LogError("More than one side experience tried to change the bet, ignoring bet change");
        }else if(newBets.Count == 1) {
            bet = newBets[0];
        }

        long betThatWillBeSubstructed = bet;
        // For premium coins the bet is converted to regular coins, then divided by lines and
        // truncated to an integer. For example, a conversion of 2000 with 20 lines gives 100 per
        // line.
        if (m_currencyType == CurrencyType.PREMIUM_COINS) {
            betThatWillBeSubstructed = (int)(machineSettings.data.premiumCoinConfigurations.ConvertPremiumCoinsToRegularCoins(bet) / lines);
        }

        // Both totals are the per-line value times lines. betWithPremium is later set to 0 on
        // follow-up spins, while betWithoutPremium stays as it is.
        var betWithPremium = betThatWillBeSubstructed * lines;

        var betWithoutPremium = betThatWillBeSubstructed * lines;

        // Example: 100 per line over 20 lines gives 2000. A tax of 0.1 adds 200, so totalBet is
        // 2200.
        var featureTax = (long)(betWithoutPremium * machineSettings.FEATURE_TAX_PERCENTAGE);

        var totalBet = betWithoutPremium + featureTax;

        bool isFreeSpin = false;
        if(pollServer) {
            // The spin counter and both sack counters move only when polling is requested. The
            // sack counters feed the next sack draw.
            spinCounters.NumOfSpins++;
            spinCounters.NumOfSpinsBetweenFlyingSack++;
            spinCounters.NumOfSpinsBetweenDiamondSack++;
            if(spinCounters.NumOfSpins % pollEveryXSpins == 0) {
                oddService.pollOdds(player, lines);
            }
        }

        if (Application.isPlaying) {
            // Runs only in play mode. It tags later analytics events with the current odds id and
            // a new random spin id.
            AnalyticsManager.sharedManager().setSharedParameter("odds_id", oddService.getOddsId());
            AnalyticsManager.sharedManager().setSharedParameter("spin_id", Guid.NewGuid().ToString());   
        }
        
        // Any follow-up spin, whether a side experience respin or a scatter free spin, is treated
        // as a free spin: no charge, sticky wilds on, free-spin pay table. Only scatter spins use
        // up a free spin.
        var followUp = hasFollowUpSpin();
        if(followUp != FOLLOW_UP_SPIN_TYPE.NONE) {
            betWithPremium = 0;
            if(followUp == FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN) {
                spinCounters.CurrentFreeSpins--;
            }
            isFreeSpin = true;
            stickWilds = true;
            spinResultsCalculator.setPayTable(freeSpinPaytable);
        }
        else {
            bool removeTotalBetFromBalance = true;
            // With no spin options the bet is always charged. Coins are charged the taxed total,
            // but premium coins are charged the raw bet without tax.
            if(spinOptions != null) {
                removeTotalBetFromBalance = spinOptions.removeTotalBetFromBalance;
            }
            
            if(removeTotalBetFromBalance)
            {
                if (m_currencyType == CurrencyType.COINS)
                {
                    player.addBalance(-totalBet);
                }
                else if (m_currencyType == CurrencyType.PREMIUM_COINS)
                {
                    player.addPremiumBalance(-bet);
                }
            }
            
            stickWilds = false;
            spinResultsCalculator.setPayTable(paytable);
        }
        
        // Entering or staying in free spins needs either free spins left, or a follow-up spin that
        // is already inside a run. A run ends only on a paid spin with no free spins left.
        // Otherwise the flag is left as it was, so a side experience respin outside a run does not
        // start one.
        if(spinCounters.CurrentFreeSpins > 0 || (isFreeSpin && m_InFreeSpins)) {
            m_InFreeSpins = true;
        }
        else if(spinCounters.CurrentFreeSpins == 0 && !isFreeSpin) {
            m_InFreeSpins = false;
        }
        
        // When the machine does not use free-spin reels on retrigger, the generator follows the
        // whole free-spin run. Otherwise it follows only whether this particular spin is free.
        symbolsGenerator.setIsFreeSpin(!machineSettings.data.useFreeSpinsReelsInRetrigger?m_InFreeSpins:isFreeSpin);

        var dimensions = machineSettings.GetMachineTableDimensions();

        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.OnBeforeResultSetOddsGeneration();
        }

        // Odds are fetched with the free-spin flag, copied into the shared holder, and then handed
        // to each side experience to modify before the draw.
        clonedOdds.Copy(oddService.getCurrentOdds(spinCounters, isFreeSpin));

        List<OddsData> oddsData = clonedOdds.Odds;
        
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.ModifyOddsData(oddsData, isFreeSpin);
        }
        
        ResultSet resultSet = getResultSet(dimensions.numOfColumns, dimensions.numOfRows, oddsData);
        
        // Every experience receives the final odds list and may change the drawn grid before wins
        // are calculated. It is also given the spin count, the free spins left and the per-line
        // bet.
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.SetOddsData(oddsData);
            sideExperience.ModifyResultSetBeforeCalculation(resultSet, spinCounters.NumOfSpins, stickWilds, isFreeSpin, betThatWillBeSubstructed, spinCounters.CurrentFreeSpins);
        }
        
        IJackpot jackpot = null;

        // Progressive jackpots take precedence over quick-hit jackpots. The plain jackpot from the
        // machine data is used only when neither is configured.
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots) {
            jackpot = new ProgressiveJackpot(machineSettings.data.jackpotConfiguration.progressiveJackpotConfig, player, betThatWillBeSubstructed, machineSettings);
        } else if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot) {
            jackpot = new QuickHitJackpot(machineSettings.data.jackpotConfiguration.quickHitJackpotConfig, player, betThatWillBeSubstructed, machineSettings.data.jackpotConfiguration, machineSettings);
        }else {
            jackpot = new Jackpot(machineData.Jackpot, betThatWillBeSubstructed, machineSettings.data.minimumBetJackpotEligibility);
        }
        
        // Called before the calculation, which receives the jackpot object.
        jackpot.onSpin();
        
        SpinResult result = spinResultsCalculator.calculate(resultSet, betThatWillBeSubstructed, lines, machineSettings.FEATURE_TAX_PERCENTAGE, machineSettings.data.winThresholdConfiguration, jackpot, resultSet.SackWin);

        // Copies the calculated flags and bonus onto the result set so that the side experiences
        // below can read them from it.
        result.resultSet.BonusResult = result.bonusResult;
        result.isFreeSpin = isFreeSpin;
        result.resultSet.hasScatter = result.hasScatter;
        result.resultSet.hasBonus = result.hasBonus;
        result.odds_id = oddService.getOddsId();
        
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.ModifyWinningSymbolsCombinationWinsAfterCalculation(result.lineWinsList, result.specialWins);
        }
        
        long cumulativeSideExperienceWin = 0;
        // Only experiences that can complete add their reward and extra free spins. Scatter and
        // bonus are set by the first experience that grants them, and the bonus is generated once.
        // The big win check receives a running total of recalculating rewards; for example,
        // rewards of 50 and then 30 pass 50 and then 80. Each completed experience is reset.
        foreach (ISideExperience sideExperience in sideExperiences) {
            // winAmount here does not yet include side experience wins, because those are added
            // only after the loop.
            sideExperience.ModifyResultSetAfterCalculation(result.resultSet, betWithPremium, stickWilds, result.winAmount, betWithoutPremium, totalBet);
                    if (sideExperience.canCompleteExperience()) {
                        long sideExperienceWin = sideExperience.getReward();
                        result.sideExperincesWins += sideExperienceWin;
                        result.freeSpins += sideExperience.GetAdditionalFreeSpins();
                        if (!result.hasScatter) {
                            result.hasScatter = sideExperience.shouldRewardScatter(result.resultSet);    
                        }

                        if (!result.hasBonus) {
                            result.hasBonus = sideExperience.shouldRewardBonus(result.resultSet);
                            if(result.hasBonus) {
                                result.bonusResult = spinResultsCalculator.generateBonus();
                            }
                        }
                        if (sideExperience.ShouldRecalculateBigWinsAfterCalculation(result.resultSet)) {
                            cumulativeSideExperienceWin += sideExperienceWin;
                            spinResultsCalculator.AddSideExperienceWinResult(result, cumulativeSideExperienceWin, machineSettings.data.winThresholdConfiguration);
                        }
                        sideExperience.Reset();
                    }
        }
        
        result.winAmount += result.sideExperincesWins;
        
        bool hadScatterExp = false;
        // Checked after the side experience hooks, so it reflects whether a respin is pending
        // after this spin.
        if (hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN) {
            if (machineSettings.data.shouldDisableScatterWinOnRespinWin) {
                result.hasScatter = false;
                // With scatter win turned off, hasScatter is cleared and the free spins are not
                // added to the counter at all.
                result.freeSpins = 1; //make respin win equal 0 free
            } else {
                hadScatterExp = true;
                // Example: a scatter worth 10 on a pending respin becomes 11 here, and the
                // subtraction below still adds 10 to the counter. The result reports 11.
                result.freeSpins += 1;   
            }
        }
                
        if(result.hasScatter) {
            spinCounters.CurrentFreeSpins += result.freeSpins + (hadScatterExp?-1:0); //respins don't count towards scatters
        }
                
        // A small sack resets the flying sack counter and a big sack resets the diamond sack
        // counter. Other counters keep counting.
        if(result.sackWinType != SackWinType.NONE) {
            if(result.sackWinType == SackWinType.SMALL) {
                spinCounters.NumOfSpinsBetweenFlyingSack = 0;
            }
            if(result.sackWinType == SackWinType.BIG) {
                spinCounters.NumOfSpinsBetweenDiamondSack = 0;
            }
        } 

        // Credits the base win together with the side experience wins. Sack and bonus wins are
        // credited later by their own methods.
        player.addBalance(result.winAmount);

        bool addToScore = true;

        if (!machineSettings.ADD_EXPERINCE_DURING_FREE_SPINS) {
                    if (isFreeSpin) {
                        addToScore = false;
                    }
        }
                
        if (addToScore) {
                    // Example: a per-line bet of 100 over 20 lines with both factors at 1 adds a
                    // score of 2000. The product is truncated to long.
                    long addAmount = (long)(betThatWillBeSubstructed * lines * lineNumberScoreFactor * premiumCoinScoreFactor);
                    player.addScore(addAmount);
                    result.score = addAmount;
                    if (LevelComponent.shouldLevelUp(player)) {
                        result.hasLevelUp = true;
                        result.levelUpAmount = LevelComponent.getLevelUpBonus(player.getLevel());
                    }
                }

        // Free spins add to the running total. A paid spin starts it again; for example, a paid
        // win of 0 followed by free wins of 100 and 50 gives 150.
        if (isFreeSpin) {
                    _lastWinAmount += result.winAmount;
        }
        else {
                    _lastWinAmount = result.winAmount;
        }

        lastSpinResult = result;
        this.hasBonus = result.hasBonus;
        
        
        // End-of-spin hooks run here only when there is no pending sack or bonus. Otherwise the
        // method that resolves the last of them runs them.
        if(didSpinEnd()) {
           runSpinEnd(lastSpinResult); 
        }

        return result;
    }

    /// <summary>
    /// Notifies every side experience, then reports the spin to analytics when reporting is on,
    /// adding the premium balance from the balance tier component when there is one.
    /// </summary>
    private void runSpinEnd(SpinResult lastSpinResult) {
        foreach (ISideExperience iSideExperience in sideExperiences) {
            iSideExperience.onSpinEnded(lastSpinResult);
        }
        if(shouldReport) {
            float addedPremiumBalance = 0f;
            if(balanceTierComponent != null)
                addedPremiumBalance = balanceTierComponent.getAddedPremiumBalance();

            AnalyticsManager.sharedManager().ReportSpin(lastSpinResult.winAmount, lastSpinResult.lines, lastSpinResult.getReportTotalBetAmount(), lastSpinResult.odds_id, "spin", player.getBalanceTier(),addedPremiumBalance, "N/A", lastSpinResult.getTotalBet());
        }
    }
    
    /// <summary>
    /// Expected after a spin that produced a sack. A caught sack is recalculated into the result
    /// and credited. Caught or not, the sack is then cleared so that the spin can end.
    /// </summary>
    public ISpinResult addFlyingSackToSpinResult(bool didCatchSack, long win) {
        if (lastSpinResult.sackWinType == SackWinType.NONE) {
            LogManager.sharedManager.LogError("addFlyingSackToSpinResult when flying sack shouldnt have been displayed!!!");
            return lastSpinResult;
        }

        if(didCatchSack) {
            lastSpinResult = (SpinResult)spinResultsCalculator.AddFlyingSackToSpinResult(win, lastSpinResult, machineSettings.data.winThresholdConfiguration);
            player.addBalance(win);
            _lastWinAmount += win;
            foreach (ISideExperience iSideExperience in sideExperiences) {
                iSideExperience.OnAddFlyingSackToSpinResult(lastSpinResult);
            }
        }
        
        lastSpinResult.sackWinType = SackWinType.NONE;
        
        if(didSpinEnd()) {
           runSpinEnd(lastSpinResult); 
        }
        
        return lastSpinResult;
    }
    
    /// <summary>
    /// Expected while a bonus is pending. The bonus score is recalculated into the result, then the
    /// bonus win from the updated result is credited and added to the last win amount.
    /// </summary>
    public ISpinResult addBonusToSpinResult(int bonusScore) {
        if (!hasBonus) {
            LogManager.sharedManager.LogError("addBonusToSpinResult when bonus shouldnt have been displayed!!!");
            return lastSpinResult;
        }

        lastSpinResult = (SpinResult)spinResultsCalculator.AddBonusScoreToWinResult(bonusScore, lastSpinResult, machineSettings.data.winThresholdConfiguration);

        // Cleared before didSpinEnd is checked below, so the spin can end here if no sack is
        // pending.
        hasBonus = false;
        
        player.addBalance(lastSpinResult.bonusResult.bonusWin);
        
        _lastWinAmount += lastSpinResult.bonusResult.bonusWin;

        foreach (ISideExperience iSideExperience in sideExperiences) {
            iSideExperience.OnAddBonusToSpinResult(lastSpinResult);
        }

        if(didSpinEnd()) {
           runSpinEnd(lastSpinResult); 
        }
        
        return lastSpinResult;
    }

    /// <summary>
    /// Counts of zero or less are ignored. A positive count raises both the counter and the last
    /// result and notifies every side experience.
    /// </summary>
    public ISpinResult addFreeSpinsToSpinResult(int freeSpins) {
        if(freeSpins > 0) {
            spinCounters.CurrentFreeSpins += freeSpins;
            foreach (ISideExperience iSideExperience in sideExperiences) {
                    iSideExperience.OnAddedFreeSpins(freeSpins);
                }
            lastSpinResult.freeSpins += freeSpins;
        }
        return lastSpinResult;
    }

    /// <summary>
    /// Subtracts from the counter and from the last result without any check and without notifying
    /// side experiences.
    /// </summary>
    public void decreaseFreeSpinsFromSpinResult(int freeSpins) {
        spinCounters.CurrentFreeSpins -= freeSpins;
        lastSpinResult.freeSpins -= freeSpins;
    }

    /// <summary>
    /// odds is both the win probability and the divisor of the payout. For example, a constant
    /// payout of 1 with odds 0.5 gives a multiplier of 2. The stake is taken first, and a win
    /// credits the full multiplied amount.
    /// </summary>
    public IGambleResult gamble(float odds, long bet) {
        IGambleResult gambleResult = new GambleResult();
        var winMultiplier = machineSettings.CONSTANT_GAMBLE_PAYOUT/odds;
        gambleResult.bet = bet;

        player.addBalance(-gambleResult.bet);
        var prob = UnityEngine.Random.value;
        // UnityEngine.Random.value lies between 0 and 1, so the chance of a win is about equal to
        // odds.
        if(prob < odds) {
            gambleResult.winAmount = (long)(winMultiplier*bet);
            player.addBalance(gambleResult.winAmount);
        }
        
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.onGambleEnd(gambleResult.winAmount,bet);
        }

        if(shouldReport) {
            AnalyticsManager.sharedManager().ReportSpin(gambleResult.winAmount, 1, gambleResult.bet, "N/A", "gamble", player.getBalanceTier(), 0f, "N/A", 0L);
        }

        return gambleResult;

    }

    /// <summary>
    /// True when no spin has happened yet, or when the last spin has no sack left and no pending
    /// bonus.
    /// </summary>
    private bool didSpinEnd() {
        if(lastSpinResult != null ) {
            bool didSackEnd = lastSpinResult.sackWinType == SackWinType.NONE;
            bool haveBonusGameEnded = !hasBonus;
            return didSackEnd && haveBonusGameEnded;
        }

        return true;
    }
    
    /// <summary>
    /// A pending side experience respin comes before scatter free spins. NONE means the next spin
    /// is charged.
    /// </summary>
    public FOLLOW_UP_SPIN_TYPE hasFollowUpSpin() {
        foreach (ISideExperience sideExperience in sideExperiences) {
            if(sideExperience.hasFollowUpSpin()) {
                return FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN;
            }
        }
        
        if(0 < spinCounters.CurrentFreeSpins)
            return FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN;
        
        return FOLLOW_UP_SPIN_TYPE.NONE; 
    }
    
    public bool isFollowUpSpinScatter() {
        return hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN;
    }

    public IPayTable getPayTable {
        get {
            return paytable;
        }
    }
    
    public void enableReports(bool enableReports) {
        shouldReport = enableReports;
    }

    /// <summary>
    /// Uses the machine's configured line count and not a value passed in. Example: 100 over 20
    /// lines with a tax of 0.1 gives 2000 + 200 = 2200.
    /// </summary>
    public long getTotalBetWithFeatureTax(long bet) {
        return (long)(bet * (int)machineSettings.data.numberOfLines + bet * (int)machineSettings.data.numberOfLines * machineSettings.FEATURE_TAX_PERCENTAGE);
    }

    public void setCompositeActiveMachines(int[] activeMachinesIDs) {
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.setCompositeActiveMachines(activeMachinesIDs);
        }
    }

    public void onMachineExit() {
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.onMachineExit();
        }
    }

    public void onApplicationPause(bool isApplicationPaused) {
        foreach (ISideExperience sideExperience in sideExperiences) {
            sideExperience.onApplicationPause(isApplicationPaused);
        }
    }

    /// <summary>
    /// True when any side experience asks for the average bet on the next spin.
    /// </summary>
    public bool shouldUseAverageBetNextSpin() {
        foreach (ISideExperience sideExperience in sideExperiences) {
            if (sideExperience.shoudUseAverageBetNextSpin()) {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Returns the average bet from the first experience that asks for it, in list order, or 0 when
    /// none does.
    /// </summary>
    public long getAverageBetForNextSpin() {
        foreach (ISideExperience sideExperience in sideExperiences) {
            if (sideExperience.shoudUseAverageBetNextSpin()) {
                return sideExperience.getAverageBetForNextSpin();
            }
        }
        return 0;
    }

    /// <summary>
    /// Creates the component once and appends it to the side experiences, after any ordering sort.
    /// Later calls do nothing.
    /// </summary>
    public void initBalanceTierComponent() {
        if (balanceTierComponent == null) {
            balanceTierComponent = new SpinServiceBalanceTierComponent(machineSettings, player.getBalanceTierSystemPremiumPercentage());
            sideExperiences.Add(balanceTierComponent);
        }
    }
    
    public SpinServiceBalanceTierComponent getBalanceTierComponent() {
        return balanceTierComponent;
    }
}
