/*
 * Drives the on-screen display of a timed challenge: a progress bar with shine effects, a
 * description line, a collection icon placed at anchor objects, a tap-to-show tooltip,
 * symbol-collection particles and a win screen. Callers set a challenge up through OnNewChallenge
 * and the sprite setters, and report progress through setInitialBarProgression (immediate) or
 * setBarProgression (animated). They finish with onChallengeComplete or resetBar. Every bar change
 * ends in the BarValue setter, which resizes the fill and moves the particle mask. The two
 * progress methods share previousProgression so that repeated counts are skipped, and Awake must
 * run before the description text or bar button is used.
 */
namespace MelriRia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;

    public class MermaidsTaleChallengeAnimator : MonoBehaviour, ITimedChallengeAnimator
    {
        [SerializeField]
        private AudioClip m_AnnouncerSound;

        [SerializeField]
        private AudioClip m_BarCompleteSound;

        [SerializeField]
        private AudioClip m_CollectSound;

        [SerializeField]
        private GameObject m_DescTextObject;

        [SerializeField]
        private AudioClip m_SymbolCollectSound;

        /// <summary>
        /// Resolved from m_DescTextObject in Awake; OnNewChallenge writes to it without a null
        /// check, while setTextChallengeOver checks it first.
        /// </summary>
        private ITextComponent m_DescText;
        /// <summary>
        /// Set by OnNewChallenge; setBarProgression plays the collect sound only while this is set
        /// and its type is not NONE.
        /// </summary>
        private TimedChallenge m_ActiveChallengeData;
        public tk2dClippedSprite barFillClippedSprite;
        public GameObject barGameObject;
        [SerializeField]
        private tk2dUIItem barButton;
        /// <summary>
        /// Fill fraction in the 0 to 1 range; only the BarValue setter writes it, so the sprites
        /// stay in step with it.
        /// </summary>
        private float barValue;
        /// <summary>
        /// Kept so that the next setBarProgression can destroy it before starting a new fill tween.
        /// </summary>
        private GoTween barValueTween;
        private GoTweenChain chain;
        /// <summary>
        /// Null until the first bar click, which DisplaySideExperienceOnSpinStart uses to tell
        /// whether a tooltip can be showing.
        /// </summary>
        private GoTweenChain toolTipChain;
        [SerializeField]
        private GameObject centerOfScreenObject;
        [SerializeField]
        private GameObject threeDigitAnchorPoint;
        [SerializeField]
        private GameObject spriteRelocationObject;
        [SerializeField]
        private GameObject twoDigitAnchorPoint;
        [SerializeField]
        private Renderer frameRenderer;
        [SerializeField]
        private GameObject particleExplosionPrefab;

        [SerializeField]
        private GameObject particleToShootPrefab;

        [SerializeField]
        private GameObject winScreenPrefab;
        /// <summary>
        /// Last count shown; setBarProgression skips a call that repeats it, and
        /// setInitialBarProgression seeds it.
        /// </summary>
        private int previousProgression;
        [SerializeField]
        private tk2dSprite symbolCollectionSprite;
        public GameObject particleMask;
        [SerializeField]
        private SpriteRenderer tooltip;
        [SerializeField]
        private TextMeshPro tooltipText;
        private bool toolTipAnimationIsRunning;

        private void Awake()
        {
            this.barButton.OnClick += new System.Action(this.onBarClick);
            this.m_DescText = this.m_DescTextObject.GetComponent<ITextComponent>();
        }

        /// <summary>
        /// Starts the effects for every symbol in the same frame: a particle that flies to the
        /// collection icon, an explosion at the symbol, and an enlarged copy of the symbol that
        /// fades out. The coroutine ends at once with yield break, so a caller that yields on it
        /// does not wait for the 0.5 s fades or the 1.5 s flights.
        /// </summary>
        public IEnumerator runSymbolCollection(List<TimedChallengeSideExperienceSymbolData> _sideExperienceResultSymbols)
        {
            foreach (TimedChallengeSideExperienceSymbolData symbolData in _sideExperienceResultSymbols)
            {
                GameObject particleObject = UnityEngine.Object.Instantiate<GameObject>(this.particleToShootPrefab);
                particleObject.transform.position = symbolData.symbol.transform.position + new Vector3(0f, 0f, -0.5f);
                particleObject.transform.parent = this.symbolCollectionSprite.gameObject.transform;

                GameObject explosionObject = UnityEngine.Object.Instantiate<GameObject>(this.particleExplosionPrefab);
                explosionObject.transform.parent = this.symbolCollectionSprite.gameObject.transform;
                explosionObject.transform.position = symbolData.symbol.transform.position + new Vector3(0f, 0f, -0.5f);

                tk2dSprite symbolCopy = UnityEngine.Object.Instantiate<tk2dSprite>(symbolData.symbol.graphicsNode);
                symbolCopy.transform.parent = this.transform;
                symbolCopy.transform.position = symbolData.symbol.transform.position + Vector3.forward * -0.25f;
                // Forcing opaque white means the fade below starts from full alpha whatever tint
                // the original symbol had.
                symbolCopy.color = Color.white;
                Go.to(symbolCopy.transform, 0.5f, new GoTweenConfig().scale(1.5f));
                // After the 0.5 s fade to alpha 0, the handler kills the tweens on the copy's
                // transform, such as the scale to 1.5, before it destroys the copy, so no tween is
                // left aimed at a destroyed object.
                Go.to(symbolCopy, 0.5f, new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 0f)).onComplete(t =>
                {
                    tk2dSprite fadedSprite = (tk2dSprite)((GoTween)t).target;
                    Go.killAllTweensWithTarget(fadedSprite.transform);
                    UnityEngine.Object.Destroy(fadedSprite.gameObject);
                }));

                // The path runs from the symbol through the screen-centre object to the collection
                // icon, 2 units lower on z, so each particle arcs through the middle of the
                // screen.
                Vector3[] pathPoints = new Vector3[]
                {
                    particleObject.transform.position,
                    this.centerOfScreenObject.transform.position,
                    this.symbolCollectionSprite.gameObject.transform.position + new Vector3(0f, 0f, -2f)
                };
                GoTween pathTween = Go.to(particleObject.transform, 1.5f, new GoTweenConfig().positionPath(new GoSpline(pathPoints), false, false, GoLookAtType.None, null));
                // particleToShootPrefab must carry a OneTimeParticleTrail, or GetComponent returns
                // null when the flight ends.
                pathTween.setOnCompleteHandler(t => particleObject.GetComponent<OneTimeParticleTrail>().DestroyParticles());
                Go.addTween(pathTween);
            }

            // The sound plays once per call rather than once per symbol, and not at all for an
            // empty list.
            if (_sideExperienceResultSymbols.Count > 0)
            {
                SoundManager.sharedManager().playEffect(this.m_SymbolCollectSound, null);
            }
            yield break;
        }

        /// <summary>
        /// The tweens in setBarProgression and resetBar address this property by the string
        /// "BarValue", so renaming it means updating those strings.
        /// </summary>
        public float BarValue
        {
            get
            {
                return this.barValue;
            }
            set
            {
                this.barValue = value;
                // A normalized clip rect from the left edge; for example, 0.6 keeps the left 60
                // percent of the fill sprite.
                this.barFillClippedSprite.ClipRect = new Rect(0f, 0f, this.barValue, 1f);

                // The mask x is linear in the fill: 0 gives -80, 0.5 gives -80 + 391.5 = 311.5,
                // and 1 gives 703.
                float offsetFromLeft = -80 + 783 * barValue;
                this.particleMask.transform.localPosition = new Vector3(offsetFromLeft, particleMask.transform.localPosition.y, particleMask.transform.localPosition.z);
            }
        }

        /// <summary>
        /// A symbol challenge whose time is up moves the icon to the relocation anchor. Otherwise
        /// the goal's digit count picks an anchor; for example, goal 25 gives "25", length 2, the
        /// two-digit anchor. Goals of one digit, or of four or more, leave the icon where it was.
        /// </summary>
        public void OnNewChallenge(TimedChallenge challenge)
        {
            this.m_ActiveChallengeData = challenge;

            if (challenge.challengeType == eTimedChallengeType.COLLECT_SYMBOL && challenge.remainingDuration <= 0)
            {
                this.symbolCollectionSprite.transform.localPosition = this.spriteRelocationObject.transform.localPosition;
            }
            else
            {
                string goalText = challenge.challengeGoal.ToString();
                int goalDigitCount = goalText.Length;
                if (goalDigitCount == 2)
                {
                    this.symbolCollectionSprite.gameObject.transform.localPosition = this.twoDigitAnchorPoint.transform.localPosition;
                }
                else if (goalDigitCount == 3)
                {
                    this.symbolCollectionSprite.gameObject.transform.localPosition = this.threeDigitAnchorPoint.transform.localPosition;
                }
            }
            // Time counts as up when remainingDuration is zero or below, which drops the "before
            // the time is up" suffix.
            this.m_DescText.text = this.getChallengeDescriptionByType(challenge.challengeType, challenge.challengeGoal, challenge.remainingDuration <= 0);
        }

        /// <summary>
        /// Example: COLLECT_SYMBOL, goal 25, not time up gives "collect
        /// &lt;color=yellow&gt;25&lt;/color&gt;           symbols before the time is up". BLACKOUT
        /// ignores the goal, and any unlisted type yields "default".
        /// </summary>
        private string getChallengeDescriptionByType(eTimedChallengeType challengeType, int challengeGoal, bool isTimeUp)
        {
            string description = string.Empty;
            switch (challengeType)
            {
                case eTimedChallengeType.COLLECT_SYMBOL:
                    description = "collect <color=yellow>" + challengeGoal + "</color>           symbols";
                    break;

                case eTimedChallengeType.NUMBER_OF_SPINS:
                    description = "reach <color=yellow>" + challengeGoal + "</color> spins";
                    break;

                case eTimedChallengeType.FIVE_OF_A_KIND:
                    description = "reach <color=yellow>" + challengeGoal + "</color> five of a kind wins";
                    break;

                case eTimedChallengeType.BLACKOUT:
                    description = "reach A full screen win";
                    break;

                default:
                    description = "default";
                    break;
            }
            if (!isTimeUp)
            {
                description = description + " before the time is up";
            }
            return description;
        }

        /// <summary>
        /// The tooltip is updated before the repeat check, so an unchanged count still refreshes
        /// the text but plays no sound and starts no animation. Any other count restarts the fill
        /// and shine and then waits 1 s, the length of the fill tween.
        /// </summary>
        public IEnumerator setBarProgression(int barProgression, int goal)
        {
            this.tooltipText.text = barProgression + " / " + goal + "\n COLLECTED";
            if (barProgression == previousProgression)
            {
                yield break;
            }

            // Reaching or passing the goal plays the announcer sound as well as the collect sound
            // below.
            if (barProgression >= goal)
            {
                SoundManager.sharedManager().playEffect(this.m_AnnouncerSound, null);
            }
            this.previousProgression = barProgression;
            if ((this.m_ActiveChallengeData != null) && (this.m_ActiveChallengeData.challengeType != eTimedChallengeType.NONE))
            {
                SoundManager.sharedManager().playEffect(this.m_CollectSound, null);
            }

            // Destroying the old fill tween and shine chain keeps two tweens from writing BarValue
            // or the fill colour during rapid updates.
            if (barValueTween != null)
            {
                barValueTween.destroy();
            }
            
            if (this.chain != null)
            {
                this.chain.destroy();
            }

            GoTweenConfig barValueConfig = new GoTweenConfig();
            // The float cast avoids integer division: 30 / 50 would give 0, while the cast gives
            // the 0.6 target.
            FloatTweenProperty barValueProp = new FloatTweenProperty("BarValue", (float)barProgression / goal);
            barValueConfig.addTweenProperty(barValueProp);
            this.barValueTween = new GoTween(this, 1f, barValueConfig, t => {});
            Go.addTween(barValueTween);

            GoTweenCollectionConfig chainConfig = new GoTweenCollectionConfig();
            // The shine runs once: the fill colour goes to white over 0.5 s, then back to half
            // grey over 0.5 s.
            chainConfig.iterations = 1;
            this.chain = new GoTweenChain(chainConfig);
            ColorTweenProperty tweenPropertyOne = new ColorTweenProperty("color", new Color(1f, 1f, 1f, 1f));
            GoTweenConfig tweenConfigOne = new GoTweenConfig();
            tweenConfigOne.addTweenProperty(tweenPropertyOne);
            GoTween shineUp = new GoTween(this.barFillClippedSprite, 0.5f, tweenConfigOne, null);
            ColorTweenProperty tweenPropertyTwo = new ColorTweenProperty("color", new Color(0.5f, 0.5f, 0.5f, 1f));
            GoTweenConfig tweenConfigTwo = new GoTweenConfig();
            tweenConfigTwo.addTweenProperty(tweenPropertyTwo);
            GoTween shineDown = new GoTween(this.barFillClippedSprite, 0.5f, tweenConfigTwo, null);
            this.chain.append(shineUp).append(shineDown);
            this.chain.play();

            // The shine texture offset x is reset to -1 and then swept to 1 over 0.8 s, so every
            // update replays the frame shine from its start.
            frameRenderer.material.SetVector("_ShineTex_ST", new Vector4(1, 1, -1, 0));
            GoTween tween = new GoTween(frameRenderer.material, 0.8f, new GoTweenConfig()
                .materialVector(new Vector4(1f, 1f, 1, 0), "_ShineTex_ST"), null);
            Go.addTween(tween);
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Applies at once with no tween or sound; for example, 3 of 10 gives BarValue 0.3. Seeding
        /// previousProgression means a following setBarProgression(3, 10) is skipped.
        /// </summary>
        public void setInitialBarProgression(int challengeProgress, int challengeGoal)
        {
            this.tooltipText.text = string.Concat(new object[] { challengeProgress, " / ", challengeGoal, "\n COLLECTED" });
            this.previousProgression = challengeProgress;
            this.BarValue = ((float)challengeProgress) / ((float)challengeGoal);
        }

        public void onChallengeComplete(TimedChallengeResultData data, System.Action onWinScreenClose)
        {
            GameObject winScreenObject = UnityEngine.Object.Instantiate<GameObject>(this.winScreenPrefab);
            Screen winScreen = winScreenObject.GetComponent<Screen>();
            MermaidsTaleChallengeWinScreen winScreenContent = winScreen.GetComponent<MermaidsTaleChallengeWinScreen>();
            winScreenContent.runWinAnimation(data);

            SoundManager.sharedManager().playEffect(this.m_BarCompleteSound, null);
            // The Screen argument is discarded, so the callback runs with no parameters.
            winScreen.onClose+= (Screen s) => onWinScreenClose();
        }

        /// <summary>
        /// The time-up check runs last, so when remainingDuration is at or below 0 the relocation
        /// anchor overrides any digit anchor.
        /// </summary>
        public void setSymbolCollectionSprite(string spriteName, int numberOfDigits, int remainingDuration)
        {
            if (numberOfDigits == 2)
            {
                this.symbolCollectionSprite.gameObject.transform.localPosition = this.twoDigitAnchorPoint.transform.localPosition;
            }
            if (numberOfDigits == 3)
            {
                this.symbolCollectionSprite.gameObject.transform.localPosition = this.threeDigitAnchorPoint.transform.localPosition;
            }
            if (remainingDuration <= 0)
            {
                this.symbolCollectionSprite.transform.localPosition = this.spriteRelocationObject.transform.localPosition;
            }
            this.symbolCollectionSprite.gameObject.SetActive(true);
            this.symbolCollectionSprite.SetSprite(spriteName);
        }

        public void setNonSymbolCollectChallenge()
        {
            this.symbolCollectionSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// The tooltip jumps straight to 0 over the new goal, while the bar drains to 0 over 3 s,
        /// three times the length of a normal fill.
        /// </summary>
        public void resetBar(TimedChallenge nextChallenge)
        {
            this.tooltipText.text = "0 / " + nextChallenge.challengeGoal + "\n COLLECTED";
            GoTweenConfig config = new GoTweenConfig();
            FloatTweenProperty property = new FloatTweenProperty("BarValue", 0f);
            config.addTweenProperty(property);
            this.barValueTween = new GoTween(this, 3f, config, t => {});
            Go.addTween(barValueTween);
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            // Before the first bar click nothing is done; after it, every call stops both fades
            // and fades the tooltip out over 0.3 s, even when it is already hidden.
            if (this.toolTipChain != null)
            {
                Go.killAllTweensWithTarget(tooltip);
                Go.killAllTweensWithTarget(tooltipText);
                GoTween fadeOut = GoKitExtensions.Fade(tooltip, 0.3f, 0);
                GoTween fadeTextOut = GoKitExtensions.Fade(tooltipText, 0.3f, 0);
                Go.addTween(fadeOut);
                Go.addTween(fadeTextOut);
            }
        }

        //--------------------------------------------------------------------BAR TOOLTIP--------------------------------------------
        private void onBarClick()
        {
            Go.killAllTweensWithTarget(tooltip);
            // Both fades sit at time 0 of a flow, so the sprite and text fade in together over 0.3
            // s, hold for 7 s, then fade out over 0.3 s, about 7.6 s in all.
            this.toolTipChain = new GoTweenChain();
            GoTweenFlow fadeInFlow = new GoTweenFlow();
            GoTween fadeImageIn = GoKitExtensions.Fade(tooltip, 0.3f, 1);
            GoTween fadeTextIn = GoKitExtensions.Fade(tooltipText, 0.3f, 1);

            GoTweenFlow fadeOutFlow = new GoTweenFlow();
            GoTween fadeImageOut = GoKitExtensions.Fade(tooltip, 0.3f, 0);
            GoTween fadeTextOut = GoKitExtensions.Fade(tooltipText, 0.3f, 0);

            fadeInFlow.insert(0f, fadeImageIn);
            fadeInFlow.insert(0f, fadeTextIn);

            fadeOutFlow.insert(0f, fadeImageOut);
            fadeOutFlow.insert(0f, fadeTextOut);

            this.toolTipChain.append(fadeInFlow);
            this.toolTipChain.appendDelay(7f);
            this.toolTipChain.append(fadeOutFlow);
            this.toolTipChain.play();
        }

        public void simulateBarClick()
        {
            // Going through the button lets the OnClick handler hooked in Awake run onBarClick
            // just as a tap would.
            this.barButton.SimulateClick();
        }

        private void OnDestroy()
        {
            // Stops the tooltip fades so that no tween still targets these objects once this
            // component is destroyed.
            Go.killAllTweensWithTarget(tooltip);
            Go.killAllTweensWithTarget(tooltipText);
        }

        /// <summary>
        /// Rewrites the description in its time-up form and does nothing when either the text or
        /// the challenge is null. Symbol challenges also move the icon to the relocation anchor,
        /// matching OnNewChallenge when time is up.
        /// </summary>
        public void setTextChallengeOver(TimedChallenge challenge)
        {
            if (this.m_DescText != null && challenge != null)
            {
                if (challenge.challengeType == eTimedChallengeType.COLLECT_SYMBOL)
                {
                    this.symbolCollectionSprite.transform.localPosition = this.spriteRelocationObject.transform.localPosition;
                }
                this.m_DescText.text = this.getChallengeDescriptionByType(challenge.challengeType, challenge.challengeGoal, true);
            }
        }
    }
}
