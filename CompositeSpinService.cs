/*
 * Runs several slot machines as one. It builds one child spin service per entry in the composite
 * settings and passes configuration and player calls on to each of them. On each spin it asks the
 * side experiences which machine indices are active, spins only those, and merges their results
 * into a CompositeSpinResult. Balance and score are charged and credited only here, on the real
 * player. The child services get a SealedPlayer whose balance and score writers do nothing. Call
 * setPlayer before spin, gamble or initBalanceTierComponent, because all three use player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class CompositeSpinService : AbstractSpinService, ISpinService
{
    /// <summary>
    /// Child services are kept in the same order as MACHINE_SETTINGS_LIST, so a machine ID indexes
    /// both this list and that settings list.
    /// </summary>
    protected List<ISpinService> spinServicesList = new List<ISpinService>();

    protected CompositeSpinResult lastSpinResult;

    /// <summary>
    /// Holds indices into spinServicesList of the machines that spin. It starts as a one-element
    /// array holding 0 until a side experience replaces it in the constructor or in spin.
    /// </summary>
    private int[] activeMachinesIDs = new int[1];
    /// <summary>
    /// Snapshot of the active set taken in spin once the side experiences' before-calculation
    /// hooks have set it, so LastWinAmount still sums the machines that actually spun even if a
    /// side experience changes activeMachinesIDs after the spin.
    /// </summary>
    private int[] lastSpinActiveMachinesIDs = new int[1];
    /// <summary>
    /// Maps machine index to that machine's result for the current spin, and is handed to the
    /// merged result. Dictionary.Add throws on a repeated index, so the active set must not list a
    /// machine twice.
    /// </summary>
    private Dictionary<int, ISpinResult> spinServiceToResultDict = new Dictionary<int, ISpinResult>();

    private int _lineNumberScoreFactor;
    private float _premiumCoinScoreFactor;
    protected SpinCounters spinCounters;
    /// <summary>
    /// Receives the active machine IDs whenever updateActiveMachinesForView runs; when it is null,
    /// nothing is notified.
    /// </summary>
    public Action<int[]> onActiveMachinesChange;

    private SpinServiceBalanceTierComponent balanceTierComponent;

    public CompositeSpinService( MachineSettings settings, IMachineData machineData )
    {
        spinCounters = new SpinCounters();
        machineSettings = settings;
        // Must run before the loop over sideExperiences below, which reads each experience's
        // initial machine IDs.
        setSideExperiences();

        //Init spin services
        for( int i = 0; i < machineSettings.MACHINE_SETTINGS_LIST.Count; i++ )
        {
            ISpinService spinservice = getSpinService( machineSettings.MACHINE_SETTINGS_LIST[i], machineData );
            // Reports are turned off on every child, while runSpinEnd reports the merged spin.
            spinservice.enableReports( false );
            spinServicesList.Add( spinservice );
        }

        foreach( ISideExperience sideExp in sideExperiences )
        {
            var compositeSideExp = sideExp as ICompositeSideExperience;
            // Each side experience overwrites the active set, so with several of them the last one
            // wins; the view is notified after each one.
            activeMachinesIDs = compositeSideExp.getInitialStateMachineIDs();
            updateActiveMachinesForView();
        }
    }

    public void setOddsService( IOddsService oddsService )
    {
        //This is not used by the CompositeSpinService
    }

    /// <summary>
    /// Pairs odds services with child services by position (entry 0 goes to machine 0), so the list
    /// needs at least as many entries as there are machines.
    /// </summary>
    public void setOddsService( List<IOddsService> oddsServiceList )
    {
        int i = 0;
        foreach( ISpinService spinservice in spinServicesList )
        {
            spinservice.setOddsService( oddsServiceList[i] );
            i++;
        }
    }

    /// <summary>
    /// Setting this pushes the value to every child; the getter returns the stored value and does
    /// not read the children.
    /// </summary>
    public int lineNumberScoreFactor
    {
        get { return _lineNumberScoreFactor; }
        set
        {
            _lineNumberScoreFactor = value;
            foreach( ISpinService spinservice in spinServicesList )
            {
                spinservice.lineNumberScoreFactor = _lineNumberScoreFactor;
            }
        }
    }

    /// <summary>
    /// Works like lineNumberScoreFactor: the setter pushes the value to every child service.
    /// </summary>
    public float premiumCoinScoreFactor
    {
        get { return _premiumCoinScoreFactor; }
        set
        {
            _premiumCoinScoreFactor = value;
            foreach( ISpinService spinservice in spinServicesList )
            {
                spinservice.premiumCoinScoreFactor = _premiumCoinScoreFactor;
            }
        }
    }

    /// <summary>
    /// Subclasses may override this factory. CASCADE machines get a CascadingSpinService and every
    /// other type gets a plain SpinService.
    /// </summary>
    public virtual ISpinService getSpinService( MachineSettings settings, IMachineData data )
    {
        if( settings.MACHINE_TYPE == MachineType.CASCADE )
        {
            return new CascadingSpinService( settings, data );
        }
        else
        {
            return new SpinService( settings, data );
        }
    }

    public int getCurrentFreeSpins()
    {
        return spinCounters.CurrentFreeSpins;
    }

    /// <summary>
    /// Among active machines that want a follow-up, the last one in activeMachinesIDs sets the
    /// type. If none do but composite free spins remain, it reports SCATTER_SPIN. Example: active
    /// {0,2}, machine 0 NONE, machine 2 wants a follow-up, so the result is machine 2's type.
    /// </summary>
    public FOLLOW_UP_SPIN_TYPE hasFollowUpSpin()
    {
        FOLLOW_UP_SPIN_TYPE retType = FOLLOW_UP_SPIN_TYPE.NONE;

        foreach( int i in activeMachinesIDs )
        {
            if( spinServicesList[i].hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.NONE )
            {
                retType = spinServicesList[i].hasFollowUpSpin();
            }
        }

        if( retType == FOLLOW_UP_SPIN_TYPE.NONE &&
            spinCounters.CurrentFreeSpins > 0 )
        {
            retType = FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN;
        }

        return retType;
    }

    /// <summary>
    /// Sums only the children's own last wins, so side experience rewards added to the merged
    /// result are not included.
    /// </summary>
    public long LastWinAmount
    {
        get
        {
            long lastWinAmount = 0;
            foreach( int i in lastSpinActiveMachinesIDs )
            {
                lastWinAmount += spinServicesList[i].LastWinAmount;
            }
            return lastWinAmount;
        }
    }

    /// <summary>
    /// Children get the sealed wrapper, so only this class moves the player's money and score.
    /// </summary>
    public override void setPlayer( IPlayer basePlayer )
    {
        player = basePlayer;
        SealedPlayer sealedPlayer = new SealedPlayer( player );
        foreach( ISpinService spinservice in spinServicesList )
        {
            spinservice.setPlayer( sealedPlayer );
        }
    }

    public void addInitialSideExperienceData( ResultSet result )
    {
        foreach( ISpinService spinservice in spinServicesList )
        {
            spinservice.addInitialSideExperienceData( result );
        }
    }

    /// <summary>
    /// Result sets are matched to children by index, and a null entry leaves that machine without
    /// initial data. Composite side experiences then receive the whole set.
    /// </summary>
    public void addInitialSideExperienceData( CompositeResultSet compositeResultSet )
    {
        for( int i = 0; i < compositeResultSet.resultSets.Count; i++ )
        {
            if( compositeResultSet.resultSets[i] != null )
            {
                spinServicesList[i].addInitialSideExperienceData( compositeResultSet.resultSets[i] );
            }
        }

        foreach( ISideExperience sideExp in sideExperiences )
        {
            var compositeSideExp = sideExp as ICompositeSideExperience;
            if( compositeSideExp != null )
            {
                compositeSideExp.addSideExperienceInitialData( compositeResultSet );
            }
        }
    }

    /// <summary>
    /// Only the first child is asked, whatever dimensions are passed.
    /// </summary>
    public ResultSet getResultSet( int columns, int rows )
    {
        return spinServicesList[0].getResultSet( columns, rows );
    }

    /// <summary>
    /// Builds one result set per child, in child order, each sized by that machine's own table
    /// dimensions.
    /// </summary>
    public CompositeResultSet getResultSet( MachineSettings settings )
    {
        CompositeResultSet retSet = new CompositeResultSet();
        for( int i = 0; i < spinServicesList.Count; i++ )
        {
            retSet.resultSets.Add(
                spinServicesList[i].getResultSet(
                    settings.MACHINE_SETTINGS_LIST[i].GetMachineTableDimensions().numOfColumns,
                    settings.MACHINE_SETTINGS_LIST[i].GetMachineTableDimensions().numOfRows ) );
        }

        return retSet;
    }

    /// <summary>
    /// Lowers the counter and the stored result by the same amount. lastSpinResult is set only by
    /// spin, so this needs a prior spin.
    /// </summary>
    public void decreaseFreeSpinsFromSpinResult( int freeSpins )
    {
        spinCounters.CurrentFreeSpins -= freeSpins;
        lastSpinResult.freeSpins -= freeSpins;
    }

    /// <summary>
    /// A zero or negative count changes nothing and just returns the last result. A positive count
    /// raises the counter, notifies every side experience and updates the stored result.
    /// </summary>
    public ISpinResult addFreeSpinsToSpinResult( int freeSpins )
    {
        if( freeSpins > 0 )
        {
            spinCounters.CurrentFreeSpins += freeSpins;
            foreach( ISideExperience sideExp in sideExperiences )
            {
                sideExp.OnAddedFreeSpins( freeSpins );
            }
            lastSpinResult.freeSpins += freeSpins;
        }

        return lastSpinResult;
    }

    /// <summary>
    /// Returns the last result unchanged; the bonus score is not applied.
    /// </summary>
    public ISpinResult addBonusToSpinResult( int bonusScore )
    {
        return lastSpinResult;
    }

    /// <summary>
    /// Returns the last result unchanged; neither the catch nor the win is applied.
    /// </summary>
    public ISpinResult addFlyingSackToSpinResult( bool didCatchSack, long win )
    {
        return lastSpinResult;
    }

    public IPayTable getPayTable
    {
        get { return spinServicesList[0].getPayTable; }
    }

    /// <summary>
    /// Takes the bet first, then with probability odds pays bet × CONSTANT_GAMBLE_PAYOUT / odds,
    /// truncated to long. Example: odds 0.5, payout constant 1.0, bet 100 gives multiplier 2, so a
    /// win credits 200 after 100 was taken.
    /// </summary>
    public IGambleResult gamble( float odds, long bet )
    {
        IGambleResult retGamble = new GambleResult();

        double winMultiplier = machineSettings.CONSTANT_GAMBLE_PAYOUT / odds;

        retGamble.bet = bet;
        player.addBalance( -retGamble.bet );

        // Random.value lies in [0, 1], so odds of 0 never win.
        float random = UnityEngine.Random.value;

        if( random < odds )
        {
            //Win
            retGamble.winAmount = (long)( winMultiplier * bet );
            player.addBalance( retGamble.winAmount );
        }

        return retGamble;
    }

    public bool isFollowUpSpinScatter()
    {
        return ( hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN );
    }

    /// <summary>
    /// Runs one round in order. Side experiences pick the active machines and may change the bet,
    /// then active children spin. The merged result is charged or counted as free, side experience
    /// rewards and free spins are added, then score, level-up and winnings go to the player and the
    /// spin is reported.
    /// </summary>
    public ISpinResult spin( long bet, int lines, SpinOptions spinOptions )
    {
        bool isFreeSpin = false;

        bool experinceShouldBeAddedToPlayer = true;

        // The map is reused, so clearing it keeps the previous round's results out of this one.
        spinServiceToResultDict.Clear();

        foreach( ISideExperience sideExp in sideExperiences )
        {
            ( sideExp as ICompositeSideExperience ).beforeResultCalculation();
            // Every child is told each new active set, so the last side experience decides which
            // machines spin.
            activeMachinesIDs = ( sideExp as ICompositeSideExperience ).getActiveMachinesIDs();

            foreach( ISpinService spinservice in spinServicesList )
            {
                spinservice.setCompositeActiveMachines( activeMachinesIDs );
            }
        }

        // Captured once the side experiences have set the machines that spin this round.
        lastSpinActiveMachinesIDs = activeMachinesIDs;
        
        updateActiveMachinesForView();

        // Bet changes are collected from all side experiences. If exactly one asks, its bet is
        // used; if two or more ask, all are ignored with an error; if none ask, the caller's bet
        // stands.
        List<long> newBets = new List<long>();
        
        foreach( ISideExperience sideExp in sideExperiences )
        {
            if( sideExp.shouldChangeBet( bet, hasFollowUpSpin() ) )
            {
                newBets.Add( sideExp.getNewBet( bet ) );
            }
        }

        if( newBets.Count > 1 )
        {
            LogManager.sharedManager.LogError( "More than one side experience tried to change the bet, ignoring bet change" );
        }
        else if( newBets.Count == 1 )
        {
            bet = newBets[0];
        }

        // This is read after the active set is fixed. A SCATTER_SPIN that comes only from the
        // composite free spin counter still counts as a free round.
        FOLLOW_UP_SPIN_TYPE followUpSpinType = hasFollowUpSpin();

        isFreeSpin = ( followUpSpinType != FOLLOW_UP_SPIN_TYPE.NONE );

        bool executeNormalSpin = true;

        if( followUpSpinType != FOLLOW_UP_SPIN_TYPE.NONE )
        {
            // If some active child has its own follow-up, only those children spin this round. If
            // the follow-up comes only from the composite counter, no child has one, so every
            // active machine spins normally.
            bool anyFreeSpinCalculated = false;
            foreach( int i in activeMachinesIDs )
            {
                if( spinServicesList[i].hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.NONE )
                {
                    anyFreeSpinCalculated = true;
                    // Each child spins with its configured line count rather than the lines
                    // argument, and with no options.
                    spinServiceToResultDict.Add( i, spinServicesList[i].spin( bet, (int)machineSettings.MACHINE_SETTINGS_LIST[i].data.numberOfLines, null ) );
                }
            }

            if( anyFreeSpinCalculated )
            {
                executeNormalSpin = false;
            }
        }

        if( executeNormalSpin )
        {
            foreach( int i in activeMachinesIDs )
            {
                spinServiceToResultDict.Add( i, spinServicesList[i].spin( bet, (int)machineSettings.MACHINE_SETTINGS_LIST[i].data.numberOfLines, null ) );
            }
        }

        // The merged result gets a fresh ResultSet sized by the composite settings, and side
        // experiences read it later when deciding scatter rewards.
        CompositeSpinResult retSpin = new CompositeSpinResult( spinServiceToResultDict, machineSettings.data.currencyType, machineSettings.data.winThresholdConfiguration );
        retSpin.resultSet = new ResultSet( machineSettings.HEIGHT_CONFIGURATION, machineSettings.GetMachineTableDimensions() );
        // A free round uses up one composite free spin and charges nothing; a paid round takes the
        // merged total bet from the real player.
        if( isFreeSpin )
        {
            spinCounters.CurrentFreeSpins -= 1;
            isFreeSpin = true;
            retSpin.isFreeSpin = true;
        }
        else
        {
            player.addBalance( -retSpin.getTotalBet() );
        }

        // Each side experience sees the merged result, the bet used and the total bet, and may
        // replace the active set again. Its reward goes into both sideExperincesWins and
        // winAmount, so it is paid out with the winnings below.
        foreach( ISideExperience sideExp in sideExperiences )
        {
            ( sideExp as ICompositeSideExperience ).afterResultCalculation( retSpin, bet, retSpin.getTotalBet() );
            activeMachinesIDs = ( sideExp as ICompositeSideExperience ).getActiveMachinesIDs();
            long reward = sideExp.getReward();
            retSpin.sideExperincesWins += reward;
            retSpin.winAmount += reward;
        }

        // Only side experiences that can complete add their extra free spins. Once hasScatter is
        // true, later ones are not asked about the scatter.
        foreach( ISideExperience sideExp in sideExperiences )
        {
            //Check the side experience complete is handled
            if( sideExp.canCompleteExperience() )
            {
                retSpin.freeSpins += sideExp.GetAdditionalFreeSpins();
                //It is possible for early bonus to reward a scatter before the line based experience completes
                if( !retSpin.hasScatter )
                {
                    retSpin.hasScatter = sideExp.shouldRewardScatter( retSpin.resultSet );
                }
            }
        }

        // The result's full freeSpins count is added to the counter only when a scatter is
        // present.
        if( retSpin.hasScatter )
        {
            //in case the scatter was given from a side experiece (Early Bonus)
            //The side experience doesn't know about the free spins from scatter until now.
            spinCounters.CurrentFreeSpins += retSpin.freeSpins;
        }

        // Score and level-up are skipped on free rounds only when ADD_EXPERINCE_DURING_FREE_SPINS
        // is off.
        if( !machineSettings.ADD_EXPERINCE_DURING_FREE_SPINS )
        {
            if( isFreeSpin )
            {
                experinceShouldBeAddedToPlayer = false;
            }
        }

        if( experinceShouldBeAddedToPlayer ) //If the feature/setting allows for it add experience to player
        {
            long playerScore = retSpin.score;
            player.addScore( playerScore );
            // The check follows addScore so it sees the new score. The bonus is based on the level
            // read at this point.
            if( LevelComponent.shouldLevelUp( player ) )
            {
                retSpin.hasLevelUp = true;
                retSpin.levelUpAmount = LevelComponent.getLevelUpBonus( player.getLevel() );
            }
        }

        //Add win amount to player.
        player.addBalance( retSpin.winAmount );

        //if wee get here then the spin is done, keep the last spin result for reference.
        lastSpinResult = retSpin;

        // didSpinEnd returns true, so every spin is reported.
        if( didSpinEnd() )
        {
            runSpinEnd( lastSpinResult );
        }

        return retSpin;
    }

    /// <summary>
    /// Only this one side experience type is created from settings; the balance tier component can
    /// join later through initBalanceTierComponent.
    /// </summary>
    private void setSideExperiences()
    {
        if( machineSettings.data.sideExperiencesConfiguration.hasWildTunesSideExperience )
            sideExperiences.Add( new WildTunesCompositeSideExperience( machineSettings ) );
    }

    private void updateActiveMachinesForView()
    {
        if( onActiveMachinesChange != null )
        {
            onActiveMachinesChange( activeMachinesIDs );
        }
    }

    public void enableReports( bool enableReports )
    {

    }

    /// <summary>
    /// For each active machine, adds bet × lines plus that amount × FEATURE_TAX_PERCENTAGE,
    /// truncated once per machine. Example: bet 10, 20 lines, tax 0.1 gives 200 + 20 = 220, and two
    /// such machines give 440.
    /// </summary>
    public long getTotalBetWithFeatureTax( long bet )
    {
        long retTotal = 0;

        foreach( int i in activeMachinesIDs )
        {
            MachineSettings settings = machineSettings.MACHINE_SETTINGS_LIST[i];

            retTotal += (long)( bet * (int)settings.data.numberOfLines + ( bet * (int)settings.data.numberOfLines ) * settings.FEATURE_TAX_PERCENTAGE );
        }

        return retTotal;
    }

    /// <summary>
    /// Sends one analytics event for the merged spin; the premium amount stays 0 unless the balance
    /// tier component exists.
    /// </summary>
    private void runSpinEnd( CompositeSpinResult lastSpinResult )
    {
        //reports to be sent.
        //variables for reports.
        //balanceTierSystemCoinsGivenNextGame
        float balanceTierCoinsGivenAmount = 0f;
        if( balanceTierComponent != null )
        {
            balanceTierCoinsGivenAmount = balanceTierComponent.getAddedPremiumBalance();
        }

		AnalyticsManager.sharedManager().ReportSpin( 
			lastSpinResult.winAmount, 
			lastSpinResult.lines, 
			lastSpinResult.getReportTotalBetAmount(), //This equation is Not scalable, but since no composite games have composite bet amounts we are safe. 
			lastSpinResult.odds_id, 
			"spin", 
			player.getBalanceTier(), 
			balanceTierCoinsGivenAmount,
			"N/A", 
			lastSpinResult.getTotalBet() 
			);
    }

    private bool didSpinEnd()
    {
        return true;
    }

    public void setCompositeActiveMachines( int[] activeMachinesIDs )
    {
        //this spin writes to the player, doesn't allow outer writes
    }

    public void onMachineExit() { }

    public void onApplicationPause( bool isApplicationPaused ) { }

    /// <summary>
    /// Returns true as soon as any side experience asks to use the average bet.
    /// </summary>
    public bool shouldUseAverageBetNextSpin()
    {
        foreach( ISideExperience sideExp in sideExperiences )
        {
            if( sideExp.shoudUseAverageBetNextSpin() )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same list order as shouldUseAverageBetNextSpin, so it returns the first asking
    /// experience's average, or 0 when none asks.
    /// </summary>
    public long getAverageBetForNextSpin()
    {
        foreach( ISideExperience sideExp in sideExperiences )
        {
            if( sideExp.shoudUseAverageBetNextSpin() )
            {
                return sideExp.getAverageBetForNextSpin();
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads the player's premium percentage, so setPlayer must come first. Repeated calls keep the
    /// first component, so it joins sideExperiences only once.
    /// </summary>
    public void initBalanceTierComponent()
    {
        if( balanceTierComponent == null )
        {
            balanceTierComponent = new SpinServiceBalanceTierComponent( machineSettings, player.getBalanceTierSystemPremiumPercentage() );
            sideExperiences.Add( balanceTierComponent );
        }
    }

    public SpinServiceBalanceTierComponent getBalanceTierComponent()
    {
        return balanceTierComponent;
    }
}
