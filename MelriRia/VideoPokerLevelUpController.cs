/*
 * Runs a level-up popup. Construct caches the text components, stores the level, bonus and close
 * callback, and hides the bet-unlock text when no bet is unlocked. It then starts one chain: a
 * delay, a star that shrinks, bumps the shown level and regrows, then pop-ins of the bet-unlock
 * and reward texts. The first tap on either button calls the registered give-bonus action. After
 * 1.5 s it finishes any unfinished animation, releases the particle effect, closes the screen and
 * runs the close callback. registerGiveBonus must be called before that tap, since onClose invokes
 * m_giveBonus with no null check.
 */
using System;
using UnityEngine;
using TMPro;

namespace MelriRia
{
    /// <summary>
    /// Guarantees the Screen that Awake fetches and onClose closes.
    /// </summary>
    [RequireComponent(typeof (Screen))]
    public class VideoPokerLevelUpController : AbstarctLevelUpScreen
    {
        public tk2dUIItem screenButton;
        public tk2dUIItem closeButton;

        private ITextComponent levelText;
        private ITextComponent rewardText;
		private TextMeshPro betUnlockedText;

        public GameObject levelTextObject;
        public GameObject rewardTextObject;
		public GameObject betUnlockedTextObject;

        public GameObject star;
        public GameObject rewardUI;
        public GameObject atmosphereParticleEffect;

        public AudioClip m_levelUpSound;

        private System.Action<float> m_giveBonus;

        public int displayedLevelProp
        {
            get { return displayedLevel; }
            // The setter writes both the field and the label, so levelText must already be cached
            // by initTextAndUIMembers, which Construct calls first.
            set { displayedLevel = value; levelText.text = Tools.getNumericFormatString(value); }
        }

        public long displayedBonusAmountProp
        {
            get { return displayedBonusAmount; }
            set { rewardText.text = Tools.getNumericFormatString(value); displayedBonusAmount = value;}
        }

        private int displayedLevel;
        private long displayedBonusAmount;

        private bool levelAnimationCompleted;
        private bool closing;
        private GoTweenChain levelUpTween;
        /// <summary>
        /// Sets the pacing: a 0.75 s delay, 1.5 s for the star and 0.51 s for the reward pop, plus
        /// another 0.51 s when bet-unlock is shown, so the intro takes about 2.76 s or 3.27 s.
        /// </summary>
        private float baseTweenDuration = 0.75f;

        private void OnDestroy()
        {
            atmosphereParticleEffect = null;
            screenButton.OnClick -= onClose;
            closeButton.OnClick -= onClose;
        }

        private void Awake()
        {
            screen = GetComponent<Screen>();

            screenButton.OnClick += onClose;
            closeButton.OnClick += onClose;
        }

        private void onClose()
        {
            // Only the first tap on either button closes the screen and pays the bonus.
            if (closing)
            {
                return;
            }
            closing = true;
            // Only closeButton is disabled; repeated taps on screenButton are stopped by the
            // closing flag instead.
            closeButton.enabled = false;

            float giveBonusDelay = 1.5f;
            // The same 1.5 s is handed to the give-bonus action and used as the delay before the
            // screen closes.
            m_giveBonus(giveBonusDelay);

            GoTweenChain chain = new GoTweenChain();
            chain.appendDelay(giveBonusDelay);
            chain.setOnCompleteHandler(Tween => {
                // If tapped before the intro chain ends, the chain is jumped to its final state
                // and destroyed; the flag is set here directly rather than left to its completion
                // handler.
                if (!levelAnimationCompleted)
                {
                    levelUpTween.complete();
                    levelUpTween.destroy();
                    levelAnimationCompleted = true;
                }
                
                if (atmosphereParticleEffect != null)
                {
                    atmosphereParticleEffect.GetComponent<ParticleSystem>().Stop();
                    // Stopping lets live particles finish, and unparenting keeps the effect from
                    // following this object's transform once the screen closes.
                    atmosphereParticleEffect.transform.parent = null;
                }				
                
                screen.Close(() =>
                                             {
                    onCloseCallback();
                });
            });
            
            chain.play();
        }

