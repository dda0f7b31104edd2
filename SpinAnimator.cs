/*
 * Drives the reel spin animation for a slot machine with Go Kit tweens, or with a per-tick
 * coroutine when the bonanza spin style is enabled. Construct must run first: it sizes the
 * per-reel arrays to the column count and records each reel's resting top-symbol position.
 * animateSpin loads the result into the reel system, fills each reel's strip and starts either a
 * tween chain (ease-in, then continuous motion) or the bonanza stepping loop. When a reel's
 * continuous motion completes, or the player stops it early through StopReelAnimation, a
 * machine-type-specific stop sequence runs. Each finished reel sets its flag in
 * reelsEndMovementFlags, and once every flag is set the looped spin sound stops and onAnimationEnd
 * is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spin animator which tweens the reels using Go Kit.
/// </summary>
public class SpinAnimator : MonoBehaviour, MelriRia.ISpinAnimator
{

	/// <summary>
	/// When false, startFinalReelMovement skips the stop tweens for a reel and only calls the
	/// reel's onReelMovementStop, so that reel never reaches onReelFinishAnimation through this
	/// path.
	/// </summary>
	public bool gotSpinResults = true;
	
    // Reel System
    private MelriRia.ReelSystem reelSystem;

    // Cached Reels Starting Position
    private Vector3[] topSymbolsPosition;

    // Animation Sequence
    public GoTweenChain[] tweensForContinuousMovement;

    // Final Movement Sequence
    private GoTweenChain[] tweensForEndMovement;

    // Animation
    public event reelAnimationEndDelegate onReelAnimationEnded;


    /// <summary>
    /// Callback called when animation ends
    /// </summary>
	public System.Action onAnimationEnd { get; set; }

    /// <summary>
    /// Callback which will be called when a symbol stops on a reel
    /// Used for indiviual symbole animations in certain games
    /// </summary>
    public System.Action<Symbol> onSymbolStoppedOnReel { get; set; }

	// Flags
	private bool[] reelsEndMovementFlags;

	/// <summary>
	/// Set in animateSpin and cleared in animationEnd; CanStopReelAnimation refuses every reel
	/// while it is false.
	/// </summary>
	public bool f_isAnimatingSpin { get;  private set; }

	// Misc Tags
	private AudioSource reelSpinSound;

    /// <summary>
    /// Duration in seconds of the one-symbol SineIn ease-in that opens every continuous chain.
    /// </summary>
    private const float k_TOTAL_MOVEMENT_TIME_FOR_EASE_IN_TWEEN = 0.150f;

    /// <summary>
    /// Default seconds per symbol height, used when the configured reelSpinDurationPerSymbol falls
    /// outside the accepted range; it is also that range's upper bound.
    /// </summary>
    private const float k_MOVEMENT_TIME_FOR_A_SINGLE_SYMBOL_HEIGHT = 0.075f;

    /// <summary>
    /// Minimum amount of time required for a single symbol of a height 1 to 
    /// be covered in continuous movement
    /// </summary>
    private float n_TimeToCoverSingleSymbolLengthInContinuousMovement;

	/// <summary>
	/// Rows and columns of the visible grid; numOfColumns sets the size of every per-reel array.
	/// </summary>
	private MelriRia.MachineTableDimensions machineDimensions;
	private string resourceRequestTag;
	private bool hasReelSpinSound;
	private MelriRia.MachineType machineType;
	private SPIN_SPEED_SETTINGS e_speedSpin;	
	private MelriRia.MachineSettings machineSettings;
	/// <summary>
	/// The result shown before the current spin; shouldAnimateReel compares it with
	/// m_currentSpinResult to decide whether a reel spins at all.
	/// </summary>
	private ISpinResult m_previousSpinResult;
	private ISpinResult m_currentSpinResult;
	private bool shouldUseBonanzaSpinAnimation = false;
	/// <summary>
	/// Bonanza per-reel state, resized to numOfColumns in Construct.
	/// </summary>
	private float[] distanceToCover = new float[5];
	/// <summary>
	/// Current downward speed of each bonanza reel, reset to zero at the start of each spin and
	/// capped at the speed setting's maximum.
	/// </summary>
	private float[] m_rSpeed = new float[5];
	/// <summary>
	/// Position reached in the bonanza stop-easing array; the reel is finished when this equals
	/// STOP_ARRAY_NUM.
	/// </summary>
	private int[] m_StopIdx = new int[5];
	/// <summary>
	/// True while a bonanza reel is still accelerating; it becomes false once the reel passes
	/// distanceToCover, after which the reel moves by stop-array steps instead.
	/// </summary>
	private bool[] m_AddSpeed = new bool[5];

	/// <summary>
	/// Holds each reel's continuous-motion tween. It is sized from reelsList.Count, while the other
	/// arrays use numOfColumns.
	/// </summary>
	public GoTween[] m_ActiveReelTween;
	
	/// <summary>
	/// Must be called before any spin. The top-symbol positions read here are the rest positions
	/// that moveSymbolsToProperPosition later measures against, so the reels should be at rest when
	/// this runs.
	/// </summary>
	public void Construct (MelriRia.ReelSystem reelSystem,
		MelriRia.MachineSettings machineSettings) {
		
		// The machine tag is passed with every sound load so that resources resolve for this
		// machine.
		this.resourceRequestTag = machineSettings.MACHINE_TAG;
		this.machineDimensions = machineSettings.GetMachineTableDimensions ();
		this.hasReelSpinSound = machineSettings.HAS_REAL_SPIN_SOUND;
		this.machineType = machineSettings.MACHINE_TYPE;
		
		this.machineSettings = machineSettings;

		int numberOfReels = machineDimensions.numOfColumns;
        shouldUseBonanzaSpinAnimation = machineSettings.SpecialEffects.shouldUseBonanzaSpinAnimation;

		topSymbolsPosition = new Vector3[numberOfReels];
		tweensForContinuousMovement = new GoTweenChain[numberOfReels];
		tweensForEndMovement = new GoTweenChain[numberOfReels];
		reelsEndMovementFlags = new bool[numberOfReels];
		distanceToCover = new float[numberOfReels];
		m_rSpeed = new float[numberOfReels];
		m_StopIdx = new int[numberOfReels];
		m_AddSpeed = new bool[numberOfReels];
		this.reelSystem = reelSystem;		
		
		updateActualTopSymbolPosition ();
		resetFalgsForStopSpin ();
		
		f_isAnimatingSpin = false;
		e_speedSpin = SPIN_SPEED_SETTINGS.DEFAULT;
		 m_ActiveReelTween = new GoTween[reelSystem.reelsList.Count];

	}
	
	/// <summary>
	/// Unity runs the coroutine synchronously up to its first yield, and the reel loop in
	/// startSpinAnimation has no yield before it. So shouldAnimateReel still sees the old
	/// m_previousSpinResult, and the overwrite on the last line of this method takes effect only
	/// after all reels have been set up.
	/// </summary>
	public void animateSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
	{
		e_speedSpin = speed;
		// Loads the result before the coroutine fills the strips, so populateStrip has the new
		// symbols to place.
		this.reelSystem.loadSpin(spinResult);
		
		f_isAnimatingSpin = true;
		m_currentSpinResult = spinResult;

		StartCoroutine (startSpinAnimation ());
		
		m_previousSpinResult = spinResult;
	}
	
	/// <summary>
	/// Returns false whenever no spin is running, and otherwise returns true only while that reel's
	/// continuous chain is in the Running state.
	/// </summary>
	public bool CanStopReelAnimation(int reelIndex)
	{
		if (f_isAnimatingSpin) {
			return currentReelCanBeStopped (reelIndex);
		}
		
		return false;
	}

    public bool IsAnimatingSpin()
    {
        return f_isAnimatingSpin;
    }
	
	public int getStartingScatterBuildupReelIndex()
	{
		return reelSystem.getScatterBuildupStartingReel ();
	}
	
	/// <summary>
	/// Seeds the previous result from the initial result set only when none exists yet, so the
	/// first spin has something to compare reels against; later calls change nothing.
	/// </summary>
	public void handleInitialresultSetData (MelriRia.ResultSet resultSet)
	{
		if (m_previousSpinResult == null) {
			m_previousSpinResult = new SpinResult (resultSet);
		}
	}
	
	#region private methods
		
    /// <summary>
    /// Updates the actual top symbol position from game object.
    /// </summary>
	private void updateActualTopSymbolPosition()
	{
		// Reads the first symbol of each reel in world space; these positions serve as the reels'
		// reference rest positions.
		for ( int i = 0; i < topSymbolsPosition.Length; i++)
		{
			topSymbolsPosition[i] = reelSystem.reelsList[i].symbolList[0].gameObject.transform.position;
		}
	}
	
	private void resetFalgsForStopSpin()
	{
		for ( int i = 0; i < reelsEndMovementFlags.Length; i++)
		{
			resetReelFalgForStopSpin (i);
		}
	}
	
	private void resetReelFalgForStopSpin (int reelIndex)
	{
		reelsEndMovementFlags [reelIndex] = false;
	}
	
    /// <summary>
    /// Animation end callback
    /// </summary>
    private void animationEnd()
    {		
		// Cleared before the owner is notified, so code reacting to onAnimationEnd sees the spin
		// as finished.
		f_isAnimatingSpin = false;
		
		if (machineSettings.data.specialEffects.reelAnimationSettings.resetReelPositionOnSpinEnd) {
			reelSystem.ResetReelsPosition();
		}

		//pop larger symbols on end
		if (machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopInResult) {
			
			foreach (Reel reel in reelSystem.reelsList) {
				foreach (Symbol symbol in reel.symbolList) {
					foreach (OddsData.SYMBOLS symbolType in machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsIdentifiers) {
						if (symbol.dimensions.IsOfType (symbolType)) {
							// Oversized symbols are pushed along negative z by the configured
							// distance, which draws them in front of their neighbours.
							symbol.transform.position += new Vector3 (0f, 0f, -machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopDistance);
							// The break makes sure a symbol is moved at most once, even if it
							// matches several oversized identifiers.
							break;
						}
					}
				}
			}
		}
		
		// Called last, after position resets and pops, so listeners see the final layout.
		onAnimationEnd ();
    }
	
	private bool allReelsHaveFinishedAnimation()
	{
		// Returns true only when every reel's flag is set; with zero reels it returns true.
		bool hasAllReelsFinishedAnimation = true;
		
		for ( int i = 0; i < reelsEndMovementFlags.Length; i++)
		{
			if ( !reelsEndMovementFlags[i] )
			{
				hasAllReelsFinishedAnimation = false;
			}
		}
		
		return hasAllReelsFinishedAnimation;
	}

	/// <summary>
	/// Start spinning the reels
	/// </summary>
	private IEnumerator startSpinAnimation ()
	{
		// Records whether any reel needs to move, so the spin can still end when none does.
		bool isAnyReelAnimated = false;
		reelSystem.resetScatterBuildupStartingReel ();

		// Undoes the z pop from the previous spin's end before the reels move again.
		if (machineSettings.data.specialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopInResult) {
			reelSystem.ResetReelsPosition();
		}

		if ( hasReelSpinSound ) {
            reelSpinSound = MelriRia.SoundManager.sharedManager().PlayEffectLooped(ResourceManager.sharedManager.LoadSound ("reel_spin_sound", resourceRequestTag));
		}

		// Recomputed on every spin because it depends on the speed setting chosen in animateSpin.
		setTimeTakenForASingleSymbolLengthToBeCoveredInContinuousMovement();

		for ( int i = 0; i < tweensForContinuousMovement.Length; i++ ) {
			
			bool isReelNeedToAnimate = reelSystem.reelsList[i].shouldAnimateReel(i, m_previousSpinResult, m_currentSpinResult);

			// A reel that does not need to animate is marked finished at once and filled with zero
			// extra symbols, so it stays as it is and does not hold up
			// allReelsHaveFinishedAnimation.
			if ( !isReelNeedToAnimate ) {
				reelsEndMovementFlags[i] = true;
				reelSystem.populateStrip ( i, 0 );
			} else {

				if(shouldUseBonanzaSpinAnimation) {
                    reelSystem.reelsList[i].numOfPopulatedSymbols = MelriRia.BonanzaSpinAnimatorDefinitions.getNumOfPopulatedSymbol(e_speedSpin);
                    reelSystem.reelsList[i].populatedSymbolsStep = MelriRia.BonanzaSpinAnimatorDefinitions.getPopulateSymbolsStep(e_speedSpin);
                    // Extra symbols beyond the visible rows plus one. For example, 20 populated
                    // symbols on 3 rows gives 16.
                    int totalPopuldatedSymbols = reelSystem.getPopulatedSymbolsForReel(i) - (machineDimensions.numOfRows + 1);

                    // Target y for the accelerating phase. With the reel at y 0, a height of 1 and
                    // 16 extra symbols, this gives 0 - 1 * (16 + 2.5) = -18.5.
                    distanceToCover[i] = reelSystem.reelsList[i].transform.position.y - reelSystem.symbolHeightUnscaled * (totalPopuldatedSymbols + 2.5f);
                    m_rSpeed[i] = 0;
                    m_StopIdx[i] = 0;
                    m_AddSpeed[i] = true;
				}
				
				isAnyReelAnimated = true;
				
				// The reel is adjusted and its strip filled before its flag is cleared and its
				// motion starts, so the motion covers the full populated strip.
				reelSystem.reelsList[i].modifyReelBeforeAnimation( m_previousSpinResult, m_currentSpinResult );			
				reelSystem.populateStrip ( i, reelSystem.getPopulatedSymbolsForReel(i) );
				
				resetReelFalgForStopSpin (i);
				
				// In bonanza mode no continuous tween chain is built; startBonanzaSpinAnimation
				// moves the reels instead.
				if ( !shouldUseBonanzaSpinAnimation ) {
					tweenForContinuousReelMovement ( i );
				}
			}
		}

		if(shouldUseBonanzaSpinAnimation) {
			StartCoroutine(startBonanzaSpinAnimation());
		}

		// When nothing spins, the coroutine waits one frame before ending. This way onAnimationEnd
		// fires after animateSpin has returned, and the looped sound is stopped here because no
		// reel will ever reach onReelFinishAnimation.
		if ( !isAnyReelAnimated ) {
			yield return null;
			
			if ( hasReelSpinSound ) {
				MelriRia.SoundManager.sharedManager().StopEffectLooped(reelSpinSound);
			}
			
			animationEnd();
		}

		yield return null;
	}

	private IEnumerator startBonanzaSpinAnimation()
	{
		// Each pass steps every column once and then waits for the speed setting's interval; the
		// loop ends when the last reel sets its flag inside animateBonanzaReel.
		while(!allReelsHaveFinishedAnimation()) {
			for(int reel = 0; reel < machineDimensions.numOfColumns; reel++) {
				animateBonanzaReel(reel);
			}

			yield return new WaitForSeconds(MelriRia.BonanzaSpinAnimatorDefinitions.getTimeInterval(e_speedSpin));
		}
	}

	/// <summary>
	/// Builds a chain of the ease-in tween followed by the continuous tween. The continuous tween's
	/// completion handler leads into startFinalReelMovement.
	/// </summary>
	private void tweenForContinuousReelMovement ( int reelIndex ) {

		tweensForContinuousMovement[reelIndex] = new GoTweenChain();

		GoTween tween = setEaseInTweenForReel (reelIndex);
		tweensForContinuousMovement [reelIndex].append (tween);

		tween = setContinuousMotionForReel (reelIndex);
        // Only the continuous-motion tween is stored here, not the ease-in.
        m_ActiveReelTween[reelIndex] = tween;
		tweensForContinuousMovement [reelIndex].append (tween);
		
		tweensForContinuousMovement[reelIndex].play ();
	}
	
	private void setTimeTakenForASingleSymbolLengthToBeCoveredInContinuousMovement ()
	{
		float symbolSpeedInSecs;

		// Accepts values from 0.025 to 0.075 seconds per symbol and falls back to the default
		// otherwise. For example, 0.05 is kept, and QUICK halves it to 0.025.
		if ( machineSettings.data.reelSpinDurationPerSymbol < 0.025f || machineSettings.data.reelSpinDurationPerSymbol > k_MOVEMENT_TIME_FOR_A_SINGLE_SYMBOL_HEIGHT ) {
            MelriRia.LogManager.sharedManager.LogWarnning("reel symbol speed in milliseconds is higher or lower than usual, check machine settings, using default speed");
			symbolSpeedInSecs = k_MOVEMENT_TIME_FOR_A_SINGLE_SYMBOL_HEIGHT;
		} else {
			symbolSpeedInSecs = machineSettings.data.reelSpinDurationPerSymbol;
		}

		// QUICK halves the time per symbol, doubling reel speed; every other setting keeps the
		// base time.
		float fastSpinMultplier = e_speedSpin == SPIN_SPEED_SETTINGS.QUICK ? 0.5f : 1f;

		n_TimeToCoverSingleSymbolLengthInContinuousMovement = symbolSpeedInSecs * fastSpinMultplier;
	}

	private GoTween setEaseInTweenForReel ( int reelIndex )
	{
		// Moves the reel down by one unscaled symbol height, relative to where it is.
		PositionTweenProperty tweenPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, -reelSystem.symbolHeightUnscaled, 0f ),
			true, true
		);
		
		GoTweenConfig config = new GoTweenConfig ();
		config.addTweenProperty( tweenPosPro );
		config.setEaseType(GoEaseType.SineIn);
		
		GoTween tween = new GoTween( reelSystem.reelsList[reelIndex].transform, k_TOTAL_MOVEMENT_TIME_FOR_EASE_IN_TWEEN, config);
		
		return tween;
	}

	private GoTween setEaseInTweenForReelStart ( int reelIndex, int direction, float duration )
	{
		// Moves the reel by half an unscaled symbol height in the given direction, at a linear
		// rate, over the given duration.
		PositionTweenProperty tweenPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, direction * reelSystem.symbolHeightUnscaled / 2, 0f ),
			true, true
		);
		
		GoTweenConfig config = new GoTweenConfig ();
		config.addTweenProperty( tweenPosPro );
		config.setEaseType(GoEaseType.Linear);
		config.id = reelIndex;
		
		GoTween tween = new GoTween( reelSystem.reelsList[reelIndex].transform, duration, config);
		
		return tween;
	}
	
	private GoTween setContinuousMotionForReel ( int reelIndex)
	{
		// Symbols to scroll past, leaving the visible rows plus one. For example, 30 populated
		// symbols on 3 rows gives 26.
		int totalPopuldatedSymbols = reelSystem.getPopulatedSymbolsForReel(reelIndex) - (machineDimensions.numOfRows + 1);
		float yMovementPos =  reelSystem.symbolHeightUnscaled * totalPopuldatedSymbols;
		
		PositionTweenProperty tweenPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, -yMovementPos, 0f ),
			true, true
		);
		
		GoTweenConfig config = new GoTweenConfig ();
		config.addTweenProperty( tweenPosPro );

		config.id = reelIndex;
		
		GoTween tween;

		// Duration grows linearly with distance. For example, 26 symbols at 0.075 seconds each
		// gives 1.95 seconds.
		float reelAniTime = totalPopuldatedSymbols * n_TimeToCoverSingleSymbolLengthInContinuousMovement;

		tween = new GoTween( reelSystem.reelsList[reelIndex].transform, reelAniTime, config);

		// With motion blur on, the completion handler restores the normal colour and scale on
		// every strip symbol before starting the stop sequence.
		if ( machineSettings.SpecialEffects.reelAnimationSettings.motionBlur ) {
			tween.setOnCompleteHandler( (c) => {
				
				for ( int i = 0; i < reelSystem.reelsList[c.id].stripList.Count; i++ ) {
					reelSystem.reelsList[c.id].stripList[i].graphicsNode.color = new Color(1f, 1f, 1f, 1f);
					reelSystem.reelsList[c.id].stripList[i].graphicsNode.scale = Vector3.one;
				}
				
				// The captured reelIndex is used here, while the loops use the tween's id; both
				// come from the same index, set on the config.
				onReelContinuousAnimationEnd (reelIndex);
			});
		} else {
			tween.setOnCompleteHandler( (c) => { 
				onReelContinuousAnimationEnd (reelIndex);
			});
		}
		
		if ( machineSettings.SpecialEffects.reelAnimationSettings.motionBlur ) {
			// At the start of continuous motion, the strip symbols are tinted and stretched by 1.5
			// vertically; this lasts until the completion handler above resets them.
			tween.setOnBeginHandler ( (_t) => {
				
				for ( int i = 0; i < reelSystem.reelsList[_t.id].stripList.Count; i ++ ) {
					reelSystem.reelsList[_t.id].stripList[i].graphicsNode.color = new Color(0f, 0.5f, 1f, 1f);
					reelSystem.reelsList[_t.id].stripList[i].graphicsNode.scale = new Vector3(1f, 1.5f, 1f);		
				}
				 
			});
		}

		return tween;
	}
	
	private void onReelContinuousAnimationEnd (int reelIndex)
	{
			startFinalReelMovement (reelIndex);
	}
	
    /// <summary>
    /// Starts the final reel movement.
    /// </summary>
    /// <param name="reelIndex">Reel index.</param>
	private void startFinalReelMovement (int reelIndex)
	{
		// Video slots and composite machines get the drop-and-bounce stop, classic machines get
		// the drop-and-shake stop, and other types get no stop tween.
		if (gotSpinResults) {
			if ( machineType == MelriRia.MachineType.VIDEO_SLOTS || machineType == MelriRia.MachineType.COMPOSITE ) {
				stopNormalSpinAnimation ( reelIndex );
			} else if ( machineType == MelriRia.MachineType.CLASSIC ) {
				stopClassicalSpinAnimation ( reelIndex );
			}
		}

		// Called for every reel that reaches this point, whether or not a stop tween was started.
		reelSystem.reelsList[reelIndex].onReelMovementStop();
	}
	
    /// <summary>
    /// Animats the reel stop for normal spin.
    /// </summary>
    /// <param name="reelIndex">Reel index.</param>
    private void stopNormalSpinAnimation ( int reelIndex ) {

		// The stop chain drops the reel by the visible rows, settles it down and back up by
		// configured fractions of a symbol, and can add a shake. For example, with 3 rows and
		// 0.075 seconds per symbol, the drop takes 0.225 seconds.
		MelriRia.MachineTableDimensions tableDimensions = machineDimensions;
		
		tweensForEndMovement[reelIndex] = new GoTweenChain();
		
		//move the reel down and then up
		float goVerticalDownAmount = reelSystem.symbolHeightUnscaled *( tableDimensions.numOfRows );
		PositionTweenProperty tweenGoDownPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, -goVerticalDownAmount, 0f ),
			true, true
		);
		GoTweenConfig configGoDown = new GoTweenConfig ();
		configGoDown.addTweenProperty( tweenGoDownPosPro );
		configGoDown.id = reelIndex;

		//animate the reel back to its original position by a small factor	
		float backTweenHeightSymbolMultiplier = machineSettings.SpecialEffects.reelAnimationSettings.tweenDownSymbolLength;
		PositionTweenProperty tweenBackUpPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, -reelSystem.symbolHeightUnscaled * backTweenHeightSymbolMultiplier, 0f ),
			true, true
		);
		GoTweenConfig configBackUp = new GoTweenConfig ();
		configBackUp.addTweenProperty( tweenBackUpPosPro );
		configBackUp.setEaseType (GoEaseType.SineOut);
		configBackUp.id = reelIndex;

		//move reel up a small factor
		float upAmountSymbolSize = machineSettings.SpecialEffects.reelAnimationSettings.tweenUpSymbolLength;
		PositionTweenProperty tweenBackDownPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, reelSystem.symbolHeightUnscaled *   upAmountSymbolSize, 0f ),
			true, true
		);
		GoTweenConfig configBackDown = new GoTweenConfig ();
		configBackDown.addTweenProperty( tweenBackDownPosPro );
		configBackDown.id = reelIndex;

		Transform reelTransform = reelSystem.reelsList[reelIndex].transform;

		// The stop sound and the per-symbol callbacks run when the drop completes, before the
		// settle tweens play.
		GoTween tween1 = new GoTween( reelTransform,
		                            n_TimeToCoverSingleSymbolLengthInContinuousMovement * tableDimensions.numOfRows,
		                            configGoDown,
		                            (c) => {
			
										playReelStopSound();

	                                //Symbol animation callback
	                                if ( onSymbolStoppedOnReel != null){
	                                    

	                                    // The number of visible symbols for this reel is read per
	                                    // reel from reelLengths, so reels of different lengths
	                                    // report only their own symbols; c.id is the reel index
	                                    // set on the config.
	                                    int noOfRows = tableDimensions.reelLengths[ c.id ];
	                                    for ( int i = 0; i < noOfRows;i++){
	                                         Symbol symbolOnReel = reelSystem.reelsList[c.id].symbolList[i];
	                                         onSymbolStoppedOnReel(symbolOnReel);
	                                    }
	                                }
		                           });

		GoTween tween2 = new GoTween( reelTransform,
									 machineSettings.SpecialEffects.reelAnimationSettings.reelStopTweenPositionDownDuration,
		                             configBackUp);
	 
		GoTween tween3 = new GoTween( reelTransform,
		                            machineSettings.SpecialEffects.reelAnimationSettings.reelStopTweenPositionUpDuration,
		                            configBackDown);
		
		tweensForEndMovement[reelIndex].append(tween1);
		tweensForEndMovement[reelIndex].append(tween2);
		tweensForEndMovement[reelIndex].append(tween3);

		// Tracks which tween ends the chain, so that the reel-finished handler is attached to the
		// true last step whether or not the shake is appended.
		AbstractGoTween lastInSequence = tween3;
		

		//shakes the reels at the end

		if ( machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.shakeReelsOnStop == true ) {

			float downTweenDur = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.downTweenDuration;
			float symbolMultiplierDown = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.downTweenSymbolLength;
			// localPositionTo with the relative flag moves the reel by this offset rather than to
			// it.
			GoTween nudgeDownTween = reelTransform.localPositionTo ( downTweenDur, new Vector3(0, -reelSystem.symbolHeightUnscaled * symbolMultiplierDown, 0), true );
			nudgeDownTween.easeType = GoEaseType.QuadInOut;

			tweensForEndMovement[reelIndex].append( nudgeDownTween );

			float upTweenDur = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.upTweenDuration;
			float symbolMultiplierUp = machineSettings.SpecialEffects.reelAnimationSettings.shakeReelsConfiguration.upTweenSymbolLength;
			GoTween nudgeUpTween = reelTransform.localPositionTo ( 	0.05f, new Vector3(0, reelSystem.symbolHeightUnscaled*0.02f, 0), true );
			nudgeUpTween.easeType = GoEaseType.QuadInOut;

			tweensForEndMovement[reelIndex].append ( nudgeUpTween );
			nudgeUpTween.id = reelIndex;

			lastInSequence = nudgeUpTween;

		}

		//pop larger symbols
		if (machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopInResult) {
			// The oversized-symbol pop happens as the settle-down tween begins, so large symbols
			// come forward while the reel is still moving.
			tween2.setOnBeginHandler ( (_t) => {
				foreach (Symbol symbol in reelSystem.reelsList [_t.id].symbolList) {
					foreach (OddsData.SYMBOLS symbolType in machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsIdentifiers) {
						if (symbol.dimensions.IsOfType (symbolType)) {
							symbol.transform.position += new Vector3 (0f, 0f, -machineSettings.SpecialEffects.reelAnimationSettings.overSizedSymbolsConfig.overSizedSymbolsPopDistance);
							break;
						}
					}
				}
			});
		}

		//Animation End for the reel
		lastInSequence.setOnCompleteHandler ( (c) => {
			// Marks this reel as finished once its final visible tween has completed.
			onReelFinishAnimation ( c.id );
		});

		//small tween to reduce the chance of not being 100% at the end position during a stop

		PositionTweenProperty tweenCompletePosPro = new PositionTweenProperty (
			new Vector3 ( 0f, 0f, 0f ),
			true, true );
		
		GoTweenConfig failSafeConfig = new GoTweenConfig ();
		failSafeConfig.addTweenProperty( tweenCompletePosPro );
		failSafeConfig.id = reelIndex;
		
		// This tween lasts as long as the whole end chain but is added on its own with
		// Go.addTween, so it runs alongside the chain and not after it. Its completion resets the
		// strip and raises onReelAnimationEnded.
		GoTween tweenFailSafe = new GoTween( reelTransform,
		                                    tweensForEndMovement[reelIndex].duration,
		                                    failSafeConfig,
		                                    ( c ) => {
													reelSystem.reelsList[c.id].resetStrip();
													if (onReelAnimationEnded != null) {
														onReelAnimationEnded(c.id);
													}
		                               			 });
		
		tweensForEndMovement[reelIndex].play();
		Go.addTween (tweenFailSafe);
	}

    /// <summary>
    /// Animats the reel stop for classical spin.
    /// </summary>
    /// <param name="reelIndex">Reel index.</param>
    private void stopClassicalSpinAnimation ( int reelIndex ) {

		// Fixed length of the closing shake, in seconds.
		float shakeDurationInSecs = 0.200f;
		
		MelriRia.MachineTableDimensions tableDimensions = machineDimensions;
		
		tweensForEndMovement[reelIndex] = new GoTweenChain();
		
		// Drop time plus shake time. For example, 3 rows at 0.075 seconds plus 0.2 gives 0.425
		// seconds.
		float endingTimeOfReel = n_TimeToCoverSingleSymbolLengthInContinuousMovement * tableDimensions.numOfRows +  shakeDurationInSecs  ;
		//zero-movement timer until the reel ends
		PositionTweenProperty timerPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, 0f, 0f ),
			true, true
		);
		GoTweenConfig timerConfig = new GoTweenConfig ();
		timerConfig.addTweenProperty( timerPosPro );
		timerConfig.id = reelIndex;
		// A zero-distance tween used as a timer that ends with the drop-and-shake chain. It marks
		// the reel finished and then resets its strip.
		GoTween tween0 = new GoTween( reelSystem.reelsList[reelIndex].transform,
		                              endingTimeOfReel,
		                              timerConfig,
		                              ( c ) => {
										onReelFinishAnimation ( c.id );
										reelSystem.reelsList[c.id].resetStrip ();
		                               });

		//zero-movement timer that plays the stop sound when the drop ends
		GoTween tween1 = new GoTween( reelSystem.reelsList[reelIndex].transform,
		                               n_TimeToCoverSingleSymbolLengthInContinuousMovement * tableDimensions.numOfRows,
									  timerConfig,
									  ( c ) => {
											playReelStopSound();
									    });



		
		// Uses symbolHeight rather than symbolHeightUnscaled, so the drop distance is in scaled
		// units.
		PositionTweenProperty dropPosPro = new PositionTweenProperty (
			new Vector3 ( 0f, -reelSystem.symbolHeight*tableDimensions.numOfRows, 0f ),
			true, true
		);
		GoTweenConfig dropConfig = new GoTweenConfig ();
		dropConfig.addTweenProperty( dropPosPro );
		dropConfig.id = reelIndex;



		GoTween tween2 = new GoTween( reelSystem.reelsList[reelIndex].transform,
		                            n_TimeToCoverSingleSymbolLengthInContinuousMovement * tableDimensions.numOfRows,
		                            dropConfig, ( c ) => {});
		




	
		//shake effect
		GoTweenConfig configShake = new GoTweenConfig ();

		configShake.setEaseType (GoEaseType.Linear);
		
		// Shakes the reel's position by up to 5 units on y over the shake duration.
		ShakeTweenProperty shakeProp = new ShakeTweenProperty ( new Vector3(0f, 5f, 0f), GoShakeType.Position, 1, false);
		configShake.addTweenProperty( shakeProp );
		
		GoTween tween3 = new GoTween( reelSystem.reelsList[reelIndex].transform,
		                             shakeDurationInSecs,
		                             configShake );
		
		tweensForEndMovement[reelIndex].append(tween2);
		tweensForEndMovement[reelIndex].append(tween3);

		// The chain and both timers start together, which keeps the sound and finish timing in
		// line with the chain's drop and shake.
		tweensForEndMovement[reelIndex].play();
		Go.addTween( tween0 );
		Go.addTween( tween1 );
	}
	
    /// <summary>
    /// Start reel final movement completion so that it can stop
    /// </summary>
    /// <param name="reelIndex">Reel index.</param>
	private void onReelFinishAnimation ( int reelIndex )
	{
		// The flag is set before the check, so the reel that finishes last is the one that
		// triggers the end of the spin.
		reelsEndMovementFlags[reelIndex] = true;

		// The looped spin sound is stopped once every reel has finished.
		if ( allReelsHaveFinishedAnimation () && hasReelSpinSound ) {
            MelriRia.SoundManager.sharedManager().StopEffectLooped(reelSpinSound);
		}
		
		
		if ( allReelsHaveFinishedAnimation () ) {
			
			// On classic machines, any tweens still attached to the reel transforms are killed
			// before the spin is declared over.
			if (machineType == MelriRia.MachineType.CLASSIC) {
				foreach ( Reel reel in reelSystem.reelsList ) {
					Go.killAllTweensWithTarget ( reel.gameObject.transform );
				} 
			}
			
			animationEnd();
			
		}
	}

	private void resetAllStrips ()
	{
		foreach ( Reel reel in reelSystem.reelsList ) {
			reel.resetStrip ();
		}
	}

    /// <summary>
    /// Start reel stop animation for the specified index
    /// </summary>
    /// <param name="reelIndex">Index of reel that needs to be stopped.</param>
	public void StopReelAnimation(int reelIndex, int currentFirstVisibleSymbolOnReel)
	{
		// Stops a reel early only while its continuous chain is running. The order matters: the
		// motion is halted, the visible symbols are read, copied further down the strip, and then
		// the reel is slid to align with its rest position.
		if ( currentReelCanBeStopped (reelIndex) ) {

			stopCurrentReel (reelIndex);
			Symbol[] currentVisibleSymbols = captureCurrentSymbolsVisibleOnReel(reelIndex, currentFirstVisibleSymbolOnReel);
			insertVisibleSymbolsInProperPosition(reelIndex, currentVisibleSymbols);
			moveSymbolsToProperPosition (reelIndex, currentFirstVisibleSymbolOnReel);
		} else {
			return;
		}
	}
	
	private void moveSymbolsToProperPosition (int reelIndex, int currentFirstVisibleSymbolOnReel)
	{
		float reelStopTimeFactor;
		
		// Accepts values from 0.05 to 0.075 seconds per symbol here and falls back to the default
		// otherwise.
		if ( machineSettings.data.reelSpinDurationPerSymbol < 0.05f || machineSettings.data.reelSpinDurationPerSymbol > k_MOVEMENT_TIME_FOR_A_SINGLE_SYMBOL_HEIGHT ) {
			reelStopTimeFactor = k_MOVEMENT_TIME_FOR_A_SINGLE_SYMBOL_HEIGHT;
		} else {
			reelStopTimeFactor = machineSettings.data.reelSpinDurationPerSymbol;
		}

		Vector3 firstSymbolPos = reelSystem.reelsList[reelIndex].stripList[currentFirstVisibleSymbolOnReel].transform.position;
		// The distance between the first visible symbol and the stored rest position of this
		// reel's top symbol.
		float yDiff = Math.Abs(firstSymbolPos.y - topSymbolsPosition[reelIndex].y);

		Vector3 moveMent = new Vector3 ( 0, -yDiff, 0);
		
		PositionTweenProperty positonProperty = new PositionTweenProperty ( moveMent, true, true);
		
		GoTweenConfig config = new GoTweenConfig ();
		config.addTweenProperty(positonProperty);
		config.id = reelIndex;

		//time required for the distance to be covered
		float coverTime = (yDiff / reelSystem.symbolHeight) * reelStopTimeFactor;
		
		GoTween tween = new GoTween( reelSystem.reelsList[reelIndex].transform,
		                            coverTime, config,
		                            ( c ) => {
											// When the slide ends, the reel's continuous chain is
											// forced to completion.
											moveReelToEndOfContinuousMovement (reelIndex);
		                                });
		
		Go.addTween(tween);
	}

	private void stopCurrentReel(int reelIndex)
	{
		// The chain is paused first so it stops moving the reel before it is destroyed.
		tweensForContinuousMovement[reelIndex].pause ();
		tweensForContinuousMovement[reelIndex].destroy ();
	}

	private Symbol[] captureCurrentSymbolsVisibleOnReel(int reelIndex, int currentFirstVisibleSymbolOnReel)
	{
		// Reads the numOfRows consecutive strip entries starting at the first visible index, so
		// that index plus numOfRows must stay within stripList.
		Symbol[] currentVisibleSymbols = new Symbol[machineDimensions.numOfRows];
		
		for ( int symbolsVisibleCount = 0; symbolsVisibleCount < machineDimensions.numOfRows; symbolsVisibleCount++ ) {
			currentVisibleSymbols[symbolsVisibleCount] = reelSystem.reelsList[reelIndex].stripList[currentFirstVisibleSymbolOnReel + symbolsVisibleCount];
		}

		return currentVisibleSymbols;
	}

	private void moveReelToEndOfContinuousMovement (int reelIndex)
	{
		tweensForContinuousMovement[reelIndex].complete ();
	}

	private void insertVisibleSymbolsInProperPosition (int reelIndex, Symbol[] currentVisibleSymbols)
	{
		// Offset below the visible block, at least 1. For example, a tallest symbol of 1 gives
		// padding 1, and with 3 rows the targets are strip entries 4, 5 and 6; a tallest symbol of
		// 3 gives padding 2 and entries 5, 6 and 7.
		int padding = System.Math.Max ( machineSettings.HEIGHT_CONFIGURATION.getMaxSymbolHeight () - 1, 1 );

		for (int symbolIndex = 0; symbolIndex < currentVisibleSymbols.Length; symbolIndex++) {

			Symbol strip = reelSystem.reelsList[reelIndex].stripList[machineDimensions.numOfRows + symbolIndex + padding];
			Symbol visibleSymbol = currentVisibleSymbols[symbolIndex];

			int spriteIndex = visibleSymbol.symbolIndex;

			List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)spriteIndex, visibleSymbol.dimensions.itemIdentifier);
 
			// An animated symbol's object is moved to the target entry's x and y, keeping its own
			// z, so it stays with the sprite it mirrors.
			if (visibleSymbol.animatedSymbol != null && visibleSymbol.animatedSymbol.AnimationGameObject != null ) {
				visibleSymbol.animatedSymbol.AnimationGameObject.transform.position = new Vector3(strip.transform.position.x, strip.transform.position.y, visibleSymbol.animatedSymbol.AnimationGameObject.transform.position.z);
			}

			strip.setSymbol (spriteIndex, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
		}
	}

	private bool currentReelCanBeStopped ( int reelIndex )
	{
		// True only while the chain is in the Running state.
		return tweensForContinuousMovement[reelIndex].state == GoTweenState.Running;
	}

	private void playReelStopSound ()
	{
		// The stop sound is blocked for 0.2 seconds after each play at DEFAULT speed and for 0.1
		// seconds at other speeds, so reels stopping close together do not stack the sound.
		float nextReelMinDelayInSecs = !e_speedSpin.Equals(SPIN_SPEED_SETTINGS.DEFAULT) ? 0.1f : 0.2f;

        MelriRia.SoundManager.sharedManager().playEffectAndBlockForInterval(ResourceManager.sharedManager.LoadSound("reelstopsound1", resourceRequestTag), "stopReel", nextReelMinDelayInSecs);
	}

	/// <summary>
	/// One bonanza step for one reel: accelerate up to the maximum speed, move down until the
	/// target y is passed, then play the fixed stop-easing steps and finish.
	/// </summary>
	private void animateBonanzaReel(int reelIndex) {
		// Finished reels, including those that never spun, are skipped.
		if (reelsEndMovementFlags[reelIndex])
			return;

		// Speed rises by acceleration times the fixed interval each step. For example, an
		// acceleration of 100 with an interval of 0.02 adds 2 per step until the maximum is
		// reached.
		m_rSpeed[reelIndex] += MelriRia.BonanzaSpinAnimatorDefinitions.getReelAcceleration(e_speedSpin) * MelriRia.BonanzaSpinAnimatorDefinitions.TIME_INTERVAL;

		if (MelriRia.BonanzaSpinAnimatorDefinitions.getMaxReelSpeed(e_speedSpin) <= m_rSpeed[reelIndex]) {
			m_rSpeed[reelIndex] = MelriRia.BonanzaSpinAnimatorDefinitions.getMaxReelSpeed(e_speedSpin);
		}

		// Once every stop-easing step has been used, this branch finishes the reel, firing
		// onReelMovementStop, the per-symbol callbacks, the strip reset and onReelAnimationEnded
		// before marking it done.
		if (m_StopIdx[reelIndex] == MelriRia.BonanzaSpinAnimatorDefinitions.STOP_ARRAY_NUM) {

			reelSystem.reelsList[reelIndex].onReelMovementStop ();

			MelriRia.MachineTableDimensions tableDimensions = machineDimensions;

			//Symbol animation callback
			if (onSymbolStoppedOnReel != null) {

				int noOfRows = tableDimensions.reelLengths[reelIndex];
				for (int i = 0; i < noOfRows; i++) {
					Symbol symbolOnReel = reelSystem.reelsList [reelIndex].symbolList [i];
					onSymbolStoppedOnReel (symbolOnReel);
				}
			}

			reelSystem.reelsList[reelIndex].resetStrip ();

			if (onReelAnimationEnded != null) {
				onReelAnimationEnded (reelIndex);
			}

			onReelFinishAnimation(reelIndex);
			return;
		}

		float moveDistance;

		if ( m_AddSpeed[reelIndex] ) {
			moveDistance = m_rSpeed[reelIndex] * MelriRia.BonanzaSpinAnimatorDefinitions.TIME_INTERVAL;
		} else {
			// During easing, each step takes the next stop-array value scaled by the ease
			// multiplier and advances the index, so the number of steps is fixed whatever the
			// speed.
			moveDistance = MelriRia.BonanzaSpinAnimatorDefinitions.m_nStopArray[m_StopIdx[reelIndex]] * MelriRia.BonanzaSpinAnimatorDefinitions.m_EaseMultiplier;
			m_StopIdx[reelIndex]++;
		}

		Vector3 reelCurrentPos = reelSystem.reelsList[reelIndex].transform.position;

		// When the accelerating reel has gone past its target, it is snapped exactly to the target
		// and switched to easing, which removes any overshoot from the last large step.
		if( reelCurrentPos.y < distanceToCover[reelIndex] && m_AddSpeed[reelIndex] ) {

			reelSystem.reelsList[reelIndex].transform.position = new Vector3(
				reelSystem.reelsList[reelIndex].transform.position.x, distanceToCover[reelIndex], reelSystem.reelsList[reelIndex].transform.position.z);

			m_AddSpeed[reelIndex] = false;

		} else {

			// Otherwise the reel moves down by this step's distance in world space.
			Vector3 reelNextPos = reelSystem.reelsList[reelIndex].transform.position;
			reelNextPos = new Vector3 (reelNextPos.x, reelNextPos.y - moveDistance, reelNextPos.z);

			reelSystem.reelsList[reelIndex].transform.position = reelNextPos;
		}
	}

	#endregion
}
