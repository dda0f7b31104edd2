/*
 * Drives a side bar that counts collected symbols toward a goal and shows a running reward. It
 * animates each collection and runs a bonus screen when the goal is reached. init supplies the
 * goal and DisplayInitialState restores saved progress; around each spin the game calls
 * DisplaySideExperienceOnSpinStart, DisplaySideExperience and DisplaySideExperienceOnSpinEnd. A
 * symbol-bar win runs winRoutine: particles fly from each symbol into the bar, a phoenix overlay
 * plays, then barFillAnimation tweens the fill, and on completion showEndScreen waits for the pick
 * screen to close before the bar resets. All motion is Go tweens, so each method kills the tweens
 * on its target before starting new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
    public sealed class PhoenixSynergySideBarDisplayer : AbstractSymbolCollectBarDisplayer
    {
        /// <summary>
        /// Number of symbols the bar currently shows; winRoutine only animates when the incoming
        /// count is larger than this.
        /// </summary>
        private int m_CurrentScore = 0;
        /// <summary>
        /// Goal read in init. It is the denominator of the fill fraction and the right side of the
        /// "n/goal" text, so init must run before any fill is computed.
        /// </summary>
        private int m_CollectTarget;

        [SerializeField]
        private SpriteRenderer tooltip;
        [SerializeField]
        private tk2dUIItem barButton;
        [SerializeField]
        private ProgressBar m_BarFill;

        /// <summary>
        /// Serialized, but Awake overwrites it with the object's starting position, which becomes
        /// the on-screen spot the bar slides back to.
        /// </summary>
        [SerializeField]
        private Vector3 m_DefualtLocation;

        [SerializeField]
        public GameObject m_CollectTextObject;
        [SerializeField]
        public GameObject m_RewardTextObject;

        [SerializeField]
        public SpriteRenderer m_BarFrameSprite;

        private ITextComponent m_CollectText;
        private ITextComponent m_RewardText;

        [SerializeField]
        private GameObject m_ParticleToShootPrefab;
        [SerializeField]
        private GameObject m_ParticleToBarPrefab;

        [SerializeField]
        private Transform m_ShootParticlesTarget;
        [SerializeField]
        private Transform m_ShootBarParticleTarget;

        [SerializeField]
        private GameObject m_PhoenixWinPrefab;

        /// <summary>
        /// Captured in Awake before Start clears the frame to transparent; barFillAnimation
        /// restores it so the frame flashes and then fades on each fill.
        /// </summary>
        private Color m_FrameDefaultColor;

        [SerializeField]
        private OneTimeParticleTrail m_PhoenixParticleToBar;

        [SerializeField]
        private PhoenixSymbolSideBarWinScreen m_BarCompleteScreen;
        [SerializeField]
        private AudioClip m_BarFillSound;
        [SerializeField]
        private AudioClip m_PhoenixShowSound;
        [SerializeField]
        private AudioClip m_BarFillCompleteSound;

        [SerializeField]
        private SpriteRenderer fadeLayerRenderer;

        /// <summary>
        /// True while the tooltip show, hold and hide chain runs; spin start uses it to cut the
        /// tooltip short.
        /// </summary>
        private bool toolTipAnimationIsRunning = false;

        /// <summary>
        /// Tooltip chain built in onBarClick. barFillAnimation declares its own local chain, so its
        /// pulse tween never touches this field.
        /// </summary>
        private GoTweenChain chain;

        /// <summary>
        /// Set from hasScatter at spin start; after a win the bar is slid out of view while this is
        /// true.
        /// </summary>
        private bool m_InFreeSpins = false;
        /// <summary>
        /// Set the moment a slide starts, not when the slide finishes.
        /// </summary>
        private bool m_BarIsHidden = false;

        private long m_DisplayedReward;

        void Awake()
        {
            barButton.OnClick += onBarClick;
            m_DefualtLocation = transform.position;

            // Unity runs Awake before Start, so this reads the serialized frame color before Start
            // makes it clear.
            m_FrameDefaultColor = m_BarFrameSprite.color;
            m_CollectText = m_CollectTextObject.GetComponent<ITextComponent>();
            m_RewardText = m_RewardTextObject.GetComponent<ITextComponent>();
        }

        void Start()
        {
            m_BarFrameSprite.color = Color.clear;
        }

        protected override void init(MelriRia.MachineSettings settings)
        {
            m_CollectTarget = settings.data.sideExperiencesConfiguration.symbolSideBarConfiguration.goal;
            m_CurrentScore = 0;
        }

        public override void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            // A tooltip still on screen when a spin starts has its chain killed and is faded out
            // over 0.3 seconds.
            if (toolTipAnimationIsRunning && chain != null)
            {
                Go.killAllTweensWithTarget(tooltip);
                GoTween tweennn = tooltip.Fade(0.3f, 0);
                Go.addTween(tweennn);
            }

            // Kept for winRoutine, which decides after the win whether the bar should be hidden.
            m_InFreeSpins = spinResult.hasScatter;
        }

        public override void DisplaySideExperienceOnSpinEnd()
        {
            // Brings the bar back into view at every spin end, whatever winRoutine did.
            showBarAnimation(true);
        }

        void showBarAnimation(bool show) {
            // Kills any slide still running so two slides never fight over the position.
            Go.killAllTweensWithTarget(transform);
            if (!show) {
                // Hiding moves the bar 300 units left of its default with a BackIn ease; showing
                // returns it with BackOut.
                Go.to(transform, 0.5f, new GoTweenConfig().
                    position(m_DefualtLocation + Vector3.left * 300).
                    setEaseType(GoEaseType.BackIn));
            } else {
                Go.to(transform, 0.5f, new GoTweenConfig().
                    position(m_DefualtLocation).
                    setEaseType(GoEaseType.BackOut));
            }
            m_BarIsHidden = !show;
        }

        public override void DisplaySideExperience(MelriRia.IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            MelriRia.ISideExperienceWin sideExpWin = (ISideExperienceWin)win;

            // Only the symbol side bar win type starts winRoutine; for any other type this method
            // returns without calling onWinEnd.
            if (sideExpWin.getSideWinType() == MelriRia.SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN)
            {
                SymbolSideBarSideExperienceWin sideBarWin = (SymbolSideBarSideExperienceWin)win;
                StartCoroutine(winRoutine(sideBarWin, onWinEnd));
            }
        }

        /// <summary>
        /// The LongTweenProperty in winRoutine finds this property by its name, so renaming it
        /// breaks the reward count-up.
        /// </summary>
        public long displayedReward
        {
            get { return m_DisplayedReward; }
            set
            {
                m_DisplayedReward = value;
                // At one million and above the value is shown in millions with three decimals:
                // 1,234,567 becomes 1.234567 and prints as "1.235M", with the culture's separators
                // from "N3". Smaller values go through Tools.getNumericFormatString.
                if (m_DisplayedReward >= 1000000)
                {
                    m_RewardText.text = (m_DisplayedReward / 1000000.0f).ToString("N3") + "M";
                }
                else
                {
                    m_RewardText.text = MelriRia.Tools.getNumericFormatString(m_DisplayedReward);
                }
            }
        }

        private System.Collections.IEnumerator winRoutine(MelriRia.SymbolSideBarSideExperienceWin win, Action<long> onComplete)
        {
            // Total collected after this spin, compared with m_CurrentScore to decide whether
            // there is anything to animate.
            int newScore = win.data.numberOfSymbolsCollected;

            // Stops any earlier count-up, then counts the reward linearly toward currentReward
            // divided by multiplier over 5 seconds.
            Go.killAllTweensWithTarget(this);
            var rewardProp = new LongTweenProperty("displayedReward", win.data.currentReward / win.data.multiplier);
            Go.to(this, 5f, new GoTweenConfig().addTweenProperty(rewardProp).setEaseType(GoEaseType.Linear));

            if (m_CurrentScore < newScore)
            {
                // Every fly tween is inserted at time 0, so all symbol particles launch together
                // and the flow completes when the last one lands.
                GoTweenFlow particleTweens = new GoTweenFlow();
                int counter = 0;
                foreach (SymbolSideBarSideExperienceData symbolData in win.getSymbolsSideExperienceData())
                {
                    GameObject particle = (GameObject)Instantiate(m_ParticleToShootPrefab);
                    // Parenting without keeping world position, then setting the world position,
                    // puts the particle at the symbol's x and y with z 0. Tweening its local
                    // position to zero then flies it into the target in 0.15 seconds.
                    particle.transform.SetParent(m_ShootParticlesTarget, false);
                    particle.transform.position = new Vector3(symbolData.symbol.transform.position.x, symbolData.symbol.transform.position.y, 0);
                    var flyTween = particle.transform.localPositionTo(0.15f, Vector3.zero);
                    flyTween.easeType = GoEaseType.SineIn;

                    // The handler reads OneTimeParticleTrail from the tween's target transform, so
                    // the shoot prefab must carry that component.
                    flyTween.setOnCompleteHandler(t =>
                    {
                        ((Transform)((GoTween)t).target).GetComponent<OneTimeParticleTrail>().DestroyParticles();
                    });

                    particleTweens.insert(0, flyTween);
                    ++counter;
                }
                particleTweens.play();
                MelriRia.SoundManager.sharedManager().playEffect(m_PhoenixShowSound);

                yield return StartCoroutine(particleTweens.waitForCompletion());

                // show phoenix
                StartCoroutine(phoenixAnimation());
                // phoenixAnimation is not awaited and lasts about two seconds, so after this
                // one-second wait the bar fill starts while the overlay is still fading.
                yield return new WaitForSeconds(1);

                // Reaching or passing the required count completes the bar. The final fill and the
                // bonus screen are both awaited, and score, bar and reward are reset to zero only
                // after the screen closes.
                if (win.data.numberOfSymbolsCollected >= win.data.numberOfSymbolsToCollect)
                {
                    //load bar fill anim for last time and show bonus game
                    yield return StartCoroutine(barFillAnimation(newScore, true));
                    yield return StartCoroutine(showEndScreen(win));
                    // Stops a reward count-up that may still be running so it cannot overwrite the
                    // zero set below.
                    Go.killAllTweensWithTarget(this);
                    m_CurrentScore = 0;
                    updateCollectBarGraphics(0, 0);
                    displayedReward = 0;
                }

                else
                {
                    // A partial fill is not awaited; the score is stored right away so the next
                    // win compares against the new count.
                    StartCoroutine(barFillAnimation(newScore, false));
                    m_CurrentScore = newScore;
                }
            }

            // Runs for every win, even with no new symbols. The bar slides out when in free spins
            // and visible, and slides back when not in free spins and hidden.
            if (m_InFreeSpins != m_BarIsHidden)
            {
                showBarAnimation(!m_InFreeSpins);
            }

            // The caller gets the win amount only after all awaited animation, including the bonus
            // screen when the bar completes.
            onComplete(win.getWinAmount());
        }

        private System.Collections.IEnumerator showEndScreen(SymbolSideBarSideExperienceWin win)
        {
            var endScreen = Instantiate(m_BarCompleteScreen).GetComponent<MelriRia.Screen>();
            var screenOpen = true;
            var symbolCollectEndScreen = endScreen.GetComponent<PhoenixSymbolSideBarWinScreen>();
            symbolCollectEndScreen.init(win);

            // The handler flips the local flag, and the loop below polls once per frame until the
            // screen closes; winRoutine blocks on this.
            endScreen.onClose += delegate (MelriRia.Screen _screen) {
                screenOpen = false;
            };

            while (screenOpen)
                yield return null;
        }

        private System.Collections.IEnumerator phoenixAnimation()
        {
            // Dims the scene through the fade layer while the phoenix prefab plays, then restores
            // the layer and destroys the phoenix two seconds in.
            Go.addTween(fadeLayerRenderer.Fade(0.5f, 0.4f));
            var phoenixAnim = ((GameObject)Instantiate(m_PhoenixWinPrefab)).GetComponent<Animator>();
            yield return new WaitForSeconds(1.5f);

            Go.addTween(fadeLayerRenderer.Fade(0.5f, 0f));
            yield return new WaitForSeconds(0.5f);
            Destroy(phoenixAnim.gameObject);
        }

        private System.Collections.IEnumerator barFillAnimation(long newScore, bool isCompleteBar)
        {
            Go.killAllTweensWithTarget(m_BarFill);

            OneTimeParticleTrail particle = Instantiate(m_PhoenixParticleToBar);
            // The particle flies at the target's depth plus 0.5, along a spline from fixed points
            // (512, 384) and (300, 100) to the target, over one second with CubicIn.
            float z = m_ShootBarParticleTarget.position.z + 0.5f;
            Vector3 targetPos = m_ShootBarParticleTarget.position;
            targetPos.z = z;
            var nodes = new Vector3[] { new Vector3(512, 384, z), new Vector3(300, 100, z), targetPos };

            GoTween shootTween = Go.to(particle.transform, 1f, new GoTweenConfig().
                positionPath(new GoSpline(nodes), false, false, GoLookAtType.None, null).
                setEaseType(GoEaseType.CubicIn).
                onComplete(delegate(AbstractGoTween t) {
                particle.DestroyParticles();
            }));

            yield return StartCoroutine(shootTween.waitForCompletion());

            // Once the particle lands, earlier pulses are killed and the target grows to 1.2 in x
            // and y over 0.15 seconds, then settles back over 0.5.
            Go.killAllTweensWithTarget(m_ShootBarParticleTarget);

            m_BarFrameSprite.transform.localScale = Vector3.one;
            var chain = new GoTweenChain();
            chain.append(Go.to(m_ShootBarParticleTarget, 0.15f, new GoTweenConfig().scale((Vector3.up + Vector3.right) * 1.2f + Vector3.forward, false).setEaseType(GoEaseType.SineIn)));
            chain.append(Go.to(m_ShootBarParticleTarget, 0.5f, new GoTweenConfig().scale(Vector3.one, false).setEaseType(GoEaseType.SineOut)));
            chain.play();
            m_CollectText.text = string.Format("{0}/{1}", newScore, m_CollectTarget);

            Go.killAllTweensWithTarget(m_BarFrameSprite);
            // The frame snaps to its captured color and fades to clear during the same second the
            // fill runs.
            m_BarFrameSprite.color = m_FrameDefaultColor;

            GoTweenFlow flow = new GoTweenFlow();
            // Float division: 7 of 20 collected gives a target progress of 0.35.
            float targetPercent = (float)newScore / (float)m_CollectTarget;
            flow.insert(0f, Go.to(m_BarFill, 1f, new GoTweenConfig().
                floatProp("progress", targetPercent).
                setEaseType(GoEaseType.CubicOut)));
            flow.insert(0f, Go.to(m_BarFrameSprite, 1f, new GoTweenConfig().
                colorProp("color", Color.clear, false).
                setEaseType(GoEaseType.CubicIn)));
            flow.play();

            // Plays the fill sound, and also the completion sound when this fill completes the
            // bar.
            flow.setOnBeginHandler(delegate(AbstractGoTween t) {
                SoundManager.sharedManager().playEffect(m_BarFillSound);
                if (isCompleteBar)
                    SoundManager.sharedManager().playEffect(m_BarFillCompleteSound);
            });

            yield return StartCoroutine(flow.waitForCompletion());
        }

        public void DisplayInitialState(MelriRia.CompositeResultSet compResultSet)
        {
        }

        public override void DisplayInitialState(MelriRia.ResultSet spinResult)
        {
            // Restores the bar from saved result data without animation. m_CollectTarget must
            // already be set by init because it divides the percent.
            foreach (ISideExperienceResultData result in spinResult.GetSideExperiencesResultData())
            {
                if (result.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
                {
                    SymbolSideBarSideExperienceResultData barData = (SymbolSideBarSideExperienceResultData)result;
                    m_CurrentScore = barData.data.numberOfSymbolsCollected;
                    displayedReward = barData.data.currentReward;
                    updateCollectBarGraphics(m_CurrentScore, m_CurrentScore / (float)m_CollectTarget);
                }
            }
            // The simulated click runs onBarClick, so the tooltip shows for about 4.6 seconds
            // after loading.
            barButton.SimulateClick();
        }

        /// <summary>
        /// Snaps the bar and text without animation. Killing the fill tweens first keeps a running
        /// fill from overwriting the new progress.
        /// </summary>
        private void updateCollectBarGraphics(int _score, float percent)
        {
            m_CurrentScore = _score;

            Go.killAllTweensWithTarget(m_BarFill);

            m_CollectText.text = string.Format("{0}/{1}", _score, m_CollectTarget);
            m_BarFill.progress = percent;
        }

        private void onBarClick()
        {
            Go.killAllTweensWithTarget(tooltip);
            // Each click kills tooltip tweens and rebuilds the chain, restarting the 0.3-second
            // fade-in, 4-second hold and 0.3-second fade-out.
            chain = new GoTweenChain();

            GoTween tween = tooltip.Fade(0.3f, 1f);
            GoTween nextTween = tooltip.Fade(0.3f, 0);

            chain.append(tween).appendDelay(4).append(nextTween);
            // The flag clears only when the chain completes, so spin start can detect a tooltip
            // still on screen.
            chain.setOnCompleteHandler(delegate(AbstractGoTween t) { toolTipAnimationIsRunning = false; });

            toolTipAnimationIsRunning = true;
            chain.play();
        }

        private void OnDestroy()
        {
            // Stops the tweens that target this component and its sprites so they are no longer
            // driven after destruction.
            Go.killAllTweensWithTarget(this);
            Go.killAllTweensWithTarget(m_BarFrameSprite);
            Go.killAllTweensWithTarget(m_ShootBarParticleTarget);
            Go.killAllTweensWithTarget(tooltip);
        }
    }
}