        public override void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
        {
            initTextAndUIMembers();
            
            this.newLevel = newLevel;
            this.bonusAmount = bonusAmount;
            this.onCloseCallback = onCloseCallback;
            
            displayedBonusAmountProp = bonusAmount;
            // Starts one below so the star's increment lands on the new level; for newLevel 12 the
            // label reads 11, then 12.
            displayedLevelProp = newLevel - 1;
			
            // Without a bet unlock, the bet text is hidden and the reward is recentred; this must
            // precede startLevelUpExperience, whose reward tween checks that text's activeSelf.
            if (!LevelComponent.hasBetUnlock(newLevel))
            {
                removeNewMaxBetUI();
            }
			
            startLevelUpExperience();
        }

        private void removeNewMaxBetUI()
        {
            betUnlockedTextObject.SetActive(false);
            
            rewardUI.transform.position = new Vector3(this.gameObject.transform.position.x, rewardUI.transform.position.y, rewardUI.transform.position.z);
        }

        private void startLevelUpExperience()
        {
            levelUpTween = new GoTweenChain();
            
            levelUpTween.appendDelay(baseTweenDuration);
            levelUpTween.append(GetLevelAnimationTween());
            levelUpTween.append(GetRewardsAnimationTween());
            
            levelUpTween.setOnCompleteHandler(tween => 
                                              {
                levelAnimationCompleted = true;
            });
            
            levelUpTween.play();
        }
        
        private AbstractGoTween GetRewardsAnimationTween()
        {
            GoTweenChain tweenChain = new GoTweenChain();
            
            if (betUnlockedTextObject.activeSelf)
            {
                // Each pop first pulls the text forward in z almost instantly, then scales it to
                // 1.4 and back to 1 in two 0.25 s steps.
                tweenChain.append(betUnlockedTextObject.transform.localPositionTo(0.01f, new Vector3(betUnlockedTextObject.transform.localPosition.x, betUnlockedTextObject.transform.localPosition.y, -2)));
                tweenChain.append(betUnlockedTextObject.transform.scaleTo(baseTweenDuration / 3,
                                                                          new Vector3(1.4f, 1.4f, 1f)
                                                                          ));
                tweenChain.append(betUnlockedTextObject.transform.scaleTo(baseTweenDuration / 3,
                                                                          new Vector3(1, 1, 1)
                                                                          ));
            }
            
            tweenChain.append(rewardTextObject.transform.localPositionTo(0.01f, new Vector3(rewardTextObject.transform.localPosition.x, rewardTextObject.transform.localPosition.y, -3)));
            tweenChain.append(rewardTextObject.transform.scaleTo(baseTweenDuration / 3,
                                                                 new Vector3(1.4f, 1.4f, 1f)
                                                                 ));
            tweenChain.append(rewardTextObject.transform.scaleTo(baseTweenDuration / 3,
                                                                 new Vector3(1, 1, 1)
                                                                 ));
            
            return tweenChain;
        }
        
        private AbstractGoTween GetLevelAnimationTween()
        {
            GoTweenConfig scaleTweenConfig = new GoTweenConfig();
            ScaleTweenProperty scaleTo = new ScaleTweenProperty(new Vector3(0.1f, 0.1f, 1f));
            
            scaleTweenConfig.addTweenProperty(scaleTo);			
            
            // The level number changes when the star reaches its smallest size, before it regrows.
            GoTween scaleDown = new GoTween(star.transform, baseTweenDuration, scaleTweenConfig, tween =>
                                            {
                displayedLevelProp++;
            }
                                            );
            
            
            GoTweenChain starScaleChain = new GoTweenChain();
            
            starScaleChain.append(scaleDown);
            starScaleChain.append(star.transform.scaleTo(baseTweenDuration, new Vector3(1, 1, 1)));
            
            GoTweenFlow tweenFlow = new GoTweenFlow();
            tweenFlow.insert(0, starScaleChain);
			
            if(m_levelUpSound != null)
            {
                // The sound plays while the chain is being built in Construct, so it is heard
                // before the initial 0.75 s delay, not when the star animates.
                SoundManager.sharedManager().playEffectAndDestroy(m_levelUpSound);
            }
			
			return tweenFlow;
        }
        
        private void initTextAndUIMembers()
        {
			betUnlockedText = betUnlockedTextObject.GetComponent<TextMeshPro>();
            // Looked up by interface type, so any component implementing ITextComponent on these
            // objects serves as the label.
            levelText = (ITextComponent)levelTextObject.GetComponent(typeof(ITextComponent));
            rewardText = (ITextComponent)rewardTextObject.GetComponent(typeof(ITextComponent));
        }

        public void registerGiveBonus(System.Action<float> giveBonus)
        {
            // Assignment replaces any earlier action instead of adding to it.
            m_giveBonus = giveBonus;
        }
    }
}
