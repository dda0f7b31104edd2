/*
 * Drives the visuals and sounds of two side features on the reels: symbols that turn into sticky
 * wilds, and a timed challenge shown as a progress bar with a tooltip. OnSpinEnd stores the win. A
 * later OnBeforeSpinEnd plays the glare-then-wild animation only if RunStickySymbolsAnimation has
 * already supplied data. The wilds it creates wait in m_PendingStickyWilds until an entry flagged
 * to end the experience hands them to its reel. The challenge calls set the description text,
 * place the symbol sprite, tween the bar through the BarFillPercent property, shoot collection
 * particles and open the win screen. Bar clicks create toolTipChain, which lets a spin start fade
 * the tooltip out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// Implements the sticky-wild and timed-challenge animator interfaces in one component, so the
    /// same object receives both sets of calls.
    /// </summary>
    public class SpartaDisplayer : MonoBehaviour, ISymbolsToWildSideExperienceAnimationController, IStickySymbolAnimator, ITimedChallengeAnimator
    {
        // Constants.
        private static readonly int REEL_SIZE = 4;

        // Variables.
        private MachineSettings m_MachineSettings;
        private float m_WildReelIterationTime = 0.1f;
        private float m_WildTransformationDurationCoefficient = 1;

        // Game objects.
        [SerializeField] GameObject m_GlareSpritePrefab = null;
        [SerializeField] GameObject m_StickyWildPrefab = null;
        [SerializeField] GameObject m_ArrowsPrefab = null;
        [SerializeField] SpriteRenderer m_ReelDarkenSprite = null;
        bool m_ShouldAnimateSideReel = false;
        bool m_SideReelAnimationRunning = false;
        bool m_ShouldEndSideReelAnimationNow = false;
        [SerializeField] GameObject m_ChallengeTextObject = null;
        ITextComponent m_ChallengeText = null;
        [SerializeField] tk2dClippedSprite m_BarFillSprite = null;
        [SerializeField] GameObject m_WinScreenPrefab = null;
        [SerializeField] GameObject m_ParticleToShootPrefab;
        [SerializeField] GameObject m_ParticleExplosionPrefab;
        [SerializeField] Transform m_ParticleTarget;

        [SerializeField] tk2dSprite m_SymbolCollectionSprite = null;

        /// <summary>
        /// Wilds built by symbolsTransformAnimation are parented to this object and kept here until
        /// RunStickySymbolsAnimation passes them to a reel and empties the list.
        /// </summary>
        List<GameObject> m_PendingStickyWilds = new List<GameObject>(15);

        // Sounds.
        [SerializeField] AudioClip m_CollectSound = null;
        [SerializeField] AudioClip m_BarCompleteSound = null;
        [SerializeField] AudioClip m_AnnouncerSound = null;
        [SerializeField] AudioClip m_BarEmptySound = null;
        [SerializeField] AudioClip m_StickySound = null;
        [SerializeField] AudioClip m_ArrowSound = null;
        [SerializeField] Reel[] m_Reels;
        [SerializeField]
        GameObject m_BarResetParticlesPrefab = null;
        [SerializeField] Transform m_SymbolCollectTextTarget1 = null;

        [SerializeField] Transform m_SymbolCollectTextTarget2 = null;

        [SerializeField] GameObject spriteRelocationObject = null;

        /// <summary>
        /// Assigned only by RunStickySymbolsAnimation; while it is still null, OnBeforeSpinEnd
        /// skips the wild transformation entirely.
        /// </summary>
        List<StickySymbolsSideExperienceSymbolData> m_PendingStickySymbolsSideExperienceData = null;

        Coroutine m_ActiveShowToolTipRoutine;

        private TimedChallenge m_ActiveChallengeData;

        // Tooltip
        [SerializeField] SpriteRenderer tooltip = null;
        [SerializeField] TMPro.TextMeshPro tooltipText = null;
        [SerializeField] tk2dUIItem barButton = null;
        bool toolTipAnimationIsRunning = false;
        /// <summary>
        /// Stays null until the first bar click, so DisplaySideExperienceOnSpinStart knows whether
        /// the tooltip was ever shown.
        /// </summary>
        GoTweenChain toolTipChain;

        /// <summary>
        /// Subscribes the bar click, caches the text component through its interface, and hides the
        /// darken sprite until the transformation's fade-in enables it.
        /// </summary>
        void Awake()
        {
            barButton.OnClick += onBarClick;
            m_ChallengeText = m_ChallengeTextObject.GetComponent<ITextComponent>();
            m_ReelDarkenSprite.enabled = false;
        }

        /// <summary>
        /// Stores the list, then stops at the first entry with shouldEndExperience and adds every
        /// pending wild to that entry's reel. Entries after it are ignored, and a list with no
        /// flagged entry leaves the wilds pending. onCompletion runs synchronously in every case.
        /// </summary>
        public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion)
        {
            m_PendingStickySymbolsSideExperienceData = symbolsSideExperienceData;
            foreach (StickySymbolsSideExperienceSymbolData data in m_PendingStickySymbolsSideExperienceData)
            {
                if (data.shouldEndExperience)
                {
                    foreach (GameObject go in m_PendingStickyWilds)
                    {
                        data.reelObject.addReelObject(go);
                    }
                    m_PendingStickyWilds.Clear();
                    break;
                }
            }
            onCompletion();
        }

        public IEnumerator OnAfterLinesDisplay(StickySymbolsSideExperienceWin win)
        {
            yield break;
        }

        public void SetMachineSettings(MachineSettings machineSettings)
        {
        }

        public void setReelSystemForAnimation(ReelSystem reelsystem)
        {

        }
        public void OnSpinEnd()
        {
        }

        public void Setup(MachineSettings settings)
        {
            m_MachineSettings = settings;
        }

        public IEnumerator OnSpinStart()
        {
            yield break;
        }
        
        /// <summary>
        /// Only remembers the win; the animation for it runs in a later OnBeforeSpinEnd.
        /// </summary>
        public IEnumerator OnSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed)
        {
            m_PreviousWin = win;
            yield break;
        }

        private SymbolsToWildSideExperienceWin m_PreviousWin = null;
        
        /// <summary>
        /// Needs a stored win with at least one symbol and sticky data already received. The stored
        /// win is cleared afterwards either way, so the same win never plays twice.
        /// </summary>
        public IEnumerator OnBeforeSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed) 
        {
            if(m_PreviousWin != null && m_PreviousWin.symbolsData.Count > 0 && m_PendingStickySymbolsSideExperienceData != null)
            {
                yield return StartCoroutine(symbolsTransformAnimation(m_PreviousWin));
            }
            m_PreviousWin = null;
        }

        /// <summary>
        /// Starts at 0, so a first setBarProgression with progress 0 only updates the tooltip text.
        /// </summary>
        int m_BarPreviousProgress = 0;

        GoTween m_ActiveBarFillTween;

        // Fill percent should be between 0-1.
        private float m_BarFillPercent = 0;
        /// <summary>
        /// Public so the Go tween in setBarProgression can animate it by the name "BarFillPercent".
        /// The setter clamps and then clips the fill sprite horizontally: 0.25 shows the left
        /// quarter, and 1.3 becomes 1, full width.
        /// </summary>
        public float BarFillPercent
        {
            set
            {
                m_BarFillPercent = Mathf.Clamp01(value);
                m_BarFillSprite.ClipRect = new Rect(0, 0, m_BarFillPercent, 1);
            }
            get { return m_BarFillPercent; }
        }

        /// <summary>
        /// Places the symbol sprite before writing the text. A COLLECT_SYMBOL challenge whose time
        /// is up goes to the relocation object's local position. Otherwise placement follows the
        /// digit count of the goal cast to int: 10–99 uses target 1, 100–999 uses target 2, and any
        /// other count leaves the sprite where it is.
        /// </summary>
        public void OnNewChallenge(TimedChallenge challenge)
        {
            m_ActiveChallengeData = challenge;

            if (challenge.challengeType == eTimedChallengeType.COLLECT_SYMBOL && challenge.remainingDuration <= 0)
            {
                m_SymbolCollectionSprite.transform.localPosition = spriteRelocationObject.transform.localPosition;
            }
            else if (((int)challenge.challengeGoal).ToString().Length == 2)
            {
                m_SymbolCollectionSprite.gameObject.transform.position = m_SymbolCollectTextTarget1.position;
            }
            else if (((int)challenge.challengeGoal).ToString().Length == 3)
            {
                m_SymbolCollectionSprite.gameObject.transform.position = m_SymbolCollectTextTarget2.position;
            }
            m_ChallengeText.text = getChallengeDescriptionByType(challenge.challengeType, (int)challenge.challengeGoal, challenge.remainingDuration <= 0);
        }

        /// <summary>
        /// The tooltip text is always refreshed, but sounds and tweens run only when progress
        /// differs from the last call. The announcer plays once progress reaches the goal, and the
        /// collect sound plays unless the challenge is five-of-a-kind or none is active. For
        /// example, 3 of 12 tweens the bar to 0.25, and 15 of 12 tweens toward 1.25, which the
        /// setter clamps to 1.
        /// </summary>
        public IEnumerator setBarProgression(int challengeProgress, int challengeGoal)
        {
            tooltipText.text = challengeProgress + " / " + challengeGoal +"\n COLLECTED";

            if (challengeProgress != m_BarPreviousProgress)
            {
                m_BarPreviousProgress = challengeProgress;
                if(challengeProgress >= challengeGoal)
                {   SoundManager.sharedManager().playEffect(m_AnnouncerSound);   }
                if (m_ActiveChallengeData != null && m_ActiveChallengeData.challengeType != eTimedChallengeType.FIVE_OF_A_KIND)
                {   SoundManager.sharedManager().playEffect(m_CollectSound);   }
                // 0-1 value to animate bar fill percent.
                float targetProgress = (float)challengeProgress / challengeGoal;

                // Animate bar fill progression.
                if (m_ActiveBarFillTween != null)
                    m_ActiveBarFillTween.destroy();

                // Any earlier fill tween is destroyed first, so the two don't compete over
                // BarFillPercent.
                m_ActiveBarFillTween = Go.to(this, 1, new GoTweenConfig().floatProp("BarFillPercent", targetProgress));

                // Flashes the fill white over 1 s, then dims it to mid grey over 0.5 s. Killing
                // earlier colour tweens keeps a quick second update from fighting the first.
                Go.killAllTweensWithTarget(m_BarFillSprite);
                Go.to(m_BarFillSprite, 1,new GoTweenConfig()
                    .colorProp("color",Color.white)
                    .onComplete((t) => {
                        Go.to(m_BarFillSprite,0.5f, new GoTweenConfig().colorProp("color",new Color(0.5f,0.5f,0.5f,1)));
                    }));
            }
            yield break;
        }

        /// <summary>
        /// For each collected symbol this spawns a trail particle, an explosion, and a fading copy
        /// of the symbol graphic. All of them are tween-driven, and the coroutine ends at once
        /// without waiting for them.
        /// </summary>
        public IEnumerator runSymbolCollection(List<TimedChallengeSideExperienceSymbolData> _sideExperienceResultSymbols)
        {
            foreach (TimedChallengeSideExperienceSymbolData reelymbol in _sideExperienceResultSymbols)    
            {
                GameObject particle = Instantiate(m_ParticleToShootPrefab);
                // The spawned objects get smaller z than the symbol (-0.5 for particles, -0.25 for
                // the copy).
                particle.transform.position = reelymbol.symbol.transform.position + new Vector3(0, 0, -0.5f);
                particle.transform.SetParent(m_ParticleTarget, true);
                GameObject particleExplosion = Instantiate(m_ParticleExplosionPrefab);
                particleExplosion.transform.position = reelymbol.symbol.transform.position + new Vector3(0, 0, -0.5f);
                particleExplosion.transform.parent = m_ParticleTarget;
                // The copy grows to 1.5 scale while fading to transparent over 0.5 s, then is
                // destroyed.
                tk2dSprite symbolCopy = Instantiate(reelymbol.symbol.graphicsNode);
                symbolCopy.transform.parent = transform;
                symbolCopy.transform.position = reelymbol.symbol.transform.position + Vector3.forward * -0.25f;
                symbolCopy.color = Color.white;
                Go.to(symbolCopy.transform, 0.5f, new GoTweenConfig().scale(1.5f));
                Go.to(symbolCopy, 0.5f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0)).onComplete((t) =>
                {
                    tk2dSprite spr = (tk2dSprite)t.target;
                    // The scale tween on the transform is killed before the object is destroyed.
                    Go.killAllTweensWithTarget(spr.transform);
                    Destroy(spr.gameObject);
                }));
                // Three spline points: the particle's start, the fixed point (512, 400) shifted by
                // the target's position, and a point just in front of the target's origin.
                Vector3[] path = new Vector3[]{particle.transform.localPosition,new Vector3(512,400,m_ParticleTarget.position.z)-m_ParticleTarget.transform.position, new Vector3(0, 0, -0.1f)};
                Go.to(particle.transform, 0.75f, new GoTweenConfig().positionPath(new GoSpline(path),false,true).onComplete((t) =>
                {
                    ((Transform)t.target).GetComponent<OneTimeParticleTrail>().DestroyParticles();
                }));
            }
            yield break;
        }

        /// <summary>
        /// Sets the bar instantly, with no tween, sound or colour flash, for showing progress that
        /// already exists.
        /// </summary>
        public void setInitialBarProgression(int challengeProgress, int challengeGoal)
        {
            tooltipText.text = challengeProgress + " / " + challengeGoal + "\n COLLECTED";
            // 0-1 value to animate bar fill percent.
            float targetProgress = (float)challengeProgress / challengeGoal;
            BarFillPercent = targetProgress;
        }

        /// <summary>
        /// Opens the win screen, runs its animation with the result data and plays the bar-complete
        /// sound. onWinScreenClose is called only when that screen raises onClose.
        /// </summary>
        public void onChallengeComplete(TimedChallengeResultData challengeData, System.Action onWinScreenClose)
        {
            GameObject winScreenObject = Instantiate(m_WinScreenPrefab);
            Screen challengeWinScreen = winScreenObject.GetComponent<Screen>();
            challengeWinScreen.GetComponent<MermaidsTaleChallengeWinScreen>().runWinAnimation(challengeData);
            SoundManager.sharedManager().playEffect(m_BarCompleteSound);
            challengeWinScreen.onClose += ((s) => {
                onWinScreenClose();
            });
        }

        /// <summary>
        /// Uses the same digit-based placement as OnNewChallenge. The time-up check comes after it,
        /// so it overrides: a 3-digit goal with 0 remaining ends at the relocation object's local
        /// position.
        /// </summary>
        public void setSymbolCollectionSprite(string spriteName,int numberOfDigits,int remainingDuration)
        {
            if(numberOfDigits == 2)
            {
                m_SymbolCollectionSprite.gameObject.transform.position = m_SymbolCollectTextTarget1.position;
            }
            else if(numberOfDigits == 3)
            {
                m_SymbolCollectionSprite.gameObject.transform.position = m_SymbolCollectTextTarget2.position;
            }
            if(remainingDuration <= 0)
            {
                m_SymbolCollectionSprite.transform.localPosition = spriteRelocationObject.transform.localPosition;
            }
            m_SymbolCollectionSprite.gameObject.SetActive(true);
            m_SymbolCollectionSprite.SetSprite(spriteName);
        }

        public void setNonSymbolCollectChallenge()
        {
            m_SymbolCollectionSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Empties the bar immediately rather than tweening, resets the tooltip count to 0 of the
        /// next goal, and plays the empty sound with reset particles.
        /// </summary>
        public void resetBar(TimedChallenge nextChallenge)
        {
            tooltipText.text = "0 / " + nextChallenge.challengeGoal + "\n COLLECTED";
            SoundManager.sharedManager().playEffect(m_BarEmptySound);
            BarFillPercent = 0;
            GameObject p = Instantiate(m_BarResetParticlesPrefab);
        }

        /// <summary>
        /// Runs in stages. First, a glare is added to each symbol's reel, fading out while scaling
        /// to 1.5. Next, sticky wilds bounce in from zero scale. Finally come the arrows, the
        /// darken overlay and the wild animations. All tween durations are multiplied by
        /// m_WildTransformationDurationCoefficient.
        /// </summary>
        IEnumerator symbolsTransformAnimation(SymbolsToWildSideExperienceWin win)
        {
            GoTweenFlow scale_group = new GoTweenFlow();
            for (int i = 0; i < win.symbolsData.Count; i++)
            {
                SymbolsToWildSideExperienceSymbolData data = win.symbolsData[i];

                GameObject glareObject = Instantiate(m_GlareSpritePrefab);

                data.reel.addReelObject(glareObject);

                glareObject.transform.position = data.symbol.transform.position;

                GoTweenFlow flow = new GoTweenFlow();
                GoTween fade_out_glare_symbol = glareObject.GetComponentInChildren<tk2dSprite>().Fade(1f * m_WildTransformationDurationCoefficient, 0);
                GoTween scale_glare_symbol = glareObject.transform.scaleTo(1f * m_WildTransformationDurationCoefficient, 1.5f);

                flow.insert(0, fade_out_glare_symbol);
                flow.insert(0, scale_glare_symbol);
                flow.play();
            }

            scale_group.play();

            yield return StartCoroutine(scale_group.waitForCompletion());

            scale_group.destroy();

            // Each wild sits 3.6 further along z than its symbol and is kept in
            // m_PendingStickyWilds, where RunStickySymbolsAnimation later looks for it.
            foreach (SymbolsToWildSideExperienceSymbolData data in win.symbolsData)
            {
                GameObject stickyWild = Instantiate(m_StickyWildPrefab);
                stickyWild.transform.parent = this.transform;
                stickyWild.transform.position = data.symbol.transform.position + Vector3.forward * 3.6f;
                m_PendingStickyWilds.Add(stickyWild);
            }

            scale_group = new GoTweenFlow();

            for (int i = 0; i < win.symbolsData.Count; i++)
            {
                // scaleFrom starts at Vector3.zero and ends at the prefab's own scale, with
                // BounceOut easing.
                GoTween reverse_scale_for_wild_symbol = m_PendingStickyWilds[i].transform.scaleFrom(0.5f * m_WildTransformationDurationCoefficient, Vector3.zero);
                reverse_scale_for_wild_symbol.easeType = GoEaseType.BounceOut;
                scale_group.insert(0, reverse_scale_for_wild_symbol);
            }

            scale_group.play();

            // Wait for completion (fade out and stuff)
            yield return StartCoroutine(scale_group.waitForCompletion());
            GameObject arrows = Instantiate(m_ArrowsPrefab);
            // Go.from animates from clear to the sprite's current colour. The overlay is enabled
            // only as the tween begins, so it never shows at full strength first.
            Go.from(m_ReelDarkenSprite, 0.5f, new GoTweenConfig()
                    .colorProp("color", Color.clear)
                    .onBegin((t) => { m_ReelDarkenSprite.enabled = true; }));
            SoundManager.sharedManager().playEffect(m_ArrowSound);
            SoundManager.sharedManager().playEffect(m_StickySound);
            // After the wilds appear, the waits total 0.75 + 2.75 + 1 = 4.5 s before the arrows
            // are removed.
            yield return new WaitForSeconds(0.75f);
            for (int i = 0; i < m_PendingStickyWilds.Count; i++)
            {
                m_PendingStickyWilds[i].GetComponentInChildren<tk2dSpriteAnimator>().Play();
            }
            yield return new WaitForSeconds(2.75f);
            Go.to(m_ReelDarkenSprite, 0.5f, new GoTweenConfig()
                .colorProp("color", Color.clear)
                .onComplete((t) => { m_ReelDarkenSprite.enabled = false; m_ReelDarkenSprite.color = new Color(0f, 0f, 0f, 0.5f); }));
            yield return new WaitForSeconds(1f);
            Destroy(arrows);
        }

        /// <summary>
        /// Builds rich-text with the goal wrapped in yellow colour tags; BLACKOUT ignores the goal.
        /// For COLLECT_SYMBOL with goal 50 and time left: "collect
        /// &lt;color=yellow&gt;50&lt;/color&gt;           symbols before the time is up". With
        /// isTimeUp the suffix is dropped.
        /// </summary>
        string getChallengeDescriptionByType(eTimedChallengeType challengeType, int challengeGoal,bool isTimeUp)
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
                description += " before the time is up";
            }
            return description;
        }

        /// <summary>
        /// Does anything only after the tooltip has been shown once. It stops current tweens on the
        /// tooltip and its text, then fades both to zero over 0.3 s.
        /// </summary>
        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            if (toolTipChain != null)
            {
                Go.killAllTweensWithTarget(tooltip);
                Go.killAllTweensWithTarget(tooltipText);
                GoTween tt_t_ani = tooltip.Fade(0.3f, 0);
                GoTween tt_txt_ani = tooltipText.Fade(0.3f, 0);
                Go.addTween(tt_t_ani);
                Go.addTween(tt_txt_ani);
            }
        }

        /// <summary>
        /// Each click builds a new chain: fade in over 0.3 s, hold 7 s, fade out over 0.3 s. Tweens
        /// already on the tooltip are killed first, so a repeat click restarts the sequence.
        /// </summary>
        void onBarClick()
        {
            Go.killAllTweensWithTarget(tooltip);

            toolTipChain = new GoTweenChain();
            GoTweenFlow fadein = new GoTweenFlow();
            GoTween tt_t_fadein = tooltip.Fade(0.3f, 1);
            GoTween tt_txt_fadein = tooltipText.Fade(0.3f, 1);
            GoTweenFlow fadeout = new GoTweenFlow();
            GoTween tt_t_fadeOut = tooltip.Fade(0.3f, 0);
            GoTween tt_txt_fadeOut = tooltipText.Fade(0.3f, 0);

            fadein.insert(0, tt_t_fadein);
            fadein.insert(0, tt_txt_fadein);

            fadeout.insert(0, tt_t_fadeOut);
            fadeout.insert(0, tt_txt_fadeOut);

            toolTipChain.append(fadein).appendDelay(7).append(fadeout);
            toolTipChain.play();
        }

        public void simulateBarClick()
        {
            // Goes through the tk2dUIItem click, so onBarClick runs exactly as for a real tap.
            barButton.SimulateClick();
        }

        void OnDestroy()
        {
            // Stops tweens aimed at the tooltip objects, which are destroyed along with this
            // component.
            Go.killAllTweensWithTarget(tooltip);
            Go.killAllTweensWithTarget(tooltipText);
        }

        /// <summary>
        /// Acts only when both the text component and the challenge exist. It writes the time-up
        /// wording with no suffix and, for symbol collection, moves the sprite to the relocation
        /// spot.
        /// </summary>
        public void setTextChallengeOver(TimedChallenge challenge)
        {
            if(m_ChallengeText != null && challenge != null)
            {
                if(challenge.challengeType == eTimedChallengeType.COLLECT_SYMBOL)
                {
                    m_SymbolCollectionSprite.transform.localPosition = spriteRelocationObject.transform.localPosition;
                }
                m_ChallengeText.text = getChallengeDescriptionByType(challenge.challengeType, (int)challenge.challengeGoal,true);
            }
        }

    }
}
