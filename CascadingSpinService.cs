/*
 * Runs slot spins in which one paid or free spin can be followed by a chain of cascade steps, each
 * step a call to spin. A new spin charges the bet, or uses up one free spin, then draws a grid
 * from the current odds. Each side experience in the sideExperiences list may change the grid
 * before the wins are calculated. If the cascade logic says the grid should collapse, the next
 * call refills the collapsed cells from lastSymbols and lastLineWins instead of charging again.
 * Each step's win is credited at once; the chain total is reported on its last step. Bonus,
 * flying-sack and free-spin results arrive later through the add...ToSpinResult methods, and
 * spin-end reporting waits until none of them is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MelriRia;

public class CascadingSpinService : AbstractSpinService, ISpinService
{
    /// <summary>
    /// Odds are polled again when NumOfSpins is a multiple of this value, e.g. on spins 8, 16 and
    /// 24. Cascade steps do not advance NumOfSpins, so they never trigger a poll. The field is
    /// static, so every instance shares it.
    /// </summary>
    private static int pollEveryXSpins = 8;

    protected SymbolsGenerator symbolsGenerator;
    protected SpinResultsCalcualtor spinResultsCalculator;
    protected FlyingSackGenerator sackGenerator;
    protected IMachineData machineData;
    protected SpinCounters spinCounters;
    /// <summary>
    /// Running total of winAmount over the steps of one cascade chain, caught flying-sack wins
    /// included. It is reset to 0 at each new spin and written into the winAmount of the chain's
    /// last step.
    /// </summary>
    private long currentCascadeWin;
    public ICascadeLogic cascadeLogic;
    /// <summary>
    /// Grid of the previous step. Its actualSymbols are what the cascade logic collapses on the
    /// next cascade step.
    /// </summary>
    private ResultSet lastSymbols;
    /// <summary>
    /// Set after each step from cascadeLogic.shouldCollapse. It decides whether the next spin call
    /// refills the grid or starts a new paid or free spin, and it makes hasFollowUpSpin report a
    /// follow-up.
    /// </summary>
    private bool isInCascade;
    /// <summary>
    /// Line wins of the previous step, passed together with lastSymbols to collapseResultSet.
    /// </summary>
    private List<WinningSymbolsCombination> lastLineWins;
    /// <summary>
    /// Bet handed to side experiences as reportBet. It is coreBet * lines on paid spins and 0 on
    /// free spins.
    /// </summary>
    private long reportBetAmount;
    private long totalBetThisSpin;
    /// <summary>
    /// totalBetThisSpin plus the feature tax. With coreBet 100, 20 lines and a tax of 0.1, the
    /// values are 2000 + 200 = 2200, and this amount is taken from the regular-coin balance.
    /// </summary>
    private long totalBetWithFeatureTax;
    private bool shouldReport = true;
    /// <summary>
    /// Result of the most recent step. addBonusToSpinResult, addFlyingSackToSpinResult and the
    /// free-spin methods change it later, and didSpinEnd reads its sack state.
    /// </summary>
    private CascadingSpinResult lastSpinResult;
    /// <summary>
    /// Added to on each free spin, but replaced at the end of each paid spin chain. Bonus wins and
    /// caught sack wins are added on top.
    /// </summary>
    private long _lastWinAmount;

    /// <summary>
    /// At the start of each new spin the calculator is switched to freeSpinPaytable for free spins
    /// and to paytable otherwise. Cascade steps keep whichever table their spin chose.
    /// </summary>
    private CascadingPayTable paytable, freeSpinPaytable;

    private CurrencyType m_currencyType;
    /// <summary>
    /// Copied from each calculated step. While it is true, didSpinEnd returns false until
    /// addBonusToSpinResult clears it.
    /// </summary>
    private bool hasBonus;
    /// <summary>
    /// Fixed when a new spin starts and kept through its cascade steps, so refills read the same
    /// odds set as the spin that began the chain.
    /// </summary>
    protected bool isFreeSpin;
    /// <summary>
    /// Stays null until initBalanceTierComponent is called. Until then runSpinEnd reports 0 added
    /// premium coins.
    /// </summary>
    private SpinServiceBalanceTierComponent balanceTierComponent;

    /// <summary>
    /// The calculator, the symbol generator, the odds service and cascadeLogic are all built before
    /// AddSideExperiences runs, because the side experiences are handed these objects or attach
    /// extensions to them.
    /// </summary>
    public CascadingSpinService(MachineSettings machineSettings, IMachineData machineData)
    {
        paytable = new CascadingPayTable(machineSettings, isFreeSpinPayTable: false);
        freeSpinPaytable = new CascadingPayTable(machineSettings, isFreeSpinPayTable: true);
        m_currencyType = machineSettings.data.currencyType;
        lineNumberScoreFactor = 1; premiumCoinScoreFactor = 1f;

        this.machineData = machineData;
        this.machineSettings = machineSettings;
        spinCounters = new SpinCounters();

        oddService = new OddService(machineSettings);
        symbolsGenerator = new SymbolsGenerator(machineSettings);

        // The pay table given here is replaced by setPayTable at the start of every new spin, so
        // it only matters if calculate runs before the first spin.
        spinResultsCalculator = new SpinResultsCalcualtor((IPayTable)new CascadingPayTable(machineSettings, isFreeSpinPayTable: false), machineSettings.LOWEST_BONUS_DENOMINATION, machineSettings.BONUS_CONFIGURATION, machineSettings.GetMachineTableDimensions(), machineSettings.MACHINE_TABLE_TYPE, machineSettings.data.limitToOneSpecialSymbolPerReel, machineSettings.data.useContinousSpecialSymbolWin, machineSettings.data.calculateTallSpecialSymbolsAsSingleSymbol, machineSettings.HEIGHT_CONFIGURATION, machineSettings.data.scatterBuildupConfiguration.buildUpSymbol, machineSettings.data.symbolsForContinuousWin, machineSettings.CALCULATION_TYPE, machineSettings.CURRENCY_TYPE);

        sackGenerator = new FlyingSackGenerator(machineSettings.ENABLE_FLYING_SACK, machineSettings.ENABLE_DIAMOND_SACK);

        // MATCH_ANY and CASCADE share CascadingLogic, while BURSTING uses BurstingLogic. This must
        // come before AddSideExperiences, which attaches the dragon-chili and wonderland
        // extensions to cascadeLogic.
        if (machineSettings.CASCADE_TYPE == CascadeType.MATCH_ANY || machineSettings.CASCADE_TYPE == CascadeType.CASCADE)
            cascadeLogic = new CascadingLogic();
        else if (machineSettings.CASCADE_TYPE == CascadeType.BURSTING)
            cascadeLogic = new BurstingLogic();

        AddSideExperiences();
        // A race experience is added only when the instance's stage data is race data.
        handleRaceSideExperience(machineSettings.data.instanceStageData.stageData);
    }

    /// <summary>
    /// Together with premiumCoinScoreFactor this scales the score given once per finished chain:
    /// coreBet * lines * lineNumberScoreFactor * premiumCoinScoreFactor. For example 100 * 20 * 1 *
    /// 1.0 = 2000.
    /// </summary>
    public int lineNumberScoreFactor { get; set; }

    public float premiumCoinScoreFactor { get; set; }



    public Action<long, bool> onBetChange { get; set; }

    public long LastWinAmount
    {
        get
        {
            return _lastWinAmount;
        }
    }

    /// <summary>
    /// Each enabled configuration flag adds one experience, in the fixed order below. That order is
    /// the order in which spin consults them, and it decides which experience wins when several
    /// offer a bet change, a scatter reward or an average bet. Most of them also register an odds
    /// parser on oddService. The tesla coil, wild multiplier, sticky symbols, jackpot eligibility,
    /// consecutive wins, dragon chili and wild win-line multiplier experiences register none here.
    /// </summary>
    void AddSideExperiences()
    {
        if (machineSettings.data.sideExperiencesConfiguration.hasTeslaCoilExperience)
        {
            TeslaSideExperience teslaCoil = new TeslaSideExperience(machineSettings);
            sideExperiences.Add(teslaCoil);
        }
        if (machineSettings.data.sideExperiencesConfiguration.puzzleSideExperienceConfiguration.hasPuzzleSideExperience)
        {
            PuzzleSideExperience puzzleSideExperience = new PuzzleSideExperience(machineSettings);
            sideExperiences.Add(puzzleSideExperience);
            oddService.addSideExperienceParser(puzzleSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
        {
            WildDragonSideExperience wildDragonSideExperience = new WildDragonSideExperience(machineSettings);
            sideExperiences.Add(wildDragonSideExperience);
            oddService.addSideExperienceParser(wildDragonSideExperience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
        {
            SymbolSideBarSideExperience symbolSideBarSideExperience = new SymbolSideBarSideExperience(machineSettings.MACHINE_TAG, machineSettings.data.sideExperiencesConfiguration.sideBarSymbolToCollect, machineSettings.data.sideExperiencesConfiguration.symbolSideBarConfiguration, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(symbolSideBarSideExperience);
            oddService.addSideExperienceParser(symbolSideBarSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasCoinRain)
        {
            CoinRainSideExperience coinRainSideExperience = new CoinRainSideExperience();
            sideExperiences.Add(coinRainSideExperience);
            oddService.addSideExperienceParser(coinRainSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
        {
            WildMultiplierSideExperience wildMultiplierSideExperience = new WildMultiplierSideExperience(machineSettings);
            sideExperiences.Add(wildMultiplierSideExperience);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasGenieSideExperience)
        {
            GenieSideExperience genieSideExperience = new GenieSideExperience(this.spinResultsCalculator, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(genieSideExperience);
            oddService.addSideExperienceParser(genieSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
        {
            MatchAnySideExperience matchAnySideExperience = new MatchAnySideExperience(this.spinResultsCalculator, machineSettings.HEIGHT_CONFIGURATION.regularSymbols, machineSettings);
            sideExperiences.Add(matchAnySideExperience);
            oddService.addSideExperienceParser(matchAnySideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience)
        {
            RespinSideExperience respinSideExperience = new RespinSideExperience(machineSettings, this.spinResultsCalculator, this.symbolsGenerator);
            sideExperiences.Add(respinSideExperience);
            oddService.addSideExperienceParser(respinSideExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
        {
            StickySymbolsSideExperience stickySymbolsSideExperience = new StickySymbolsSideExperience(machineSettings, spinResultsCalculator);
            sideExperiences.Add(stickySymbolsSideExperience);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
        {
            SymbolSwappingSideExperience symbolSwappingSideExperience = new SymbolSwappingSideExperience(this.spinResultsCalculator, machineSettings, this.symbolsGenerator);
            sideExperiences.Add(symbolSwappingSideExperience);
            oddService.addSideExperienceParser(symbolSwappingSideExperience.getSideExperinceOddsParser());
        }
        // Enabled by a threshold, not by a flag: a minimum jackpot bet eligibility of 2 or more
        // adds the experience, while 1 or less adds nothing.
        if (machineSettings.data.minimumBetJackpotEligibility > 1)
        {
            sideExperiences.Add(new JackpotEligibilitySideExperience(machineSettings));
        }
        if(machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
        {
            ConsecutiveWinsSideExperience consecutiveWinsSideExperience = new ConsecutiveWinsSideExperience(spinResultsCalculator, machineSettings);
            sideExperiences.Add(consecutiveWinsSideExperience);
        }
        if (machineSettings.data.sideExperiencesConfiguration.hasEnforceReelStateExperience)
        {
            EnforceReelStateSideExperience enforceReelStateSideExperience = new EnforceReelStateSideExperience(machineSettings);
            sideExperiences.Add(enforceReelStateSideExperience);
            oddService.addSideExperienceParser(enforceReelStateSideExperience.getSideExperinceOddsParser());
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasDragonChiliSideExperience)
        {
            DragonChiliSideExperience dragonChiliSideExperience = new DragonChiliSideExperience();
            sideExperiences.Add(dragonChiliSideExperience);
            // The dragon-chili experience has no odds parser. Instead its pattern extension is
            // attached to the cascade logic.
            cascadeLogic.addExtension(dragonChiliSideExperience.patternExtension);
        }
        if(machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration.hasWildWinLineMultiplierExperience)
        {
            // The experience gets an empty list unless the symbol-population-odds experience is
            // also enabled, in which case it gets that configured list.
            List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> symbolOddsList = new List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds>();
            if(machineSettings.data.sideExperiencesConfiguration.symbolPopulationOddsSideExperienceConfiguration.hasSymbolPopulationOddsSideExperience)
            {
                symbolOddsList = machineSettings.data.sideExperiencesConfiguration.symbolPopulationOddsSideExperienceConfiguration.symbolPopulationOddsList;

            }
           sideExperiences.Add(new WildWinLineMultiplierSideExperience(spinResultsCalculator, (int)machineSettings.NUMBER_OF_LINES, machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration.wildMultiplierList, machineSettings.data.sideExperiencesConfiguration.wildLineWinMultiplierSideExperienceConfiguration.shouldCalculateAllWildsInLine, symbolOddsList));
        }
        if(machineSettings.data.sideExperiencesConfiguration.hasLuckyCallExperience)
        {
            LuckyCallExperience luckyCallExperience = new LuckyCallExperience(player);
            sideExperiences.Add(luckyCallExperience);
            oddService.addSideExperienceParser(luckyCallExperience.getSideExperinceOddsParser());
        }
        if (machineSettings.data.sideExperiencesConfiguration.wonderlandMagicSideExperienceConfigurations.hasExperience)
        {
            WonderlandMagicSideExperience wonderlandMagicSideExperience = new WonderlandMagicSideExperience(machineSettings.MACHINE_TABLE_DIMENSIONS, machineSettings.data.sideExperiencesConfiguration.wonderlandMagicSideExperienceConfigurations, machineSettings.MACHINE_TAG, (int)machineSettings.NUMBER_OF_LINES);
            sideExperiences.Add(wonderlandMagicSideExperience);
            // The wonderland experience is the only one here that both attaches a cascade
            // extension and registers an odds parser.
            cascadeLogic.addExtension(wonderlandMagicSideExperience.CascadeExtension);
            oddService.addSideExperienceParser(wonderlandMagicSideExperience.getSideExperinceOddsParser());
        }
        
		if (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
		{
			AdditionalFreeSpinsFromSymbolSideExperience additionalFreeSpinsFromSymbolSideExperience = new AdditionalFreeSpinsFromSymbolSideExperience (machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.symbolsList, true, machineSettings.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration);
			sideExperiences.Add (additionalFreeSpinsFromSymbolSideExperience);
			oddService.addSideExperienceParser (additionalFreeSpinsFromSymbolSideExperience.getSideExperinceOddsParser ());
		}
    }

    /// <summary>
    /// Public, and each call with race data adds another RaceSideExperience. A null stage data, or
    /// stage data of another type, adds nothing.
    /// </summary>
    public void handleRaceSideExperience(IStageData stageData)
    {
        if(stageData!=null && stageData.getStageDataType() == eStageDataType.RACE_DATA)
        {
            RaceSideExperience raceExperience = new RaceSideExperience(machineSettings, spinResultsCalculator, ((RaceStageData)stageData).raceManager);
            sideExperiences.Add(raceExperience);
        }
    }

    /// <summary>
    /// Replaces the odds service, then registers every side experience's non-null parser on the new
    /// one. This includes the parsers AddSideExperiences put on the old service and the parsers of
    /// any experiences added since.
    /// </summary>
    public void setOddsService(IOddsService oddsService)
    {
        oddService = oddsService;
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            if (sideExperience.getSideExperinceOddsParser() != null)
            {
                oddsService.addSideExperienceParser(sideExperience.getSideExperinceOddsParser());
            }
        }
    }

    /// <summary>
    /// Reads the current odds for the spin counters and the free-spin state, fills a columns x rows
    /// grid from them, and draws a sack win from the sack odds and the number of spins since the
    /// last small and big sacks.
    /// </summary>
    virtual public ResultSet getResultSet(int columns, int rows)
    {
        List<OddsData> dataInsteadOfServer = oddService.getCurrentOdds(spinCounters, isFreeSpin).Odds;

        ResultSet rsInsteadOfServer = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
        rsInsteadOfServer.setActualAndVisibleSymbols(symbolsGenerator.generate(columns, rows, dataInsteadOfServer));
        rsInsteadOfServer.SackWin = sackGenerator.GenerateSackWin(oddService.getSackOdds(), spinCounters.NumOfSpinsBetweenFlyingSack, spinCounters.NumOfSpinsBetweenDiamondSack);
        return rsInsteadOfServer;
    }

    /// <summary>
    /// spinOptions is ignored, and pollServer is always true on this path, so every new spin
    /// started here advances the counters.
    /// </summary>
    public ISpinResult spin(long bet, int lines, SpinOptions spinOptions)
    {
        ISpinResult result = spin(bet, lines, pollServer: true);
        return result;
    }

    /// <summary>
    /// The bet is taken first, and the player wins with probability odds. The payout multiplier is
    /// CONSTANT_GAMBLE_PAYOUT / odds: with a payout of 1.9 and odds 0.5 it is 3.8, so a bet of 100
    /// returns 380 when Random.value falls below 0.5.
    /// </summary>
    public IGambleResult gamble(float odds, long bet)
    {
        IGambleResult gambleResult = new GambleResult();
        double reward = machineSettings.CONSTANT_GAMBLE_PAYOUT / odds;
        gambleResult.bet = bet;
        player.addBalance(-gambleResult.bet);
        float random = UnityEngine.Random.value;
        if (random < odds)
        {
            gambleResult.winAmount = (long)(reward * bet);
            player.addBalance(gambleResult.winAmount);
        }

        foreach (ISideExperience sideExperience in sideExperiences)
        {
            sideExperience.onGambleEnd(gambleResult.winAmount,bet);
        }
        AnalyticsManager.sharedManager().ReportSpin(gambleResult.winAmount, 1, gambleResult.bet, "N/A", "gamble", player.getBalanceTier(), 0f, "N/A",0);
        return gambleResult;
    }

    /// <summary>
    /// Pending free spins and a pending cascade both report SCATTER_SPIN. isFollowUpSpinScatter is
    /// what tells them apart.
    /// </summary>
    public FOLLOW_UP_SPIN_TYPE hasFollowUpSpin()
    {
        if (spinCounters.CurrentFreeSpins > 0 || isInCascade)
        {
            return FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN;
        }
        return FOLLOW_UP_SPIN_TYPE.NONE;
    }

    /// <summary>
    /// A pending cascade takes precedence: while one is pending this returns false even if free
    /// spins remain.
    /// </summary>
    public bool isFollowUpSpinScatter()
    {
        if (isInCascade)
        {
            return false;
        }
        if (spinCounters.CurrentFreeSpins > 0)
        {
            return true;
        }
        return false;
    }

    public int getCurrentFreeSpins()
    {
        return spinCounters.CurrentFreeSpins;
    }

    /// <summary>
    /// Called once per step. A new spin charges, draws and calculates. A cascade step only refills
    /// and calculates. Both then let the side experiences adjust the result, credit the step's win,
    /// and update the free-spin and sack counters and the cascade state for the next call.
    /// </summary>
    CascadingSpinResult spin(long bet, int lines, bool pollServer)
    {
        // This only logs: the spin still goes ahead while a bonus or sack from the previous one is
        // pending.
        if (!didSpinEnd())
        {
            LogManager.sharedManager.LogError("Spin Happened again before spin had ended!!!");
        }

        // Every side experience is asked, with the current follow-up state. Exactly one request
        // replaces the bet; two or more are all ignored and the original bet is kept.
        List<long> betResults = new List<long>();

        foreach (ISideExperience sideExperience in sideExperiences)
        {
            if (sideExperience.shouldChangeBet(bet, this.hasFollowUpSpin()))
            {
                betResults.Add(sideExperience.getNewBet(bet));
            }
        }

        if (betResults.Count > 1)
        {
            LogManager.sharedManager.LogError("More than one side experience tried to change the bet, ignoring bet change");
        }
        else if (betResults.Count == 1)
        {
            bet = betResults[0];
        }

        // For premium coins the bet is converted to regular coins and divided by lines, truncated
        // to an int. For example, a converted 2050 over 20 lines gives 102. Regular-coin bets pass
        // through unchanged.
        long coreBet = bet;
        if (this.m_currencyType == CurrencyType.PREMIUM_COINS)
        {
            coreBet = (int)(machineSettings.data.premiumCoinConfigurations.ConvertPremiumCoinsToRegularCoins(bet) / lines);
        }
        
        List<ResultSymbolData> cascadedSymbols = new List<ResultSymbolData>();

        bool isNewSpin;
        ResultSet resultFromServer;
        // A new spin starts only when no cascade is pending, and each new spin resets the chain
        // total and the cascade logic.
        if (!isInCascade)
        {
            isNewSpin = true;
            currentCascadeWin = 0;

            cascadeLogic.reset();
            if (pollServer)
            {
                spinCounters.NumOfSpins++;
                spinCounters.NumOfSpinsBetweenFlyingSack++;
                spinCounters.NumOfSpinsBetweenDiamondSack++;

                if (spinCounters.NumOfSpins % pollEveryXSpins == 0)
                {
                    oddService.pollOdds(player, lines);
                }
            }

            ////////////////Analytics/////////////
            AnalyticsManager.sharedManager().setSharedParameter("odds_id", oddService.getOddsId());
            AnalyticsManager.sharedManager().setSharedParameter("spin_id", Guid.NewGuid().ToString());

            // Both bet figures are set for every new spin, and reportBetAmount is zeroed just
            // below if a free spin is used.
            reportBetAmount = coreBet * lines;
            totalBetThisSpin = coreBet * lines;
            long featureBetTax = (long)(totalBetThisSpin * machineSettings.FEATURE_TAX_PERCENTAGE);
            totalBetWithFeatureTax = totalBetThisSpin + featureBetTax;

            // A free spin uses up one counted free spin before the grid is drawn and charges
            // nothing. A paid spin charges the regular balance the taxed total, or charges the
            // premium balance the raw bet rather than coreBet.
            int totalFreeSpins = getCurrentFreeSpins();
            if (totalFreeSpins > 0)
            {
                reportBetAmount = 0;
                spinCounters.CurrentFreeSpins--;

                isFreeSpin = true;
                spinResultsCalculator.setPayTable(freeSpinPaytable);
            }
            else
            {
                isFreeSpin = false;
                if (m_currencyType == CurrencyType.REGULAR_COINS)
                {
                    player.addBalance(-totalBetWithFeatureTax);
                }
                else if (m_currencyType == CurrencyType.PREMIUM_COINS)
                {
                    long netChangeInBalance = -bet;
                    player.addPremiumBalance(netChangeInBalance);
                }
                spinResultsCalculator.setPayTable(paytable);
            }

            // This is called before getResultSet reads the odds, once per new spin and never on
            // cascade steps.
            foreach (ISideExperience sideExperience in sideExperiences)
            {
                sideExperience.OnBeforeResultSetOddsGeneration();
            }
            MachineTableDimensions machineTableDimension = machineSettings.GetMachineTableDimensions();
            resultFromServer = getResultSet(machineTableDimension.numOfColumns, machineTableDimension.numOfRows);

			foreach(ISideExperience sideExperience in sideExperiences)
			{
				sideExperience.ModifyResultSetBeforeCalculation (
					resultSet: resultFromServer, 
					spinNumber: spinCounters.NumOfSpins, 
					isCascade: false,
					isFreeSpin: isFreeSpin,
					bet: coreBet,
                    currentFreeSpins: spinCounters.CurrentFreeSpins);
			}
        }
        else
        {
            // Cascade step: the previous grid is collapsed using the previous line wins, and the
            // emptied cells are refilled from the current odds. No bet is charged and no counter
            // is advanced.
            isNewSpin = false;
            ResultSymbolData[][] collapsedSymbols = cascadeLogic.collapseResultSet(lastSymbols.actualSymbols, lastLineWins);

            List<OddsData> odds = oddService.getCurrentOdds(spinCounters, isFreeSpin).Odds;
            // Game Type Bonanza only On Cascades - Should Do We Remove Special Symbols From All Reelstrips
            if (machineSettings.data.disabelSpecialSymbolsOnCascade)
            {
                // On cascade steps of this game type the odds are rewritten so that special
                // symbols cannot drop into the refill.
                odds = getBonanzaOddsWithoutSpecialSymbols(odds);
            }

            CascadeGenerateResultContainer symbolContainer = symbolsGenerator.generate(collapsedSymbols, odds);
            cascadedSymbols = symbolContainer.cascadedSymbols;

            // The refilled grid starts a new result set, which is why the side-experience data is
            // cleared before the experiences see the new symbols.
            ResultSet rsInsteadOfServer = new ResultSet(machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions());
            rsInsteadOfServer.setResultSymbols(symbolContainer.resultSymbols);
            // we shouldn't have random generation during cascade.
            rsInsteadOfServer.CleanSideExperienceResultData();

            foreach (ISideExperience sideExperience in sideExperiences)
            {
                sideExperience.ModifyResultBeforeCascadeCalculation(rsInsteadOfServer, coreBet, cascadedSymbols);
            }
            resultFromServer = rsInsteadOfServer;
        }
        
        // Runs for both new spins and cascade steps, after the side experiences have changed the
        // grid.
        cascadeLogic.addDataToResultSet(resultFromServer);

        // The jackpot is rebuilt on every step from coreBet. A progressive jackpot takes
        // precedence over quick hit, and quick hit over the machine's default jackpot.
        IJackpot jackpot;
        if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
        {
            jackpot = new ProgressiveJackpot(machineSettings.data.jackpotConfiguration.progressiveJackpotConfig, player, coreBet, machineSettings);
        }
        else if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot)
        {
            jackpot = new QuickHitJackpot(machineSettings.data.jackpotConfiguration.quickHitJackpotConfig, player, coreBet, machineSettings.data.jackpotConfiguration,machineSettings);
        }
        else
        {
            jackpot = new Jackpot(machineData.Jackpot, coreBet, machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY);
        }
        // This first calculation passes useSpecialWins: false and is used to ask shouldCollapse.
        // If the grid collapses, this result is kept. Otherwise calculate runs again with
        // useSpecialWins left at its default, and that second result replaces it.
        ISpinResult result = spinResultsCalculator.calculate(resultFromServer, coreBet, lines, machineSettings.FEATURE_TAX_PERCENTAGE, machineSettings.data.winThresholdConfiguration, jackpot, resultFromServer.SackWin, useSpecialWins: false);

        CascadingSpinResult calculatedResult = new CascadingSpinResult(result);
        calculatedResult.bet = coreBet;
        calculatedResult.lines = lines;
        calculatedResult.isFreeSpin = isFreeSpin;
        calculatedResult.odds_id = oddService.getOddsId();
        lastSpinResult = calculatedResult;
        hasBonus = calculatedResult.hasBonus;

        if (cascadeLogic.shouldCollapse(calculatedResult))
        {
            isInCascade = true;
            calculatedResult.hasCascade = true;
            // Big wins are suppressed on intermediate steps, because addBigWinTypeToSpinResult
            // classifies only the chain total.
            calculatedResult.bigWinType = BIG_WIN_TYPE.NONE;
        }
        else
        {
            isInCascade = false;
            result = spinResultsCalculator.calculate(resultFromServer, coreBet, lines, machineSettings.FEATURE_TAX_PERCENTAGE, machineSettings.data.winThresholdConfiguration, jackpot, resultFromServer.SackWin);

            calculatedResult = new CascadingSpinResult(result);
            calculatedResult.lines = lines;
            calculatedResult.bet = coreBet;
            calculatedResult.isFreeSpin = isFreeSpin;
            calculatedResult.odds_id = oddService.getOddsId();
            lastSpinResult = calculatedResult;
            hasBonus = lastSpinResult.hasBonus;
        }

        // Only cascade steps carry the refilled symbols; a new spin carries null.
        calculatedResult.cascadedSymbols = isNewSpin ? null : cascadedSymbols;
        // A new spin gives side experiences the full bet figures, while a cascade step gives only
        // the grid and the refilled symbols. Any experience that can complete adds its reward
        // before the win is credited below, so that reward counts toward the chain total.
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            if (isNewSpin)
            {
                sideExperience.ModifyResultSetAfterCalculation(
                    results: calculatedResult.resultSet,
                    reportBet: reportBetAmount,
                    isCascade: false,
                    winForInitialBet: calculatedResult.winAmount,
                    betForBalanceChange: totalBetThisSpin,
                    totalBetByCustomer: totalBetWithFeatureTax);

                if (sideExperience.canCompleteExperience())
                {
                    completeSideExp(sideExperience, ref calculatedResult);
                }
            }
            else
            {
                sideExperience.ModifyResultSetAfterCascade(calculatedResult.resultSet, cascadedSymbols);
                if (sideExperience.canCompleteExperience())
                {
                    completeSideExp(sideExperience, ref calculatedResult);
                }
            }
        }
        currentCascadeWin += calculatedResult.winAmount;

        // Each step's win, including any side-experience rewards, is credited as soon as the step
        // is calculated.
        player.addBalance(calculatedResult.winAmount);

        // End of chain. winAmount becomes the chain total: steps winning 50, 30 and 0 leave 80 on
        // the last result, although the balance was already credited 50 and then 30.
        if (isInCascade == false)
        {
            calculatedResult.winAmount = currentCascadeWin;

            if (isFreeSpin)
            {
                _lastWinAmount += calculatedResult.winAmount;
            }
            else
            {
                _lastWinAmount = calculatedResult.winAmount;
            }
            addBigWinTypeToSpinResult(coreBet, lines, calculatedResult);

            // Spin-end reporting runs here only if no bonus or sack is pending. Otherwise it runs
            // later in addBonusToSpinResult or addFlyingSackToSpinResult.
            if (didSpinEnd())
            {
                runSpinEnd(lastSpinResult);
            }

            // Score, the level-up check and the odds service's spin increment each happen once per
            // chain, not once per step.
            long score = (long)(coreBet * lines * lineNumberScoreFactor * premiumCoinScoreFactor);
            player.addScore(score);
            calculatedResult.score = score;
            if (LevelComponent.shouldLevelUp(player))
            {
                calculatedResult.hasLevelUp = true;
                calculatedResult.levelUpAmount = LevelComponent.getLevelUpBonus(player.getLevel());
            }
            oddService.IncrementSpin();
        }

        lastLineWins = calculatedResult.lineWinsList;

        // Free spins are counted only when the step has a scatter. The step's freeSpins already
        // include any additional spins from completed side experiences.
        if (calculatedResult.hasScatter)
        {
            spinCounters.CurrentFreeSpins += calculatedResult.freeSpins;
        }

        // A small sack resets the flying-sack spin gap and a big sack resets the diamond-sack gap,
        // and both gaps feed the next sack draw.
        if (calculatedResult.sackWinType != SackWinType.NONE)
        {
            if (calculatedResult.sackWinType == SackWinType.SMALL)
            {
                spinCounters.NumOfSpinsBetweenFlyingSack = 0;
            }
            if (calculatedResult.sackWinType == SackWinType.BIG)
            {
                spinCounters.NumOfSpinsBetweenDiamondSack = 0;
            }
        }
        // A result is last in its sequence only when no cascade step and no free spin follow it.
        if (hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.NONE)
        {
            calculatedResult.isLastInSequence = true;
        }
        else
        {
            calculatedResult.isLastInSequence = false;
        }
        // Stored last, after all changes to the result, so the next cascade step collapses the
        // final grid.
        lastSymbols = calculatedResult.resultSet;

        return calculatedResult;
    }

    /// <summary>
    /// Adds the experience's reward to both winAmount and sideExperincesWins. It recalculates big
    /// wins only if the experience asks for it, and adds the experience's extra free spins. An
    /// experience can set hasScatter only while it is still false, so later experiences cannot
    /// clear it. The experience is reset afterwards.
    /// </summary>
    private void completeSideExp(ISideExperience sideExperience, ref CascadingSpinResult calculatedResult)
    {
        long wonAmountDueToSideExp = sideExperience.getReward();
        calculatedResult.winAmount += wonAmountDueToSideExp;
        calculatedResult.sideExperincesWins += wonAmountDueToSideExp;
        sideExperience.ModifyWinningSymbolsCombinationWinsAfterCalculation(calculatedResult.lineWinsList, calculatedResult.specialWins);
        if (sideExperience.ShouldRecalculateBigWinsAfterCalculation(calculatedResult.resultSet))
        {
            spinResultsCalculator.AddSideExperienceWinResult(calculatedResult, calculatedResult.winAmount, machineSettings.data.winThresholdConfiguration);
        }
        calculatedResult.freeSpins += sideExperience.GetAdditionalFreeSpins();
        if (calculatedResult.hasScatter == false)
        {
            //We only want one side exp that rewards scatters
            calculatedResult.hasScatter = sideExperience.shouldRewardScatter(calculatedResult.resultSet);
        }
        sideExperience.Reset();
    }

    void addBigWinTypeToSpinResult(long bet, int lines, CascadingSpinResult calculatedResult)
    {
        // Classifies the result's winAmount, which at this point is the chain total, against the
        // bet, lines and the result's own feature tax percentage.
        spinResultsCalculator.setBigWinTypeInSpinResult(bet, calculatedResult.featureTaxPercentage, lines, calculatedResult, machineSettings.data.winThresholdConfiguration);
    }

    /// <summary>
    /// Hands the starting grid to every side experience in list order.
    /// </summary>
    public void addInitialSideExperienceData(ResultSet results)
    {
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            sideExperience.addSideExperienceInitialData(results);
        }
    }

    /// <summary>
    /// Notifies every side experience with the finished result, then reports the spin's win, lines
    /// and bets to analytics along with any premium coins added by the balance tier component.
    /// </summary>
    void runSpinEnd(CascadingSpinResult lastSpinResult)
    {
        foreach (ISideExperience sideExperience in sideExperiences)
        {
            sideExperience.onSpinEnded(lastSpinResult);
        }
        float addedPremiumCoins = 0;
        if (balanceTierComponent != null)// could be null if machine init is skipped...
        {
            addedPremiumCoins = balanceTierComponent.getAddedPremiumBalance();
        }
        AnalyticsManager.sharedManager().ReportSpin(lastSpinResult.winAmount, lastSpinResult.lines, lastSpinResult.getReportTotalBetAmount(), lastSpinResult.odds_id, "spin", player.getBalanceTier(), addedPremiumCoins, "N/A", lastSpinResult.getTotalBet());
    }

    /// <summary>
    /// Returns true before the first spin. After that it needs both no pending sack (sackWinType
    /// NONE) and no pending bonus.
    /// </summary>
    bool didSpinEnd()
    {
        if (lastSpinResult != null)
        {
            bool didSackEnd = (lastSpinResult.sackWinType == SackWinType.NONE);
            bool hasSpinEnded = !hasBonus;
            return didSackEnd && hasSpinEnded;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// For each odds set that has a NORMAL_8 entry, moves the probability of SCATTER onto NORMAL_8,
    /// of BONUS onto NORMAL_7 and of JACKPOT onto NORMAL_6, then sets those three to 0. For
    /// example, NORMAL_8 40 and SCATTER 5 become 45 and 0, so each set's total is unchanged. When
    /// NORMAL_8 is present, the other five entries must exist. Sets without NORMAL_8 are added
    /// without any moves.
    /// </summary>
    List<OddsData> getBonanzaOddsWithoutSpecialSymbols(List<OddsData> odds)
    {
        List<OddsData> newOdds = new List<OddsData>();

        // If Bonanza Game Type On Cascade - Need To Give These Symbols To Another Type Of Symbols
        for (int i = 0; i < odds.Count; i++)
        {
            OddsData oddsData = odds[i];
            OddsData newOddsData = new OddsData(oddsData);
            newOdds.Add(newOddsData);

            SymbolOddsData normal8Odds = newOddsData.getOddForSymbol(OddsData.SYMBOLS.NORMAL_8.ToString());
            if (normal8Odds != null)
            {
                int normal8Prob = newOddsData.getOddForSymbol(OddsData.SYMBOLS.NORMAL_8.ToString()).probability;
                int scatterProb = newOddsData.getOddForSymbol(OddsData.SYMBOLS.SCATTER.ToString()).probability;
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, normal8Prob + scatterProb);

                int normal7Prob = newOddsData.getOddForSymbol(OddsData.SYMBOLS.NORMAL_7.ToString()).probability;
                int bonusProb = newOddsData.getOddForSymbol(OddsData.SYMBOLS.BONUS.ToString()).probability;
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, normal7Prob + bonusProb);

                int normal6Prob = newOddsData.getOddForSymbol(OddsData.SYMBOLS.NORMAL_6.ToString()).probability;
                int jackpotProb = newOddsData.getOddForSymbol(OddsData.SYMBOLS.JACKPOT.ToString()).probability;
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
                newOddsData.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, normal6Prob + jackpotProb);
            }

        }

        return newOdds;
    }

    /// <summary>
    /// Accepted only while a bonus is pending. The bonus score is added through the calculator, the
    /// bonus win is credited to the balance and to LastWinAmount, and spin-end reporting runs if no
    /// sack is still pending.
    /// </summary>
    public ISpinResult addBonusToSpinResult(int bonusScore)
    {
        if (!hasBonus)
        {
            LogManager.sharedManager.LogError("addBonusToSpinResult when bonus shouldnt have been displayed!!!");
            return lastSpinResult;
        }

        lastSpinResult = (CascadingSpinResult)spinResultsCalculator.AddBonusScoreToWinResult(bonusScore, lastSpinResult, machineSettings.data.winThresholdConfiguration);
        hasBonus = false;
        player.addBalance(lastSpinResult.bonusResult.bonusWin);
        _lastWinAmount += lastSpinResult.bonusResult.bonusWin;
        if (didSpinEnd())
        {
            runSpinEnd(lastSpinResult);
        }
        return lastSpinResult;
    }

    /// <summary>
    /// A caught sack credits its win to the result, the chain total, the balance and LastWinAmount.
    /// If it lands mid-cascade, the big win is suppressed again. Caught or missed, the sack is then
    /// marked done so that didSpinEnd can pass.
    /// </summary>
    public ISpinResult addFlyingSackToSpinResult(bool didCatchSack, long win)
    {
        if (lastSpinResult.sackWinType == SackWinType.NONE)
        {
            LogManager.sharedManager.LogError("addFlyingSackToSpinResult when flying sack shouldnt have been displayed!!!");
            return lastSpinResult;
        }

        if (didCatchSack)
        {
            lastSpinResult = (CascadingSpinResult)spinResultsCalculator.AddFlyingSackToSpinResult(win, lastSpinResult, machineSettings.data.winThresholdConfiguration);
            if (lastSpinResult.hasCascade)
            {
                lastSpinResult.bigWinType = BIG_WIN_TYPE.NONE;
            }
            currentCascadeWin += win;
            player.addBalance(win);
            _lastWinAmount += win;
        }
        lastSpinResult.sackWinType = SackWinType.NONE;
        if (didSpinEnd())
        {
            runSpinEnd(lastSpinResult);
        }

        return lastSpinResult;
    }

    /// <summary>
    /// Adds to both the counter and the last result, and notifies each side experience. Values of
    /// zero or less change nothing.
    /// </summary>
    public ISpinResult addFreeSpinsToSpinResult(int freeSpins)
    {
        if (freeSpins > 0)  // added since megaspin sends 0 free spins in slot results...
        {
            spinCounters.CurrentFreeSpins += freeSpins;

            foreach (ISideExperience sideExperience in sideExperiences)
            {
                sideExperience.OnAddedFreeSpins(freeSpins);
            }
            lastSpinResult.freeSpins += freeSpins;
        }
        return lastSpinResult;
    }

    /// <summary>
    /// Subtracts without any lower bound. A value above the remaining count leaves CurrentFreeSpins
    /// negative, which hasFollowUpSpin treats the same as zero.
    /// </summary>
    public void decreaseFreeSpinsFromSpinResult(int freeSpins)
    {
        spinCounters.CurrentFreeSpins -= freeSpins;
        lastSpinResult.freeSpins -= freeSpins;
    }

    public IPayTable getPayTable
    {
        get { return paytable; }
    }

    public void enableReports(bool enableReports)
    {
        shouldReport = enableReports;
    }

    /// <summary>
    /// Computes bet * lines * (1 + tax), truncated to a long, using the configured number of lines.
    /// For example, 100 * 20 + 100 * 20 * 0.1 = 2200.
    /// </summary>
    public long getTotalBetWithFeatureTax(long bet)
    {
        return (long)(bet * (int)machineSettings.data.numberOfLines + bet * (int)machineSettings.data.numberOfLines * machineSettings.FEATURE_TAX_PERCENTAGE);
    }


    public void setCompositeActiveMachines(int[] activeMachinesIDs) 
    {
    }

    public void onMachineExit()
    {
        foreach (ISideExperience exp in sideExperiences)
        {
            exp.onMachineExit();
        }
    }

    public void onApplicationPause(bool isApplicationPaused)
    {
        foreach (ISideExperience exp in sideExperiences)
        {
            exp.onApplicationPause(isApplicationPaused);
        }
    }

    /// <summary>
    /// Scans in list order and stops at the first experience that asks for an average bet.
    /// </summary>
    public bool shouldUseAverageBetNextSpin()
    {
        foreach (ISideExperience exp in sideExperiences)
        {
            if(exp.shoudUseAverageBetNextSpin())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same scan as shouldUseAverageBetNextSpin, so both methods pick the same experience.
    /// Returns 0 when none asks.
    /// </summary>
    public long getAverageBetForNextSpin()
    {
        foreach (ISideExperience exp in sideExperiences)
        {
            if (exp.shoudUseAverageBetNextSpin())
            {
                return exp.getAverageBetForNextSpin();
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds the component only on the first call. Because it is added to sideExperiences, it then
    /// takes part in every later side-experience loop, after the experiences added before it.
    /// </summary>
    public void initBalanceTierComponent()
    {
        if (balanceTierComponent == null)
        {
            balanceTierComponent = new SpinServiceBalanceTierComponent(machineSettings, player.getBalanceTierSystemPremiumPercentage());
            sideExperiences.Add(balanceTierComponent);
        }
    }

    public SpinServiceBalanceTierComponent getBalanceTierComponent()
    {
        return balanceTierComponent;
    }
}
