/*
 * Drives a slot machine side feature that collects key symbols into a 48-unit progress bar and,
 * after line display, swaps the reel layout or runs a picking bonus behind animated gates.
 * DisplaySideExperience stores the caller's callback and starts displayRoutine. Before line
 * display it runs runSymbolCollectAnim and then runBarFill, which walks the Lara sprite along path
 * points through three 16-unit segments. After line display it runs handleResultData, which closes
 * the gates, changes the layout or runs the bonus, and reopens them. Bar progress carries over
 * between calls in previousCollectedAmount, which DisplayInitialState seeds. The callback always
 * receives the win value at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
    /// <summary>
    /// Implements ISideExperienceDisplayer as a scene component whose serialized references must
    /// all be assigned, since none of the methods null-check them; several interface members
    /// further down have empty bodies.
    /// </summary>
    public class WildTunesSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        /// <summary>
        /// Target states for a gate transition: REGULAR, TWO_MACHINES and FOUR_MACHINES pick a reel
        /// layout, while the two PICKING states run the bonus prefab and leave the current layout
        /// as it was.
        /// </summary>
        public enum eWildTunesDoorStates
        {
                REGULAR,
                TWO_MACHINES,
                FOUR_MACHINES,
                PICKING_REGULAR,
                PICKING_MULTIPLIER
        }
    
        /// <summary>
        /// Background/foreground pairs, one pair per layout; runDoorsAnimationWithState turns all
        /// six off and then turns on only the pair for the target state.
        /// </summary>
        [SerializeField] GameObject singleReelSystemBG;
        [SerializeField] GameObject singleReelSystemFG;
        [SerializeField] GameObject dualReelSystemBG;
        [SerializeField] GameObject dualReelSystemFG;
        [SerializeField] GameObject quadReelSystemBG;
        [SerializeField] GameObject quadReelSystemFG;

        /// <summary>
        /// World-space anchors that reelSystems entries are moved onto when a layout is applied.
        /// </summary>
        [SerializeField] GameObject singleMachinePositioniningObject;
        [SerializeField] GameObject dualUpperPositioningObject;
        [SerializeField] GameObject dualLowerPositioningObject;
        [SerializeField] GameObject quadUpperLeftPositioningObject;
        [SerializeField] GameObject quadUpperRightPositioningObject;
        [SerializeField] GameObject quadLowerLeftPositioningObject;
        [SerializeField] GameObject quadLowerRightPositioningObject;

        /// <summary>
        /// Each gate moves 700 local units relative to where it is: inward in closeGate and back
        /// out in openGate, so every close must be matched by one open or the gates drift.
        /// </summary>
        [SerializeField] GameObject leftGate;
        [SerializeField] GameObject rightGate;
        [SerializeField] GameObject background;
        [SerializeField] GameObject bonusSymbol;

        /// <summary>
        /// Sprites assigned either to bonusSymbol or to the chosen slot of bonusesSprites,
        /// according to the target state.
        /// </summary>
        [SerializeField] Sprite twoMachinesSymbol;
        [SerializeField] Sprite fourMachinesSymbol;
        [SerializeField] Sprite pickingBonusSymbol;
        [SerializeField] Sprite multiplierBonusSymbol;

        [SerializeField] ParticleSystem smokeScreenOne;
        [SerializeField] ParticleSystem smokeScreenTwo;

        /// <summary>
        /// Indexes 0 to 4 are used directly, so the list needs at least five entries: 0 is the
        /// single layout, 1 and 3 the dual layout, and 1 to 4 the quad layout.
        /// </summary>
        [SerializeField] List<GameObject> reelSystems;

        [SerializeField] GameObject bonusPrefab;

        /// <summary>
        /// The bar's walk points: A→B covers fill 0–16, C→D covers 16–32, and E→F or E→Final covers
        /// 32–48; G and Final are end points at 48, and Z is where Lara is placed while the
        /// completion screen shows.
        /// </summary>
        [SerializeField] GameObject pathPosA;
        [SerializeField] GameObject pathPosB;
        [SerializeField] GameObject pathPosC;
        [SerializeField] GameObject pathPosD;
        [SerializeField] GameObject pathPosE;
        [SerializeField] GameObject pathPosF;
        [SerializeField] GameObject pathPosG;
        [SerializeField] GameObject pathPosZ;
        [SerializeField] GameObject pathPosFinal;

        /// <summary>
        /// Only the x of this transform is set in the instant placements; the tweened walks move it
        /// to the full path point position.
        /// </summary>
        [SerializeField] GameObject Lara;//sprite
        [SerializeField] tk2dSpriteAnimator laraAnimator;
        [SerializeField] ParticleSystem torchOne;
        [SerializeField] ParticleSystem torchTwo;
        [SerializeField] GameObject barObject;
        [SerializeField] GameObject barCompleteScreen;

        /// <summary>
        /// Only one of the three backgrounds is meant to be opaque at a time; which one follows
        /// numberOfFills, and the others are kept at alpha 0.
        /// </summary>
        [SerializeField] SpriteRenderer barBackgroundA;
        [SerializeField] SpriteRenderer barBackgroundB;
        [SerializeField] SpriteRenderer barBackgroundC;
        
        [SerializeField] SpriteRenderer spinnerOne;
        [SerializeField] SpriteRenderer spinnerTwo;
        [SerializeField] ParticleSystem glowOne;
        [SerializeField] ParticleSystem glowTwo;

        [SerializeField] GameObject randomChoiceScreen;
        /// <summary>
        /// These three arrays are parallel, and chosenButton indexes all of them.
        /// </summary>
        [SerializeField] tk2dUIItem[] buttons;
        [SerializeField] SpriteRenderer[] buttonsSprites;
        [SerializeField] SpriteRenderer[] bonusesSprites;

        [SerializeField] GameObject keyHolder;
        [SerializeField] GameObject keyParticleObject;
        [SerializeField] GameObject centerOfScreenObject;
        [SerializeField] GameObject lockWrapper;

        [SerializeField] SpriteRenderer tooltip;
        [SerializeField] tk2dUIItem barButton;

        [SerializeField] AudioClip regularBarCompleteSound;
        [SerializeField] AudioClip finalBarCompleteSound;
        [SerializeField] AudioClip gateCloseSound;
        [SerializeField] AudioClip gateOpenSound;
        [SerializeField] AudioClip torchLightSound;
        [SerializeField] AudioClip bonusSymbolRevealSound;
        [SerializeField] AudioClip symbolCollectSound;

        /// <summary>
        /// Null until the tooltip has been shown once; DisplaySideExperienceOnSpinStart uses it
        /// only as a "tooltip was ever shown" check.
        /// </summary>
        private GoTweenChain toolTipChain;

        /// <summary>
        /// Shared between runChoiceRoutine, which waits while waitingChoice is true, and
        /// onChoiceMade, which records the index and clears the flag.
        /// </summary>
        private bool waitingChoice = false;
        private int chosenButton = -1;

        /// <summary>
        /// Bar fill from the last processed result, compared against the 16 and 32 boundaries to
        /// choose the animation branch; it is set back to 0 once it reaches 48, so a new bar starts
        /// in the first segment.
        /// </summary>
        private int previousCollectedAmount = 0;

        private System.Action<long> onDisplayComplete;

        /// <summary>
        /// Handles kept so that a newer bar update can stop an earlier fill animation or pending
        /// idle switch before starting its own.
        /// </summary>
        private Coroutine activeBarRoutine;
        private Coroutine backToIdleRoutine;

        /// <summary>
        /// Cleared at the start of each bar update so that an older pending returnToIdleAfterDelay
        /// does not switch Lara to idle in the middle of a newer walk.
        /// </summary>
        private bool shouldReturnToIdle = false;

        /// <summary>
        /// True while the two or four reel layout is active, and reset to false when the REGULAR
        /// layout is applied.
        /// </summary>
        private bool shouldDisableStopSpinVal = false;

        /// <summary>
        /// Subscribes the tooltip toggle and every choice button once, on load; onChoiceMade finds
        /// which button fired by comparing references.
        /// </summary>
        void Awake()
        {
            this.barButton.OnClick += this.onBarClick;

            for (int i = 0; i < this.buttons.Length; i++)
            {
                this.buttons[i].OnClickUIItem += this.onChoiceMade;
            }
        }

        /// <summary>
        /// Kills the running fade-in, 7 s hold and fade-out chain first, so the 0.3 s fade to
        /// transparent is not overridden by the chain's own fade-in.
        /// </summary>
        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            if (this.toolTipChain != null)
            {
                Go.killAllTweensWithTarget(this.tooltip);
                Go.addTween(GoKitExtensions.Fade(this.tooltip, 0.3f, 0));
            }
        }

        /// <summary>
        /// Killing earlier tweens on the tooltip makes a repeated click restart the sequence: fade
        /// in over 0.3 s, hold 7 s, fade out over 0.3 s, about 7.6 s in all.
        /// </summary>
        private void onBarClick()
        {
            Go.killAllTweensWithTarget(this.tooltip);

            this.toolTipChain = new GoTweenChain();

            GoTweenFlow fadeInFlow = new GoTweenFlow();
            GoTween fadeInTween = GoKitExtensions.Fade(this.tooltip, 0.3f, 1);

            GoTweenFlow fadeOutFlow = new GoTweenFlow();
            GoTween fadeOutTween = GoKitExtensions.Fade(this.tooltip, 0.3f, 0);

            fadeInFlow.insert(0, fadeInTween);
            fadeOutFlow.insert(0, fadeOutTween);
            
            this.toolTipChain.append(fadeInFlow).appendDelay(7).append(fadeOutFlow);
            this.toolTipChain.play();
        }

        private void OnDestroy()
        {
            Go.killAllTweensWithTarget(this.tooltip);
        }

        /// <summary>
        /// The cast runs only after the win type check passes, because &amp;&amp; short-circuits.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE 
                && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.WILD_TUNES_WIN)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaving the machine never prompts about lost bar progress.
        /// </summary>
        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        public void OnMachineExit()
        {
        }

        /// <summary>
        /// No stage data is provided for any context.
        /// </summary>
        public IStageData getStageDataByContext(MachineStageDataContext context)
        {
            return null;
        }

        /// <summary>
        /// Assigned from outside; no method here reads it, and the completion screen in
        /// runBarFinishedSequence is instantiated directly instead.
        /// </summary>
        public System.Action<UnityEngine.GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        /// <summary>
        /// Has no setter and is not assigned anywhere here, so it holds the default false.
        /// </summary>
        public bool shouldDisableQuickSpin { get; }
      
        public bool shouldDisableStopSpin
        {
                get
                {
                        return this.shouldDisableStopSpinVal;
                }
        }

        /// <summary>
        /// A second call before the first routine finishes replaces onDisplayComplete, so the first
        /// routine's callback would then go to the new caller.
        /// </summary>
        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd)
        {
            this.onDisplayComplete = onWinEnd;
            this.StartCoroutine(this.displayRoutine(win));
        }

        /// <summary>
        /// Picks a phase from winPos: BEFORE_LINE_DISPLAY runs the key collection and bar fill, and
        /// AFTER_LINE_DISPLAY runs the gate transitions; the callback fires at the end even for
        /// wins that match neither.
        /// </summary>
        private IEnumerator displayRoutine(IWin win)
        {
            long winValue = 0L;
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE
                && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.WILD_TUNES_WIN)
            {
                WildTunesSideExperienceWin wildTunesWin = (WildTunesSideExperienceWin)win;

                // Collection runs only if at least one symbol has shouldAnimate set, but once it
                // runs, every entry in symbolData gets animated.
                if (wildTunesWin.symbolData != null && wildTunesWin.symbolData.Count > 0 
                    && wildTunesWin.winPos == SideExperienceWinPosition.BEFORE_LINE_DISPLAY 
                    && this.hasSymbolsToAnimate(wildTunesWin.symbolData))
                {
                    yield return this.StartCoroutine(this.runSymbolCollectAnim(wildTunesWin));
                }

                if (wildTunesWin.SideExperienceResultData != null && wildTunesWin.SideExperienceResultData.Count > 0
                    && wildTunesWin.winPos == SideExperienceWinPosition.AFTER_LINE_DISPLAY)
                {
                    // Results are handled one after another, and winValue is overwritten on each,
                    // so the last Wild Tunes result's additionalWinValue is the one reported.
                    foreach (ISideExperienceResultData resultData in wildTunesWin.SideExperienceResultData)
                    {
                        if (resultData.type == SideExperienceDataType.WILD_TUNES_EXPERIENCE)
                        {
                            WildTunesCompositeSideExperienceResultData data = (WildTunesCompositeSideExperienceResultData)resultData;
                            yield return this.StartCoroutine(this.handleResultData(data));
                            winValue = data.additionalWinValue;
                        }
                    }
                }
            }

            this.onDisplayComplete(winValue);
        }

        /// <summary>
        /// The loop is synchronous, so every symbol's pulse and 1.5 s flight start on the same
        /// frame. Each key flies from its symbol through the screen centre to keyHolder at z −3, in
        /// front of the reels. The bar fill starts at once, without waiting for the flights.
        /// </summary>
        private IEnumerator runSymbolCollectAnim(WildTunesSideExperienceWin win)
        {
            List<tk2dSprite> keysSprites = new List<tk2dSprite>();
            foreach (WildTunesCompositeSideExperienceSymbolData data in win.symbolData)
            {
                GoTweenChain chainScale = new GoTweenChain();
                // The particle is spawned with a rotation of 1 degree on each axis, 3 units nearer
                // the camera than the symbol.
                GameObject flyingParticle = Instantiate(keyParticleObject, data.symbol.transform.position + new Vector3(0, 0, -3), Quaternion.Euler(Vector3.one));

                // The symbol shrinks to 0.8 over 0.2 s and returns to full size over 0.1 s.
                chainScale.append(GoKitTweenExtensions.scaleTo(data.symbol.transform, 0.2f, new Vector3(.8f, .8f, 1)));
                chainScale.append(GoKitTweenExtensions.scaleTo(data.symbol.transform, 0.1f, Vector3.one));

                chainScale.play();

                Vector3[] path = new Vector3[] { flyingParticle.transform.position, centerOfScreenObject.transform.position + new Vector3(0, 0, -3), keyHolder.gameObject.transform.position + new Vector3(0, 0, -3) };

                // The list is complete before any 1.5 s flight ends, so the first completion
                // handler hides every key sprite, not only its own.
                keysSprites.Add(flyingParticle.GetComponentInChildren<tk2dSprite>());

                var tween = Go.to(flyingParticle.transform, 1.5f, new GoTweenConfig().positionPath(new GoSpline(path)));
                tween.setOnCompleteHandler((AbstractGoTween t) =>
                {
                    foreach (tk2dSprite sprite in keysSprites)
                    {
                        sprite.gameObject.SetActive(false);
                    }
                    // Each particle object is destroyed 1 s after its own flight ends, even though
                    // its sprite was hidden earlier.
                    Destroy(flyingParticle, 1.0f);
                });

                Go.addTween(tween);
            }

            // The collect sound plays once per call, not once per symbol.
            SoundManager.sharedManager().playEffect(this.symbolCollectSound, null);

            // The 1.5 s delay matches the flight time, so the lock shakes 5 degrees around z as
            // the keys arrive.
            GoTweenChain chainDelayShake = new GoTweenChain();
            chainDelayShake.appendDelay(1.5f).append(GoKitTweenExtensions.shake(this.lockWrapper.transform, 0.5f, new Vector3(0, 0, 5), GoShakeType.Eulers, 1, true));
            chainDelayShake.play();

            yield return this.StartCoroutine(this.runBarFill(win.SideExperienceResultData));
        }

        /// <summary>
        /// Stops at the first entry with shouldAnimate set; an empty list returns false.
        /// </summary>
        private bool hasSymbolsToAnimate(List<WildTunesCompositeSideExperienceSymbolData> symbolData)
        {
            foreach (WildTunesCompositeSideExperienceSymbolData symbol in symbolData)
            {
                if(symbol.shouldAnimate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The flags are checked in a fixed priority order, so only the first one that is true
        /// runs; if none is set, nothing happens.
        /// </summary>
        private IEnumerator handleResultData(WildTunesCompositeSideExperienceResultData data)
        {
            if (data.setOneSystem)
            {
                yield return this.StartCoroutine(this.runDoorsAnimationWithState(eWildTunesDoorStates.REGULAR, data));
            }

            else if (data.setTwoSystems)
            {
                yield return this.StartCoroutine(this.runDoorsAnimationWithState(eWildTunesDoorStates.TWO_MACHINES, data));
            }

            else if (data.setFourSystems)
            {
                yield return this.StartCoroutine(this.runDoorsAnimationWithState(eWildTunesDoorStates.FOUR_MACHINES, data));
            }

            else if (data.setRegularPickingBonus)
            {
                yield return this.StartCoroutine(this.runDoorsAnimationWithState(eWildTunesDoorStates.PICKING_REGULAR, data));
            }

            else if (data.setMultiplierPickingBonus)
            {
                yield return this.StartCoroutine(this.runDoorsAnimationWithState(eWildTunesDoorStates.PICKING_MULTIPLIER, data));
            }
        }

        /// <summary>
        /// Every path closes the gate once and opens it once per close, which keeps the relative
        /// gate moves balanced.
        /// </summary>
        private IEnumerator runDoorsAnimationWithState(eWildTunesDoorStates stateToTransitionTo, WildTunesCompositeSideExperienceResultData data)
        {
            yield return this.StartCoroutine(this.closeGate(stateToTransitionTo, data.isRandomBonus));

            if (stateToTransitionTo == eWildTunesDoorStates.PICKING_MULTIPLIER
                || stateToTransitionTo == eWildTunesDoorStates.PICKING_REGULAR)
            {
                // The bonus is parented to this object and is destroyed only after the gates close
                // again, so its removal happens out of view.
                GameObject bonusInstance = Instantiate(this.bonusPrefab);
                bonusInstance.transform.parent = this.transform;

                GoldenTreasureBonus bonusScript = bonusInstance.GetComponentInChildren<GoldenTreasureBonus>();

                bool isBonusRunning = true;
                // setMultiplierPickingBonus also drives the title and the bonus mode, so
                // PICKING_REGULAR passes false to both.
                bonusScript.setTitle(data.setMultiplierPickingBonus);
                yield return this.StartCoroutine(this.openGate(stateToTransitionTo));
                bonusScript.startBonus(data.setMultiplierPickingBonus, () =>
                {
                    isBonusRunning = false;
                }, data.pickingBonusResults, data.bonusMultiplier, data.averageBet);

                // Polls once per frame until the bonus's completion callback clears the local
                // flag.
                while (isBonusRunning)
                {
                    yield return new WaitForEndOfFrame();
                }

                // Closing with REGULAR here also calls resetBar and shows the bar again, and it
                // never offers a random choice; the reopen that follows uses the picking state, so
                // the layout and the music are left unchanged.
                yield return this.StartCoroutine(this.closeGate(eWildTunesDoorStates.REGULAR, false));
                Destroy(bonusInstance);
                yield return this.StartCoroutine(this.openGate(stateToTransitionTo));
                yield break;
            }

            // Every pair is turned off first, so exactly one pair is on after the switch.
            this.dualReelSystemBG.SetActive(false);
            this.dualReelSystemFG.SetActive(false);
            this.quadReelSystemBG.SetActive(false);
            this.quadReelSystemFG.SetActive(false);
            this.singleReelSystemBG.SetActive(false);
            this.singleReelSystemFG.SetActive(false);

            // Only the three layout states get here, because the picking states return earlier.
            switch (stateToTransitionTo)
            {
                case eWildTunesDoorStates.REGULAR:
                    this.shouldDisableStopSpinVal = false;

                    this.singleReelSystemBG.SetActive(true);
                    this.singleReelSystemFG.SetActive(true);

                    // The unused reel systems are moved to world position (0, 0, 50) instead of
                    // being deactivated.
                    this.reelSystems[0].transform.position = this.singleMachinePositioniningObject.transform.position;
                    for (int i = 1; i < this.reelSystems.Count; i++)
                    {
                        this.reelSystems[i].transform.position = new Vector3(0, 0, 50);
                    }

                    break;

                case eWildTunesDoorStates.TWO_MACHINES:
                    this.shouldDisableStopSpinVal = true;

                    this.dualReelSystemBG.SetActive(true);
                    this.dualReelSystemFG.SetActive(true);

                    // Two-machine layout: system 1 goes to the upper anchor and system 3 to the
                    // lower, while 0, 2 and 4 are moved to (0, 0, 50).
                    this.reelSystems[0].transform.position = new Vector3(0, 0, 50);
                    this.reelSystems[1].transform.position = this.dualUpperPositioningObject.transform.position;
                    this.reelSystems[2].transform.position = new Vector3(0, 0, 50);
                    this.reelSystems[3].transform.position = this.dualLowerPositioningObject.transform.position;
                    this.reelSystems[4].transform.position = new Vector3(0, 0, 50);

                    break;

                case eWildTunesDoorStates.FOUR_MACHINES:
                    this.shouldDisableStopSpinVal = true;

                    this.quadReelSystemBG.SetActive(true);
                    this.quadReelSystemFG.SetActive(true);

                    // Four-machine layout: systems 1 to 4 fill the four quadrants and system 0 is
                    // moved to (0, 0, 50).
                    this.reelSystems[0].transform.position = new Vector3(0, 0, 50);
                    this.reelSystems[1].transform.position = this.quadUpperLeftPositioningObject.transform.position;
                    this.reelSystems[2].transform.position = this.quadUpperRightPositioningObject.transform.position;
                    this.reelSystems[3].transform.position = this.quadLowerLeftPositioningObject.transform.position;
                    this.reelSystems[4].transform.position = this.quadLowerRightPositioningObject.transform.position;

                    break;
            }

            yield return this.StartCoroutine(this.openGate(stateToTransitionTo));
        }

        /// <summary>
        /// Timeline: the shake and the 1.8 s gate slide start together, smoke begins at 1.7 s and
        /// stops at 3.1 s, and then the reveal follows. The reveal is either the player's choice
        /// screen or a fixed bonus symbol pulse with a 2 s hold.
        /// </summary>
        private IEnumerator closeGate(eWildTunesDoorStates stateToTransitionTo, bool shouldRandom)
        {
            SoundManager.sharedManager().playEffect(this.gateCloseSound, null);

            Go.addTween(GoKitTweenExtensions.shake(this.background.transform, 1.7f, new Vector3(5, 5, 0), GoShakeType.Position, 1, false));
            Go.addTween(GoKitTweenExtensions.localPositionTo(this.leftGate.transform, 1.8f, new Vector3(700, 0, 0), true));
            Go.addTween(GoKitTweenExtensions.localPositionTo(this.rightGate.transform, 1.8f, new Vector3(-700, 0, 0), true));

            yield return new WaitForSeconds(1.7f);

            this.smokeScreenOne.Play();
            this.smokeScreenTwo.Play();

            yield return new WaitForSeconds(1.4f);

            this.smokeScreenOne.Stop();
            this.smokeScreenTwo.Stop();

            //Turn on the bonus symbol

            this.glowOne.Stop();
            // The glows that goldPileRoutine leaves playing are stopped and cleared here, behind
            // the closed gates.
            this.glowOne.Clear();

            this.glowTwo.Stop();
            this.glowTwo.Clear();

            if (shouldRandom)
            {
                yield return this.StartCoroutine(this.runChoiceRoutine(stateToTransitionTo));
            }

            else
            {
                // bonusSymbol is scaled to (0, 0, 1) by openGate, so setting its sprite here shows
                // nothing until the pulse below scales it up.
                SpriteRenderer bonusSymbolRenderer = this.bonusSymbol.GetComponent<SpriteRenderer>();

                switch(stateToTransitionTo)
                {
                    // REGULAR only resets the bar and shows it, with no symbol reveal and no 2 s
                    // hold.
                    case eWildTunesDoorStates.REGULAR:
                        this.resetBar();

                        this.barObject.SetActive(true);
                        
                        break;

                    case eWildTunesDoorStates.TWO_MACHINES:

                        bonusSymbolRenderer.sprite = this.twoMachinesSymbol;
                        this.barObject.SetActive(false);

                        break;

                    case eWildTunesDoorStates.FOUR_MACHINES:

                        bonusSymbolRenderer.sprite = this.fourMachinesSymbol;
                        this.barObject.SetActive(false);

                        break;

                    case eWildTunesDoorStates.PICKING_REGULAR:

                        bonusSymbolRenderer.sprite = this.pickingBonusSymbol;
                        this.barObject.SetActive(false);

                        break;

                    case eWildTunesDoorStates.PICKING_MULTIPLIER:

                        bonusSymbolRenderer.sprite = this.multiplierBonusSymbol;
                        this.barObject.SetActive(false);

                        break;
                }

                if (stateToTransitionTo != eWildTunesDoorStates.REGULAR)
                {
                    GoTweenChain scaleChain = new GoTweenChain();
                    // The symbol grows from its current scale to 1.1 over 0.5 s and settles at 1.0
                    // over 0.1 s; after a previous openGate that current scale is zero, so it pops
                    // in.
                    scaleChain.append(GoKitTweenExtensions.scaleTo(this.bonusSymbol.transform, 0.5f, new Vector3(1.1f, 1.1f, 1)));
                    scaleChain.append(GoKitTweenExtensions.scaleTo(this.bonusSymbol.transform, 0.1f, new Vector3(1f, 1f, 1)));
                    scaleChain.play();

                    SoundManager.sharedManager().playEffect(this.bonusSymbolRevealSound, null);

                    yield return new WaitForSeconds(2.0f);
                }
            }
        }

        /// <summary>
        /// The switch has no REGULAR case, so a REGULAR choice leaves the chosen slot's sprite as
        /// it was; barObject is hidden for every other state.
        /// </summary>
        private IEnumerator runChoiceRoutine(eWildTunesDoorStates stateToTransitionTo)
        {
            foreach (tk2dUIItem button in this.buttons)
            {
                button.enabled = true;
            }

            // The pop-in to 1.1 and then 1.0 takes 0.3 s + 0.1 s, which is the 0.4 s waited below.
            GoTweenChain chain = new GoTweenChain();
            chain.append(GoKitTweenExtensions.scaleTo(this.randomChoiceScreen.transform, 0.3f, new Vector3(1.1f, 1.1f, 1)));
            chain.append(GoKitTweenExtensions.scaleTo(this.randomChoiceScreen.transform, 0.1f, new Vector3(1f, 1f, 1)));

            chain.play();

            // Set before the 0.4 s pop-in, so a choice made during it is kept; the reveal starts
            // once the pop-in has finished.
            this.waitingChoice = true;
            yield return new WaitForSeconds(0.4f);

            while (this.waitingChoice)
            {
                yield return new WaitForEndOfFrame();
            }

            switch (stateToTransitionTo)
            {
                case eWildTunesDoorStates.TWO_MACHINES:
                    // If onChoiceMade was passed an item not found in buttons, chosenButton keeps
                    // its previous value, which starts at −1.
                    this.bonusesSprites[this.chosenButton].sprite = this.twoMachinesSymbol;
                    this.barObject.SetActive(false);
                    break;

                case eWildTunesDoorStates.FOUR_MACHINES:
                    this.bonusesSprites[this.chosenButton].sprite = this.fourMachinesSymbol;
                    this.barObject.SetActive(false);
                    break;

                case eWildTunesDoorStates.PICKING_REGULAR:
                    this.bonusesSprites[this.chosenButton].sprite = this.pickingBonusSymbol;
                    this.barObject.SetActive(false);
                    break;

                case eWildTunesDoorStates.PICKING_MULTIPLIER:
                    this.bonusesSprites[this.chosenButton].sprite = this.multiplierBonusSymbol;
                    this.barObject.SetActive(false);
                    break;
            }

            // Only the chosen button's sprite fades to transparent over 0.75 s; the 1.5 s wait
            // keeps the result on screen before the whole screen fades over 0.5 s.
            Go.addTween(GoKitExtensions.Fade(this.buttonsSprites[this.chosenButton], 0.75f, 0f));
            yield return new WaitForSeconds(1.5f);

            Tools.fadeOutRecursively(this.randomChoiceScreen.transform, 0.5f, 0.0f);
            yield return new WaitForSeconds(0.5f);
            // The screen is collapsed to scale (0, 0, 1) before the second fadeOutRecursively
            // call, so that call runs while nothing is visible, and the next pop-in starts from
            // zero scale.
            this.randomChoiceScreen.transform.localScale = new Vector3(0, 0, 1);
            Tools.fadeOutRecursively(this.randomChoiceScreen.transform, 0.1f, 1);

            // Button sprites go back to opaque white so the next choice starts with every button
            // covering its slot.
            foreach (SpriteRenderer sprite in this.buttonsSprites)
            {
                sprite.color = Color.white;
            }
        }

        /// <summary>
        /// Disables every button, records the index of the one that matches item by reference, and
        /// releases the wait in runChoiceRoutine; the flag is cleared even if no match is found.
        /// </summary>
        private void onChoiceMade(tk2dUIItem item)
        {
            for (int i = 0; i < this.buttons.Length; i++)
            {
                this.buttons[i].enabled = false;
                if (this.buttons[i] == item)
                {
                    this.chosenButton = i;
                }
            }

            this.waitingChoice = false;
        }

        /// <summary>
        /// Puts the bar back to its empty first-fill look: torches stopped and cleared, only
        /// background A opaque, and Lara at pathPosA's x with her y and z kept.
        /// previousCollectedAmount is not changed here.
        /// </summary>
        private void resetBar()
        {
            this.torchOne.Stop();
            this.torchTwo.Stop();

            this.torchOne.Clear();
            this.torchTwo.Clear();

            this.barBackgroundA.color = Color.white;

            this.barBackgroundB.color = new Color(1f, 1f, 1f, 0f);
            this.barBackgroundC.color = new Color(1f, 1f, 1f, 0f);

            this.Lara.transform.position = new Vector3(this.pathPosA.transform.position.x, this.Lara.transform.position.y, this.Lara.transform.position.z);
       }

        /// <summary>
        /// Timeline: bonusSymbol fades over 1 s, the gates open over 1.8 s, and a 1.2 s tail
        /// follows, about 4 s in all. For REGULAR the spin sound is stopped and then reloaded by
        /// MACHINE_TAG after the 1 s wait. For two or four machines the scatter music and spin
        /// sound start once the gates are open.
        /// </summary>
        private IEnumerator openGate(eWildTunesDoorStates stateToTransitionTo)
        {
            GoTween fadeTween = GoKitExtensions.Fade(this.bonusSymbol.GetComponent<SpriteRenderer>(), 1.0f, 0f);
            fadeTween.setOnCompleteHandler((AbstractGoTween t) =>
            {
                // After the fade the symbol is hidden by zero scale and its colour is restored to
                // opaque, so the next pulse in closeGate shows it at full alpha.
                this.bonusSymbol.transform.localScale = new Vector3(0, 0, 1);
                this.bonusSymbol.GetComponent<SpriteRenderer>().color = Color.white;
            });

            Go.addTween(fadeTween);

            if (stateToTransitionTo == eWildTunesDoorStates.REGULAR)
            {
                SoundManager.sharedManager().stopSpinSound(1f);
            }

            yield return new WaitForSeconds(1.0f);

            if (stateToTransitionTo == eWildTunesDoorStates.REGULAR)
            {
                // Reads MACHINE_TAG from a MachineSettings component on the root transform; if the
                // root has none, GetComponent returns null and the property access fails.
                SoundManager.sharedManager().LoadSpinSound(this.transform.root.transform.GetComponent<MachineSettings>().MACHINE_TAG, "spin_sound");
            }

            SoundManager.sharedManager().playEffect(this.gateOpenSound, null);
            Go.addTween(GoKitTweenExtensions.shake(this.background.transform, 1.7f, new Vector3(5, 5, 0), GoShakeType.Position, 1, false));

            Go.addTween(GoKitTweenExtensions.localPositionTo(this.leftGate.transform, 1.8f, new Vector3(-700f, 0, 0), true));
            Go.addTween(GoKitTweenExtensions.localPositionTo(this.rightGate.transform, 1.8f, new Vector3(700f, 0, 0), true));
            yield return new WaitForSeconds(1.8f);
            if (stateToTransitionTo == eWildTunesDoorStates.TWO_MACHINES
                || stateToTransitionTo == eWildTunesDoorStates.FOUR_MACHINES)
            {
                SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("scatter_spin_sound", this.transform.root.transform.GetComponent<MachineSettings>().MACHINE_TAG));
                SoundManager.sharedManager().playSpinSound();
            }
            yield return new WaitForSeconds(1.2f);
        }

        /// <summary>
        /// Each Wild Tunes result cancels the previous walk and pending idle switch before starting
        /// its own, then waits for the walk only when a 16 or 32 boundary is crossed. Crossing a
        /// boundary runs the 3 s torch sequence, while a plain walk is a 1 s tween that needs no
        /// wait. For example, 10→20 waits, but 20→25 does not.
        /// </summary>
        private IEnumerator runBarFill(List<ISideExperienceResultData> sideExperienceResultData)
        {
            foreach (ISideExperienceResultData data in sideExperienceResultData)
            {
                if (data.type == SideExperienceDataType.WILD_TUNES_EXPERIENCE)
                {
                    WildTunesCompositeSideExperienceResultData wildTunesData = (WildTunesCompositeSideExperienceResultData)data;

                    // Decided before previousCollectedAmount changes: a fill of 48 or more leads
                    // to the completion handling below instead of the delayed idle switch.
                    bool shouldDelay = wildTunesData.barCurrentFill >= 48;

                    this.shouldReturnToIdle = false;

                    if (this.activeBarRoutine != null)
                    {
                        this.StopCoroutine(this.activeBarRoutine);
                    }

                    if (this.backToIdleRoutine != null)
                    {
                        this.StopCoroutine(this.backToIdleRoutine);
                    }

                    this.activeBarRoutine = this.StartCoroutine(this.runBarFillAnimation(wildTunesData));

                    if ((this.previousCollectedAmount < 16
                        && wildTunesData.barCurrentFill >= 16)
                        || (this.previousCollectedAmount < 32
                        && wildTunesData.barCurrentFill >= 32))
                    {
                        yield return this.activeBarRoutine;
                    }

                    this.shouldReturnToIdle = true;

                    if (shouldDelay)
                    {

                        // After the third fill only the gold pile plays, and Lara stays at
                        // pathPosFinal; after the first or second fill the completion screen runs
                        // and Lara walks back to pathPosA.
                        if (wildTunesData.numberOfFills == 3)
                        {
                            yield return this.StartCoroutine(this.goldPileRoutine());
                        }

                        if (wildTunesData.numberOfFills == 1
                            || wildTunesData.numberOfFills == 2)
                        {
                            yield return this.StartCoroutine(this.runBarFinishedSequence(wildTunesData));
                        }
                    }

                    else
                    {
                        // Not awaited: the walk tween takes 1 s, so the idle switch lands as it
                        // ends, unless a newer update clears shouldReturnToIdle or stops this
                        // routine first.
                        this.backToIdleRoutine = this.StartCoroutine(returnToIdleAfterDelay(1.0f));
                    }

                    // A full bar wraps to 0, so a result of 48 followed by one of 5 is treated as
                    // a fresh first segment.
                    this.previousCollectedAmount = wildTunesData.barCurrentFill;

                    if (this.previousCollectedAmount >= 48)
                    {
                        this.previousCollectedAmount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the flag only after the delay, so a newer bar update that clears it in the
        /// meantime cancels the switch.
        /// </summary>
        private IEnumerator returnToIdleAfterDelay(float delay)
        {
            yield return new WaitForSeconds(delay);

            if (this.shouldReturnToIdle)
            {
                this.laraAnimator.Play("idle");
            }
        }

        /// <summary>
        /// The branch comes from the previous fill's segment, and the target x from the new fill.
        /// Each segment maps 16 units onto the distance between its two path points. For example,
        /// 4→8 walks to A + 8/16 of A→B. With 10→20 Lara walks to B, lights torch one at 1.3 s, and
        /// ends at C + 4/16 of C→D.
        /// </summary>
        private IEnumerator runBarFillAnimation(WildTunesCompositeSideExperienceResultData data)
        {

            // If the new fill jumps two boundaries, for example 10→40, this branch lights only
            // torch one, and the offset of (40 − 16)/16 = 1.5 segment widths places Lara past D.
            if (this.previousCollectedAmount < 16)
            {
                if (data.barCurrentFill >= 16)
                {
                    float additionalDistanceToMoveLara = 0;

                    if (data.barCurrentFill > 16)
                    {
                        float segmentWidth = this.pathPosD.transform.position.x - this.pathPosC.transform.position.x;
                        additionalDistanceToMoveLara = ((data.barCurrentFill - 16) * (segmentWidth / 16f));
                    }

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosB.transform.position));
                    this.laraAnimator.Play("walk");

                    yield return new WaitForSeconds(1.0f);

                    this.laraAnimator.Play("light_torch");

                    yield return new WaitForSeconds(0.3f);

                    SoundManager.sharedManager().playEffect(this.torchLightSound, null);

                    this.torchOne.Play();

                    yield return new WaitForSeconds(0.7f);

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosC.transform.position + new Vector3(additionalDistanceToMoveLara, 0, 0)));
                    this.laraAnimator.Play("walk");

                    yield return new WaitForSeconds(1.0f);
                }

                else
                {
                    float xOffset = 0;

                    xOffset = (this.pathPosB.transform.position.x - this.pathPosA.transform.position.x);
                    xOffset = (data.barCurrentFill * (xOffset / 16f));

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosA.transform.position + new Vector3(xOffset, 0, 0)));
                    this.laraAnimator.Play("walk");
                }
            }

            else if (this.previousCollectedAmount < 32)
            {
                if (data.barCurrentFill >= 32)
                {
                    float additionalDistanceToMoveLara = 0;

                    if (data.barCurrentFill > 32)
                    {
                        // The third segment ends at pathPosFinal when numberOfFills is 2, and at
                        // pathPosF otherwise; the 32–48 branches and DisplayInitialState use the
                        // same split.
                        if (data.numberOfFills == 2)
                        {
                            float segmentWidth = this.pathPosFinal.transform.position.x - this.pathPosE.transform.position.x;
                            additionalDistanceToMoveLara = ((data.barCurrentFill - 32) * (segmentWidth / 16f));
                        }

                        else
                        {
                            float segmentWidth = this.pathPosF.transform.position.x - this.pathPosE.transform.position.x;
                            additionalDistanceToMoveLara = ((data.barCurrentFill - 32) * (segmentWidth / 16f));
                        }
                    }
                    
                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosD.transform.position));
                    this.laraAnimator.Play("walk");

                    yield return new WaitForSeconds(1.0f);

                    this.laraAnimator.Play("light_torch");

                    yield return new WaitForSeconds(0.3f);

                    SoundManager.sharedManager().playEffect(this.torchLightSound, null);

                    this.torchTwo.Play();

                    yield return new WaitForSeconds(0.7f);

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosE.transform.position + new Vector3(additionalDistanceToMoveLara, 0, 0)));
                    this.laraAnimator.Play("walk");

                    yield return new WaitForSeconds(1.0f);
                }

                else
                {
                    float xOffset = 0;
                    
                    xOffset = (this.pathPosD.transform.position.x - this.pathPosC.transform.position.x);
                    xOffset = (((float)data.barCurrentFill - 16) * (xOffset / 16f));

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosC.transform.position + new Vector3(xOffset, 0, 0)));
                    this.laraAnimator.Play("walk");
                }
            }

            else
            {
                if (data.barCurrentFill >= 48)
                {
                    // At a full bar the end point depends on numberOfFills: pathPosFinal for 3,
                    // pathPosG for any other value.
                    if (data.numberOfFills == 3)
                    {
                        Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosFinal.transform.position));
                    }

                    else
                    {
                        Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosG.transform.position));
                    }

                    this.laraAnimator.Play("walk");
                }

                else
                {
                    float xOffset = 0;

                    if (data.numberOfFills == 2)
                    {
                        xOffset = (this.pathPosFinal.transform.position.x - this.pathPosE.transform.position.x);
                        xOffset = ((data.barCurrentFill - 32) * (xOffset / 16f));
                    }

                    else
                    {
                        xOffset = (this.pathPosF.transform.position.x - this.pathPosE.transform.position.x);
                        xOffset = ((data.barCurrentFill - 32) * (xOffset / 16f));
                    }

                    Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosE.transform.position + new Vector3(xOffset, 0, 0)));
                    this.laraAnimator.Play("walk");
                }
            }
        }

        /// <summary>
        /// The 1 s wait lets the walk to the bar end finish first. Lara is then moved instantly to
        /// pathPosZ while the screen shows, and after it closes she walks back to pathPosA and
        /// turns idle.
        /// </summary>
        private IEnumerator runBarFinishedSequence(WildTunesCompositeSideExperienceResultData data)
        {
            yield return new WaitForSeconds(1.0f);

            bool wasScreenClosed = false;

            GameObject barFinish = Instantiate(this.barCompleteScreen);

            Screen barFinishScreenComponent = barFinish.GetComponent<Screen>();

            SoundManager.sharedManager().stopSpinSound();
            SoundManager.sharedManager().playEffect(this.regularBarCompleteSound, null);
            barFinish.GetComponent<WildTunesBarCompleteScreen>().runWin(data.numberOfFills, data.additionalWinValue);

            this.Lara.transform.position = new Vector3(this.pathPosZ.transform.position.x, this.Lara.transform.position.y, this.Lara.transform.position.z);
            this.torchOne.Stop();
            this.torchTwo.Stop();

            // Cross-fades over 1 s to the next background: A→B after fill 1, B→C after fill 2, and
            // C→A for any other count.
            if (data.numberOfFills == 1)
            {
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundA, 1f, 0f));
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundB, 1f, 1f));
            }

            else if (data.numberOfFills == 2)
            {
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundB, 1f, 0f));
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundC, 1f, 1f));
            }

            else
            {
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundC, 1f, 0f));
                Go.addTween(GoKitExtensions.Fade(this.barBackgroundA, 1f, 1f));
            }

            // Subscribed after runWin has already been called; the loop below then polls each
            // frame until the screen reports it closed.
            barFinishScreenComponent.onClose +=
                (Screen screen) =>
                {
                    wasScreenClosed = true;
                };

            while (!wasScreenClosed)
            {
                yield return new WaitForEndOfFrame();
            }

            Go.addTween(GoKitTweenExtensions.positionTo(this.Lara.transform, 1f, this.pathPosA.transform.position));
            this.laraAnimator.Play("walk");

            yield return new WaitForSeconds(1f);

            this.laraAnimator.Play("idle");
        }

        /// <summary>
        /// The 1 s wait matches the final walk. The glows keep playing after this returns and are
        /// stopped only in the next closeGate.
        /// </summary>
        private IEnumerator goldPileRoutine()
        {
            yield return new WaitForSeconds(1f);
            this.glowOne.Play();
            this.glowTwo.Play();

            SoundManager.sharedManager().stopSpinSound();
            SoundManager.sharedManager().playEffect(this.finalBarCompleteSound, null);

            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Restores the bar when a machine loads: it shows the tooltip through a simulated click
        /// and seeds previousCollectedAmount. It then picks the background from numberOfFills,
        /// where values other than 0, 1 and 2 leave the colours unchanged, and places Lara and the
        /// torches by segment. For example, fill 24 with 0 fills lights torch one and puts Lara at
        /// the midpoint of C→D.
        /// </summary>
        public void DisplayInitialState(CompositeResultSet compResultSet)
        {
            this.barButton.SimulateClick();

            foreach (ISideExperienceResultData resultData in compResultSet.GetSideExperiencesResultData())
            {
                if (resultData.type == SideExperienceDataType.WILD_TUNES_EXPERIENCE)
                {
                    WildTunesCompositeSideExperienceResultData data = (WildTunesCompositeSideExperienceResultData)resultData;
                    this.previousCollectedAmount = data.barCurrentFill;
                    switch (data.numberOfFills)
                    {
                        case 0:
                            this.barBackgroundA.color = Color.white;

                            this.barBackgroundB.color = new Color(1f, 1f, 1f, 0f);
                            this.barBackgroundC.color = new Color(1f, 1f, 1f, 0f);
                            break;

                        case 1:
                            this.barBackgroundB.color = Color.white;

                            this.barBackgroundA.color = new Color(1f, 1f, 1f, 0f);
                            this.barBackgroundC.color = new Color(1f, 1f, 1f, 0f);
                            break;

                        case 2:
                            this.barBackgroundC.color = Color.white;

                            this.barBackgroundB.color = new Color(1f, 1f, 1f, 0f);
                            this.barBackgroundA.color = new Color(1f, 1f, 1f, 0f);
                            break;
                    }

                    // A fill of 48 or more matches none of these ranges, so Lara's position and
                    // the torches are left untouched.
                    if (data.barCurrentFill < 16)
                    {
                        float segmentWidth = (this.pathPosB.transform.position.x - this.pathPosA.transform.position.x);
                        this.Lara.transform.position = new Vector3(this.pathPosA.transform.position.x + ((segmentWidth / 16f) * data.barCurrentFill), this.Lara.transform.position.y, this.Lara.transform.position.z);
                    }

                    else if (data.barCurrentFill >= 16 && data.barCurrentFill < 32)
                    {
                        this.torchOne.Play();
                        float segmentWidth = (this.pathPosD.transform.position.x - this.pathPosC.transform.position.x);
                        this.Lara.transform.position = new Vector3(this.pathPosC.transform.position.x + ((segmentWidth / 16f) * (data.barCurrentFill - 16)), this.Lara.transform.position.y, this.Lara.transform.position.z);
                    }

                    else if (data.barCurrentFill >= 32 && data.barCurrentFill < 48)
                    {
                        this.torchOne.Play();
                        this.torchTwo.Play();
                        if (data.numberOfFills == 2)
                        {
                            float segmentWidth = (this.pathPosFinal.transform.position.x - this.pathPosE.transform.position.x);
                            this.Lara.transform.position = new Vector3(this.pathPosE.transform.position.x + ((segmentWidth / 16f) * (data.barCurrentFill - 32)), this.Lara.transform.position.y, this.Lara.transform.position.z);
                        }

                        else
                        {
                            float segmentWidth = (this.pathPosF.transform.position.x - this.pathPosE.transform.position.x);
                            this.Lara.transform.position = new Vector3(this.pathPosE.transform.position.x + ((segmentWidth / 16f) * (data.barCurrentFill - 32)), this.Lara.transform.position.y, this.Lara.transform.position.z);
                        }

                        // Only the 32–48 range sets the idle animation.
                        this.laraAnimator.Play("idle");
                    }
                }
            }
        }

        /// <summary>
        /// This member and every one after it have empty bodies, so free-spin updates, win gains,
        /// follow-up spins, spin end, bet buttons, auto-spin changes and the ResultSet overload of
        /// DisplayInitialState leave this display unchanged.
        /// </summary>
        public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate)
        {
        }

        public void SetOnDisplayWinGain(System.Action<long> onWinGain)
        {
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
        }

        public void onBetUpPressed()
        {
        }

        public void onBetDownPressed()
        {
        }

        public void onMaxBetPressed()
        {
        }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
        {
        }
    }
}
