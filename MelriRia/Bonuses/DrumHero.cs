/*
 * Runs a timed drum-tapping bonus round. The start button fades out the intro and starts a 3-2-1
 * countdown. After it, the drums are enabled, the backing track plays and a progress indicator
 * travels to its end marker. Each frame, Update reads the track time to pulse drums whose beat is
 * under a second away, and each on-time tap adds 20 points. When the clip's length has elapsed, a
 * crowd bonus may be added and the win screen shows the total. Collect closes the screen and
 * passes drumScore to the StartBonus callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MelriRia;
using UnityEngine;

namespace MelriRia.Bonuses
{
    [RequireComponent(typeof(Screen))]
    public class DrumHero : AbstractBonus
    {
        [SerializeField]
        private Drum[] drumGameObjects = new Drum[8];

        [SerializeField]
        private tk2dTextMesh scoreWin;

        [SerializeField]
        private tk2dTextMesh countDownText;

        [SerializeField]
        private tk2dUIItem startBtn;

        [SerializeField]
        private GameObject introductionScreen;

        [SerializeField]
        private GameObject winScreen;

        [SerializeField]
        private tk2dUIItem collectBtn;

        [SerializeField]
        private TMPro.TextMeshPro rewardText;

        [SerializeField]
        private AudioClip drumPlayabackWithoutDrums;

        [SerializeField]
        private AudioClip drumMissSound;

        [SerializeField]
        private AudioClip drumHitSound;

        [SerializeField]
        private SpriteRenderer soundProgressBar;

        [SerializeField]
        private tk2dSprite soundProgressBarIndicator;

        [SerializeField]
        private tk2dTextMesh crowdBonusScore;

        [SerializeField]
        private SpriteRenderer crowdBonusBackground;

        [SerializeField]
        private tk2dSprite crowdBonusAnimation;

        [SerializeField]
        private AudioClip crowdBonusCheer;

        [SerializeField]
        private GameObject endOfSoundProgressBarIndicator;

        /// <summary>
        /// Set by StartBonus and invoked with the final drumScore once the screen has closed after
        /// Collect.
        /// </summary>
        private Action<int> onBonusEnd;

        /// <summary>
        /// The true running total. It grows by 20 per on-time hit and by any crowd bonus, while the
        /// displayed number catches up through scoreAmount tweens.
        /// </summary>
        private int drumScore;

        /// <summary>
        /// Gates the beat-pulse logic in Update. It is true from track start until the clip's
        /// length has elapsed.
        /// </summary>
        private bool shouldAllowDrumTouches;


        /// <summary>
        /// Below 300, the crowd bonus always tops the score up to 300. At or under 550, a random
        /// bonus may apply. Above 550, no bonus is given.
        /// </summary>
        private const int LOWEST_BONUS_THRESHOLD = 300, HIGHEST_BONUS_THRESHOLD = 550;

        /// <summary>
        /// Inclusive bounds of the random crowd bonus prize.
        /// </summary>
        private const int LOWEST_BONUS_PRIZE = 50, HIGHEST_BONUS_PRIZE = 200;

        /// <summary>
        /// Chance of the random crowd bonus, compared against a random roll rounded down to
        /// hundredths.
        /// </summary>
        private const double CROWD_BONUS_PROBABILITY = 0.33;

        private const int DRUM_HIT_ON_TIME_SCORE = 20;

        private const float X_OFFSET_FOR_HIT_REWARD_ANIMATION = 25f;

        /// <summary>
        /// Lead time in seconds: a drum starts pulsing once its beat is at most this far ahead of
        /// the track position.
        /// </summary>
        private const float TIME_OFFSET_FOR_DRUM_TAP = 1.0f;

        /// <summary>
        /// Returned by the sound manager when the track starts. Its time is the clock for every
        /// beat and tap check, so it must be set before shouldAllowDrumTouches turns on.
        /// </summary>
        private AudioSource audioSourceOfDrumTrack;

        private Screen screen;

        /// <summary>
        /// Prefab spawned above a drum on each on-time hit. It must carry a DrumHeroPointsScript.
        /// </summary>
        public GameObject m_Points ;

        //used for tweening the score amount behind the current path for showing +value points on drum hit
        private int scoreAmountValue;
        /// <summary>
        /// Count-up of the displayed score after a hit, kept so that a newer hit can finish it
        /// first.
        /// </summary>
        private GoTween scoreTween;
        private GoTween crowdBonusTween;
        /// <summary>
        /// These values double as indexes into drumGameObjects.
        /// </summary>
        private enum Drums
        {
            LEFTHAT,
            HIHAT,
            SNARE,
            LEFTTUM,
            BASEDRUM,
            RIGHTTUM,
            RIGHTHAT,
            TUM
        }

        /// <summary>
        /// Beat schedule. Each key is a time in seconds into the track, and its list names the
        /// drums to tap at that moment. Several beats call for two drums at once.
        /// </summary>
        List<KeyValuePair<float, List<Drums>>> drumOccurances = new List<KeyValuePair<float, List<Drums>>>
        {
            new KeyValuePair<float, List<Drums>>(1, new List<Drums>{Drums.BASEDRUM}),
            new KeyValuePair<float, List<Drums>>(2, new List<Drums>{Drums.BASEDRUM}),
            new KeyValuePair<float, List<Drums>>(3, new List<Drums>{Drums.BASEDRUM}),
            new KeyValuePair<float, List<Drums>>(4, new List<Drums>{Drums.SNARE}),
            new KeyValuePair<float, List<Drums>>(5, new List<Drums>{Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(6, new List<Drums>{Drums.SNARE}),
            new KeyValuePair<float, List<Drums>>(7, new List<Drums>{Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(8, new List<Drums>{Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(9, new List<Drums>{Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(10, new List<Drums>{Drums.TUM}),
            new KeyValuePair<float, List<Drums>>(11, new List<Drums>{Drums.RIGHTHAT}),
            new KeyValuePair<float, List<Drums>>(12, new List<Drums>{Drums.SNARE}),
            new KeyValuePair<float, List<Drums>>(13, new List<Drums>{Drums.HIHAT, Drums.LEFTTUM}),
            new KeyValuePair<float, List<Drums>>(14, new List<Drums>{Drums.HIHAT, Drums.RIGHTTUM}),
            new KeyValuePair<float, List<Drums>>(15, new List<Drums>{Drums.TUM, Drums.LEFTTUM}),
            new KeyValuePair<float, List<Drums>>(16, new List<Drums>{Drums.RIGHTTUM}),
            new KeyValuePair<float, List<Drums>>(17, new List<Drums>{Drums.TUM}),
            new KeyValuePair<float, List<Drums>>(18, new List<Drums>{Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(19, new List<Drums>{Drums.HIHAT, Drums.TUM}),
            new KeyValuePair<float, List<Drums>>(20, new List<Drums>{Drums.BASEDRUM, Drums.HIHAT}),
            new KeyValuePair<float, List<Drums>>(21, new List<Drums>{Drums.LEFTHAT}),
            new KeyValuePair<float, List<Drums>>(22, new List<Drums>{Drums.RIGHTHAT}),
            new KeyValuePair<float, List<Drums>>(23, new List<Drums>{Drums.TUM}),
            new KeyValuePair<float, List<Drums>>(24, new List<Drums>{Drums.RIGHTHAT}),
            new KeyValuePair<float, List<Drums>>(25, new List<Drums>{Drums.LEFTTUM}),
            new KeyValuePair<float, List<Drums>>(26, new List<Drums>{Drums.RIGHTTUM}),
            new KeyValuePair<float, List<Drums>>(27, new List<Drums>{Drums.BASEDRUM}),
            new KeyValuePair<float, List<Drums>>(28, new List<Drums>{Drums.BASEDRUM}),
            new KeyValuePair<float, List<Drums>>(29, new List<Drums>{Drums.BASEDRUM, Drums.RIGHTHAT})  
        };


        //used for tweening the score amount behind the current path for showing +points on drum hit

        public int scoreAmount
        {
            get{return scoreAmountValue;}
            set
            {
                // IntTweenProperty finds this property by the name "scoreAmount", so renaming it
                // breaks the score tweens. Each tween step writes the new value into the score
                // text.
                scoreAmountValue = value;
                scoreWin.text = scoreAmountValue.ToString();
            }
        }

        void Start()
        {
            SoundManager.sharedManager().stopSpinSound();
            scoreWin.text = drumScore.ToString();
            crowdBonusScore.text = string.Empty;
            screen = GetComponent<Screen>();
            startBtn.OnClick += fadeOutIntroScreen;
            // Drums are subscribed here but stay disabled until the countdown ends, so early taps
            // do nothing.
            foreach (Drum drum in drumGameObjects)
            {
                drum.drumItem.OnClickUIItem += onDrumClicked;
                drum.drumItem.enabled = false;
            } 
        }
        //Animation logic
        void Update()
        {
            // Every scheduled beat inside the lead window pulses its drums, unless
            // shouldShowTapAnimation rejects a drum. For example, at track time 3.2 the beat at 4
            // (SNARE) qualifies, while the beat at 3 does not because it is no longer ahead.
            if (shouldAllowDrumTouches)
            {
                foreach (KeyValuePair<float, List<Drums>> item in drumOccurances)
                {
                    if (validTimeToPlayTapAnimation(item.Key))
                    {
                        foreach (Drums drumValue in item.Value )
                        {
                            if(shouldShowTapAnimation((int)drumValue))
                            {
                                drumGameObjects[(int)drumValue].setIsPlayingTapAnimation(true);
                                drumGameObjects[(int)drumValue].changeTapSpriteState(true);
                                GoTweenConfig tweenConfig = new GoTweenConfig();
                                tweenConfig.addTweenProperty(new ScaleTweenProperty(new Vector3(1, 1, 1)));
                                // One-second scale tween of the tap sprite to unit scale. On
                                // completion it hides the sprite and clears the playing flag, so
                                // the drum can pulse for a later beat.
                                GoTween tween = new GoTween(drumGameObjects[(int)drumValue].tapSprite.transform, 1, tweenConfig, (tween2) =>
                                {
                                    drumGameObjects[(int)drumValue].changeTapSpriteState(false);
                                    drumGameObjects[(int)drumValue].setIsPlayingTapAnimation(false);
                                });
                                Go.addTween(tween);
                                // Stored on the drum so that an on-time hit can destroy the pulse
                                // early.
                                drumGameObjects[(int)drumValue].setScaleTween(tween);
                            } 
                        }
                    }    
                }
            }
        }

        public bool validTimeToPlayTapAnimation(float timeOccuranceOfDrum)
        {
            // True only when the beat lies strictly ahead of the track and no more than
            // TIME_OFFSET_FOR_DRUM_TAP away. With a beat at 4, track time 3.2 gives 0.8 and
            // passes, 2.9 gives 1.1 and fails, and 4.0 fails because the beat is no longer ahead.
            if(timeOccuranceOfDrum - audioSourceOfDrumTrack.time <= TIME_OFFSET_FOR_DRUM_TAP  && timeOccuranceOfDrum > audioSourceOfDrumTrack.time)
            {
               return true;
            } 
            else
            {
                return false;
            }
        }

        public bool shouldShowTapAnimation(int drumIndex)
        {
            // A drum that is already pulsing is skipped, so the same beat does not restart its
            // tween every frame.
            if(!drumGameObjects[drumIndex].getIsPlayingTapAnimation())
            {
                // A last-click time of exactly 0 marks a drum that has not been hit yet.
                if(drumGameObjects[drumIndex].getLastTimeDrumWasClicked() == 0)
                {
                    return true;
                }
                else
                {
                    // Both times are truncated to whole seconds by cutting their invariant-culture
                    // text at the decimal point, then compared. A last hit at 4.7 and a track time
                    // of 5.1 give 4 < 5, so the drum may pulse again. A track time of 4.9 gives 4
                    // < 4, so it stays quiet.
                    string lastClick = drumGameObjects[drumIndex].getLastTimeDrumWasClicked().ToString(CultureInfo.InvariantCulture);
                    int endIndex = lastClick.IndexOf(".");
                    if (endIndex != -1)
                    { 
                        lastClick = lastClick.Substring(0, endIndex); 
                    }
                    string currentTime = audioSourceOfDrumTrack.time.ToString(CultureInfo.InvariantCulture);
                    endIndex = currentTime.IndexOf(".");
                    if (endIndex != -1)
                    { 
                        currentTime = currentTime.Substring(0, endIndex); 
                    }
                    
                    if(int.Parse(lastClick) < int.Parse(currentTime))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void fadeOutIntroScreen()
        {
            // Unsubscribing first keeps repeated presses from starting more fades and countdowns.
            startBtn.OnClick -= fadeOutIntroScreen;
            // Once the fade ends, the intro is destroyed and the countdown begins.
            Tools.fadeOutRecursively(introductionScreen.transform, 0.5f, 0f, () =>
            {
                Destroy(introductionScreen);
                StartCoroutine(countdown());
            });
        }

        private IEnumerator countdown()
        {
            
            // Shows 3, 2 and 1 one second apart, then a blank half second, so the drums go live
            // 3.5 seconds after the intro is gone.
            countDownText.text = "3";
            yield return new WaitForSeconds(1.0f);
            countDownText.text = "2";
            yield return new WaitForSeconds(1.0f);
            countDownText.text = "1";
            yield return new WaitForSeconds(1.0f);
            countDownText.text = string.Empty;
            yield return new WaitForSeconds(0.5f);


            foreach (Drum drum in drumGameObjects)
            {
                drum.drumItem.enabled = true;
            }

            audioSourceOfDrumTrack = SoundManager.sharedManager().playEffectFromClip(drumPlayabackWithoutDrums);
            soundProgressBarIndicator.gameObject.SetActive(true);
            // The indicator travels for exactly the clip length, so it reaches the end marker as
            // the track ends.
            Go.addTween(soundProgressBarIndicator.transform.positionTo(drumPlayabackWithoutDrums.length, endOfSoundProgressBarIndicator.transform.position));
            // After the clip length, the beat pulses stop and the crowd bonus is computed. This
            // timer runs separately from the audio source's own playback.
            StartCoroutine(Tools.waitRoutine(drumPlayabackWithoutDrums.length, () =>
            {
                shouldAllowDrumTouches = false;
                calculateCrowdBonus();
            }));
            // Set last, after audioSourceOfDrumTrack is assigned, because Update reads that
            // source's time as soon as this is true.
            shouldAllowDrumTouches = true;       
        }
       

        public void onDrumClicked(tk2dUIItem sender)
        {
            // The Drum component is found by searching from the clicked item upward through its
            // parents.
            Drum drumThatWasClicked = sender.GetComponentInParent<Drum>();
            StartCoroutine(drumClickCoRoutine(drumThatWasClicked));
        }

        private IEnumerator drumClickCoRoutine(Drum drumThatWasClicked)
        {
            // The drum decides whether the tap was on time; a miss only plays the miss sound.
            if (drumThatWasClicked.wasDrumClickedInTime())
            {
                SoundManager.sharedManager().playEffect(drumHitSound);
                // Stops the pulse and records the hit time, so shouldShowTapAnimation waits for a
                // later whole second before pulsing this drum again.
                drumThatWasClicked.destroyScaleTween();
                drumThatWasClicked.setIsPlayingTapAnimation(false);
                drumThatWasClicked.setLastTimeDrumWasClicked(audioSourceOfDrumTrack.time);
                drumThatWasClicked.changeTapSpriteState(false);
                drumThatWasClicked.changeDrumSpriteOnState(true);
				drumScore += DRUM_HIT_ON_TIME_SCORE;

                //tween for the drum score for showing the + points to be displayed in the animation
                //check if the tween is running, if so , end it and set the text amount to the drumScore
                if (scoreTween != null)
                {
                    // Jumps an unfinished count-up to its end, so the new tween starts from the
                    // previous total.
                    scoreTween.complete();
                }
                //tween for the + points animation
                GoTweenConfig tweenConfig = new GoTweenConfig();
                // Counts scoreAmount up to the new drumScore over one second.
                IntTweenProperty tweenProp = new IntTweenProperty("scoreAmount", drumScore);
                tweenConfig.addTweenProperty(tweenProp);
                scoreTween = new GoTween(this, 1, tweenConfig);
                Go.addTween(scoreTween);
                // Shows the new total at once; the running tween then writes its intermediate
                // values over it.
                scoreWin.text = drumScore.ToString();

                Vector3 drumPosition = drumThatWasClicked.transform.position;
                // The label spawns 25 units left of the drum's x, at the height of the drum's top.
                Vector3 drumPositionCenter = new Vector3(drumPosition.x - X_OFFSET_FOR_HIT_REWARD_ANIMATION, drumThatWasClicked.getTopOfDrumPosition(), drumThatWasClicked.transform.position.z);
                GameObject points = (GameObject)Instantiate(m_Points, drumPositionCenter,Quaternion.identity);
                points.GetComponent<DrumHeroPointsScript>().m_Points.text = "+" + DRUM_HIT_ON_TIME_SCORE ;
               
                // The drum's lit sprite stays on for a tenth of a second as hit feedback.
                yield return new WaitForSeconds(0.1f);
                drumThatWasClicked.changeDrumSpriteOnState(false);
            } 
            else
            {
                SoundManager.sharedManager().playEffect(drumMissSound);
            }
        }

        public void calculateCrowdBonus()
        {
            // Worked cases: a score of 240 is below 300, so the bonus is 60 and the total becomes
            // 300 with no roll. A score of 400 rolls, and a roll from 0.01 to 0.33 adds 50 to 200.
            // A score of 600 goes straight to the win screen.
            bool bonusForLowScore = false;
            int bonusSum = 0;
            soundProgressBarIndicator.gameObject.SetActive(false);
			if (drumScore < LOWEST_BONUS_THRESHOLD)
            {
                bonusSum = LOWEST_BONUS_THRESHOLD - drumScore;
                bonusForLowScore = true;
            }

			if (drumScore <= HIGHEST_BONUS_THRESHOLD)
            {
                // The roll is rounded down to hundredths, and a rounded roll of 0 does not win, so
                // only 0.01 through 0.33 award the random bonus.
                double chance = System.Math.Floor(UnityEngine.Random.Range(0f, 1f) * 100f) / 100.0;
                if ((chance > 0 && chance <= CROWD_BONUS_PROBABILITY) || bonusForLowScore )
                {
                    int bonusAmount = 0;
                    if (!bonusForLowScore)
                    {

                        // Integer Range excludes its maximum, so the +1 makes 200 reachable.
                        bonusAmount = UnityEngine.Random.Range(LOWEST_BONUS_PRIZE, HIGHEST_BONUS_PRIZE + 1);
                  
                    }
                    else
                    {
                        bonusAmount = bonusSum;
                    }
                    // drumScore rises at once, but the shown score catches up only after the chain
                    // below.
                    drumScore += bonusAmount;
                    SoundManager.sharedManager().playEffect(crowdBonusCheer);
                    crowdBonusBackground.gameObject.SetActive(true);
                    crowdBonusAnimation.gameObject.SetActive(true);
                    crowdBonusScore.gameObject.SetActive(true);
                    crowdBonusScore.text = bonusAmount.ToString();
                    tk2dSpriteAnimator animator = crowdBonusAnimation.GetComponent<tk2dSpriteAnimator>();
                    animator.Play();
                    // Sequence: a 0.4 s wait, the label grows in over 0.5 s and holds for 1 s,
                    // flies to the score text just in front of the bonus background over 0.5 s,
                    // then shrinks away over 0.5 s.
                    GoTweenChain chain = new GoTweenChain();
                    chain.appendDelay(0.4f);
                    chain.append(crowdBonusScore.transform.scaleTo(0.5f, new Vector3(1f, 1f, 1f)));
                    chain.appendDelay(1.0f);
                    chain.append(crowdBonusScore.transform.positionTo(0.5f, new Vector3(scoreWin.transform.position.x, scoreWin.transform.position.y, crowdBonusBackground.transform.position.z - 0.1f)));
                    chain.append(crowdBonusScore.transform.scaleTo(0.5f, new Vector3(0, 0, 0)));
                    chain.play();
                    // Once the label arrives, the shown score counts up to the new total over one
                    // second. One second after that, the win screen appears.
                    chain.setOnCompleteHandler((tween) =>
                    {



                        GoTweenConfig tweenConfig = new GoTweenConfig();
                        IntTweenProperty tweenProp = new IntTweenProperty("scoreAmount", drumScore);
                        tweenConfig.addTweenProperty(tweenProp);
                        crowdBonusTween = new GoTween(this, 1, tweenConfig);
                        Go.addTween(crowdBonusTween);
                        crowdBonusTween.setOnCompleteHandler((t) =>
                         {
                             StartCoroutine(delayAfterCrowdBonus());
                         });
                        
                    });

                    


                } else
                {
                    // The roll missed, so there is no crowd bonus.
                    displayWinScreen();
                }

            }
            else
            {
                // Scores above 550 never get a crowd bonus.
                displayWinScreen();
            }
        }

        private IEnumerator delayAfterCrowdBonus()
        {
            yield return new WaitForSeconds(1.0f);
            displayWinScreen();
        }

        public void displayWinScreen()
        {
            // Shows the final drumScore, including any crowd bonus, and arms the Collect button.
            soundProgressBarIndicator.gameObject.SetActive(false);
            winScreen.SetActive(true);
            rewardText.text = drumScore.ToString();
            collectBtn.OnClick += collectPressed;
        }

        public void collectPressed()
        {
            // Unsubscribing first means only the first press fades out and closes the screen.
            collectBtn.OnClick -= collectPressed;
            Tools.fadeOutRecursively(winScreen.transform, 0.5f, 0f, () =>
            {
                Destroy(winScreen);
                screen.Close(() =>
                {
                    // The caller receives the final score only after the screen has finished
                    // closing.
                    onBonusEnd(drumScore);
                });
            });
           
        }



        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            // Registers the end callback that collectPressed later invokes with the round's
            // result.
            this.onBonusEnd += onBonusEnd;
        }

        public override BonusType getBonusType()
        {
            return BonusType.SKILL;
        }

        public override void SetupBonus(IBonusResultData bonusResultData)
        {

        }

    }
}
