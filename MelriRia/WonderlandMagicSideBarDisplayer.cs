/*
 * Drives the symbol-collection side bar for the Wonderland Magic machine. DisplayInitialState
 * loads progress and counts from the result set. On a sidebar win, DisplaySideExperience stages
 * the target values in the m_Next fields and flies a particle from each counted symbol to the bar,
 * and the first arrival starts a one-time growing tween. That flow reports completion as soon as
 * it begins. A bar that reached progress 1 then plays the completion sound, waits, drains to zero
 * and switches to the next collection target before onWinEnd gets the win amount. showBarAnimation
 * and openInstructions are separate entry points for sliding the bar and showing the help screen.
 */
using TMPro;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WonderlandMagicSideBarDisplayer : AbstractSymbolCollectBarDisplayer
    {
        public GameObject particleToShootPrefab;
        public GameObject effectOnSymbolPrefab;
        public float effectOnSymbolPrefabDestroyDelay = 1f;

        public WonderlandMagicSideBarInstructionsScreen m_Instructions;
        public GameObject barContainer;

        //The type of ease it will have when the a symbol is flying to the bar.
        public GoEaseType shootItemEaseType;

        /// <summary>
        /// Stored preference key. Once it is set, DisplayInitialState stops opening the
        /// instructions, so changing the string would make them open once more.
        /// </summary>
        public static readonly string DID_SEE_SIDE_BAR_INSTRUCTIONS = "DID_SEE_SIDE_BAR_INSTRUTIONS";

        /**
         * The progrees bar.
         */
        public ProgressBar progressBar;

        /**
         * The target to which we shoot all the items
         * this will be the progress bar.
         */
        public GameObject targetToShoot;

        public TextMeshPro progressInText;

        /**
         * The delay to wait before draining the bar.
         */
        public float completeExperienceDelay = 0.75f;

        public AudioClip symbolFlyToBarSoundEffect;
        public AudioClip barLevelRisingSoundEffect;
        public AudioClip barCompletionSoundEffect;

        /**
         * The original idea of x symbol to complete the side bar.
         */
        public int m_NumberOfSymbolsToCollect;

        /**
        * The next idea of x symbol to complete the side bar.
        * */
        int m_NextNumberOfSymbolsToCollect;

        int _numberOfSymbolsCollected;

        /// <summary>
        /// Setting this rewrites the "collected / to collect" label using the current
        /// m_NumberOfSymbolsToCollect, so that field must be updated first when both change.
        /// playDrainingAnimation tweens this property by its name.
        /// </summary>
        public int m_NumberOfSymbolsCollected
        {
            get
            {
                return _numberOfSymbolsCollected;
            }
            set
            {
                _numberOfSymbolsCollected = value;
                progressInText.text = string.Format("{0} / {1}", Tools.getNumericFormatString(value), Tools.getNumericFormatString(m_NumberOfSymbolsToCollect));
            }
        }

        public TextMeshPro currentRewardText;

        /// <summary>
        /// Targets copied from the win in prepareForWinAnimtion and applied only when the growing
        /// animation starts.
        /// </summary>
        float m_NextProgress;
        int m_NextNumberOfSymbolsCollected;

        /**
         * The OnComplete handler.
         */
        Action OnAnimationComplete;
        /// <summary>
        /// Guards tryStartingGrowingAnimtion so that many landing particles start the growth only
        /// once per win.
        /// </summary>
        bool m_DidStartAnimtion;

        /**
         * The shoot duration.
         */
        public float shootToBarDuration = 0.5f;

        /**
        * The bar Growing Animation duration.
        */
        public float barGrowingAnimationDuration = 1.5f;

        /**
             * The current Progress.
             */
        float _progress;

        /**
         * # Gets the progress of this bar.
         */
        public float progress
        {
            get
            {
                return _progress;
            }
            set
            {
                // Every write, including each tween step driven through the "progress" property
                // name, is pushed straight to progressBar.
                _progress = value;
                progressBar.progress = _progress;
            }
        }

        public tk2dUIItem instructionsButton;
        private bool isEnabled = false;

        string resourceRequestTag;

        protected override void init(MachineSettings settings)
        {
            // Keeps the machine tag for the completion and draining calls.
            resourceRequestTag = settings.MACHINE_TAG;
        }

        private bool m_InFreeSpins;

        public override void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            m_InFreeSpins = spinResult.hasScatter;
        }

        public override void DisplayInitialState(ResultSet spinResult)
        {
            // Only SYMBOL_SIDE_BAR_EXPERIENCE entries are used; all other entries are ignored.
            var sideExperineces = spinResult.GetSideExperiencesResultData();
            foreach (var item in sideExperineces)
            {
                if (item.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
                {
                    var sideBar = (SymbolSideBarSideExperienceResultData)item;

                    progress = sideBar.data.progress;

                    // The target is set before the collected count so the label built in the
                    // setter shows the new denominator.
                    m_NumberOfSymbolsToCollect = sideBar.data.numberOfSymbolsToCollect;
                    m_NumberOfSymbolsCollected = sideBar.data.numberOfSymbolsCollected;

                    // The first time the key is missing, the instructions open and the key is
                    // stored so they do not open again.
                    if (!PlayerPreferencesWriter.HasKey(DID_SEE_SIDE_BAR_INSTRUCTIONS))
                    {
                        PlayerPreferencesWriter.SetString(DID_SEE_SIDE_BAR_INSTRUCTIONS, "yes");
                        openInstructions();
                    }
                }

            }
        }

        public override void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // For a sidebar win, win must also be a SymbolSideBarSideExperienceWin. For any other
            // side win type nothing is shown and onWinEnd is not called.
            var sidebarWin = (ISideExperienceWin)win;

            if (sidebarWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN)
            {
                var sideBarSideExperienceWin = (SymbolSideBarSideExperienceWin)win;
                var symbols = sideBarSideExperienceWin.getSymbolsSideExperienceData();

                List<Symbol> symbolsList = new List<Symbol>();

                foreach (var item in symbols)
                {
                    symbolsList.Add(item.symbol);
                }

                // The nested callbacks fix the order: particles and growth come first, then the
                // optional completion and drain, and only then onWinEnd with the win amount.
                prepareForWinAnimtion(symbolsList, sideBarSideExperienceWin, resourceRequestTag, delegate
                {
                    onGrownAnimtionEnd(sideBarSideExperienceWin, delegate
                    {
                        onWinEnd(sideBarSideExperienceWin.getWinAmount());
                    });
                });
            }
        }

        private void onGrownAnimtionEnd(SymbolSideBarSideExperienceWin win, Action onEnd)
        {
            // This is an exact comparison, so only a progress of exactly 1.0 triggers the
            // completion. Anything less ends right away.
            if (win.data.progress == 1.0f)
            {
                completeExperinceAnimation(resourceRequestTag, onEnd);
            }
            else
            {
                onEnd();
            }
        }

        /**
        * Prepares the bar for the animtion allowing to end immediatly.
        */
        public void prepareForWinAnimtion(List<Symbol> symbolsList, SymbolSideBarSideExperienceWin sideExperienceWin, string resourceRequestTag, Action OnComplete)
        {
            // These values are staged but not shown yet. tryStartingGrowingAnimtion applies them
            // when the first particle lands.
            m_NextProgress = sideExperienceWin.data.progress;
            OnAnimationComplete = OnComplete;
            m_NumberOfSymbolsToCollect = sideExperienceWin.data.numberOfSymbolsToCollect;
            m_NextNumberOfSymbolsCollected = sideExperienceWin.data.numberOfSymbolsCollected;
            m_NextNumberOfSymbolsToCollect = sideExperienceWin.data.nextNumberOfSymbolsToCollect;
            m_DidStartAnimtion = false;


            // Aims one unit lower on z than the bar, so the particles end in front of it.
            Vector3 targetPos = targetToShoot.transform.position + new Vector3(0, 0, -1);

            // With no symbols, no particle will ever land to start the growth, so it starts here.
            // Otherwise the fly sound plays once for the whole batch.
            if (symbolsList.Count == 0)
            {
                tryStartingGrowingAnimtion();
            }
            else
            {
                if (symbolFlyToBarSoundEffect != null)
                    SoundManager.sharedManager().playEffectFromClip(symbolFlyToBarSoundEffect);
            }

            foreach (var symbolInGame in symbolsList)
            {
                ShootParticleFromSymbol(symbolInGame, targetPos);
            }
        }

        /**
        * Will shoot the balls from a symbol to the side bar.
        */
        private void ShootParticleFromSymbol(Symbol symbol, Vector3 target)
        {
            GameObject shotParticle = Instantiate(particleToShootPrefab);
            shootItem(symbol.transform, shotParticle, target, shootToBarDuration);

            GameObject symbolEffect = Instantiate(effectOnSymbolPrefab);
            symbolEffect.transform.position = symbol.transform.position + new Vector3(0, 0, -0.5f);
            // Parented to the symbol so it follows it, and destroyed after
            // effectOnSymbolPrefabDestroyDelay (1 s by default).
            symbolEffect.transform.parent = symbol.transform;

            Destroy(symbolEffect, effectOnSymbolPrefabDestroyDelay);
        }

        /**
         * Will call growing animation once.
         */
        public void tryStartingGrowingAnimtion()
        {
            if (m_DidStartAnimtion)
            {
                return;
            }

            m_DidStartAnimtion = true;
            // The label jumps to the new count at once while the bar fill tweens.
            m_NumberOfSymbolsCollected = m_NextNumberOfSymbolsCollected;

            GoTweenFlow flow = new GoTweenFlow();
            GoTweenConfig tweenConfig = new GoTweenConfig();
            FloatTweenProperty prop = new FloatTweenProperty("progress", m_NextProgress);
            tweenConfig.addTweenProperty(prop);

            // Grows to m_NextProgress in half of barGrowingAnimationDuration, which is 0.75 s with
            // the default 1.5.
            GoTween animation = new GoTween(this, barGrowingAnimationDuration * 0.5f, tweenConfig, delegate (AbstractGoTween tween)
            {
            });

            flow.insert(0.0f, animation);

            // OnAnimationComplete fires when the flow begins, not when it ends, so the completion
            // check and onWinEnd run while the bar is still rising.
            flow.setOnBeginHandler(delegate (AbstractGoTween tween)
            {
                OnAnimationComplete();
            });

            if (barLevelRisingSoundEffect != null)
                SoundManager.sharedManager().playEffectFromClip(barLevelRisingSoundEffect);

            flow.play();
        }

        void Awake()
        {
            instructionsButton.OnClick += openInstructions;

            // The hidden position in showBarAnimation is measured from this value, captured once
            // here.
            m_DefaultPosition = barContainer.transform.position;
            m_Instructions.gameObject.SetActive(false);
        }

        void Start()
        {
            // Syncs the backing field with the bar's starting value; the setter writes the same
            // value back to the bar.
            progress = progressBar.progress;
        }

        /**
         * Plays blinking animtion and then starts side bar experice draining.
         */
        public void completeExperinceAnimation(string resourceRequestTag, Action onComplete)
        {
            StartCoroutine(completeExperinceAnimationRoutine(resourceRequestTag, onComplete));
        }

        IEnumerator completeExperinceAnimationRoutine(string resourceRequestTag, Action onComplete)
        {
            if (barCompletionSoundEffect != null)
                SoundManager.sharedManager().playEffectFromClip(barCompletionSoundEffect);

            // Gives the completion sound completeExperienceDelay (0.75 s by default) before the
            // drain starts.
            yield return new WaitForSeconds(completeExperienceDelay);

            playDrainingAnimation(resourceRequestTag, onComplete);
        }

        /**
         * Plays the draining animation and loads temp bar on complete.
         */

        public void playDrainingAnimation(string resourceRequestTag, Action onComplete)
        {
            GoTweenFlow flow = new GoTweenFlow();

            // The bar and the counter drain together over a third of barGrowingAnimationDuration,
            // which is 0.5 s with the default 1.5.
            float duration = barGrowingAnimationDuration / 3;

            GoTweenConfig tweenConfig = new GoTweenConfig();
            FloatTweenProperty prop = new FloatTweenProperty("progress", 0.0f);
            tweenConfig.addTweenProperty(prop);

            var animation = new GoTween(this, duration, tweenConfig);

            GoTweenConfig animationConfig = new GoTweenConfig();
            // Tweens the collected-count property down to 0, so the label counts down as the bar
            // empties.
            IntTweenProperty intProperty = new IntTweenProperty("m_NumberOfSymbolsCollected", 0);
            animationConfig.addTweenProperty(intProperty);

            var numberOfSymbolsAnimtion = new GoTween(this, duration, animationConfig, delegate (AbstractGoTween tween)
            {
                // The new target is set before the count is reset, so the label reads "0 / next
                // target".
                m_NumberOfSymbolsToCollect = m_NextNumberOfSymbolsToCollect;
                m_NumberOfSymbolsCollected = 0;
            });

            flow.insert(0.0f, animation);
            flow.insert(0.0f, numberOfSymbolsAnimtion);

            flow.setOnCompleteHandler(delegate (AbstractGoTween tween)
            {
                onComplete();
            });

            flow.play();
        }

        /**
         * Shoot an item to target and destory it.
         */
        void shootItem(Transform parent, GameObject itemToShoot, Vector3 target, float duration)
        {
            // Stays hidden until its tween initialises.
            itemToShoot.SetActive(false);

            itemToShoot.transform.parent = parent;

            GoTween goTween = itemToShoot.transform.positionTo(duration, target);
            goTween.setOnInitHandler(delegate (AbstractGoTween tween)
            {
                Transform objTarget = (Transform)((GoTween)tween).target;
                // The start point is taken when the tween begins: the symbol's position, 4 units
                // lower on z.
                objTarget.position = objTarget.parent.position + new Vector3(0f, 0f, -4);
                objTarget.gameObject.SetActive(true);
            });
            goTween.easeType = shootItemEaseType;
            goTween.setOnCompleteHandler(delegate (AbstractGoTween tween)
            {
                // Only the first landing particle does anything here; later calls stop at the
                // m_DidStartAnimtion guard.
                tryStartingGrowingAnimtion();

                Transform objTarget = (Transform)((GoTween)tween).target;
                GameObject obj = objTarget.gameObject;
                ParticleSystem[] particleSystems = obj.GetComponentsInChildren<ParticleSystem>();

                foreach (ParticleSystem p in particleSystems)
                {
                    // Particle systems are detached and stopped so their live particles can
                    // finish, then destroyed after duration plus start lifetime. The emptied
                    // object is destroyed at once.
                    p.transform.parent = null;
                    p.Stop();
                    Destroy(p.gameObject, p.duration + p.startLifetime);
                }

                Destroy(obj);
            });

            Vector3 targetScale = new Vector3(0.4f, 0.4f, 0.4f);

            Go.addTween(goTween);

            // Shrinks to 0.4 over the same duration as the flight.
            GoTween goTween2 = (itemToShoot.transform.scaleTo(duration, targetScale));

            Go.addTween(goTween2);
        }

        public void openInstructions()
        {
            // isEnabled stops a second open while the screen is up; the close handler clears it.
            if(!isEnabled)
            {
                
                m_Instructions.gameObject.SetActive(true);
                isEnabled = true;
                m_Instructions.Show();
                m_Instructions.OnClose += delegate
                {
                    isEnabled = false;
                    m_Instructions.gameObject.SetActive(false);
                };
            }
        }

        private bool m_BarIsHidden;
        private Vector3 m_DefaultPosition;

        public void showBarAnimation(bool show)
        {
            Go.killAllTweensWithTarget(barContainer);

            // Hiding slides the bar 300 units left of its default position with a BackIn ease.
            // Showing returns it with BackOut. Each move takes 0.5 s.
            if (!show)
                Go.to(barContainer.transform, 0.5f, new GoTweenConfig().position(m_DefaultPosition + Vector3.left * 300f).setEaseType(GoEaseType.BackIn));
            else
                Go.to(barContainer.transform, 0.5f, new GoTweenConfig().position(m_DefaultPosition).setEaseType(GoEaseType.BackOut));

            m_BarIsHidden = !show;
        }
    }
}
