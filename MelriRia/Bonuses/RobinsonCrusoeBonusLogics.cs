/*
 * Runs a bonus where the player alternates left and right presses to move a bow and stick, each
 * press adding the next pre-generated result to the score. setup stores the target score,
 * subscribes to both buttons, builds the result list and caches the particle systems. startBonus
 * then shows instructions, and dismissing them enables the right button. Each press tweens the bow
 * and stick, and the stick tween's completion scales particles by the score fraction and ends the
 * bonus once no results remain. The end routine then plays win effects, animates the score panel
 * and invokes the close callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRia.Bonuses
{

    public class RobinsonCrusoeBonusLogics : MonoBehaviour, ITwoButtonsBonusLogics
    {

        int denomanator;

        // Partical systems
        public GameObject playRandomOnPressParticleGroup;
        public GameObject changeStartSizeByScoreParticleGroup;
        public GameObject changeStartLifetimeByScoreParticleGroup;
        public GameObject winnigParticlesGroup;

        /// <summary>
        /// Filled by initParticleSystems from the children of the public groups; each originals
        /// array lines up index for index with its systems array.
        /// </summary>
        ParticleSystem[] randomOnPress;
        ParticleSystem[] sizeByScore;
        float[] originalSizes;

        ParticleSystem[] lifetimeByScore;
        float[] originalLifetimes;

        /// <summary>
        /// Size-driven systems are played on the first press only; lifetime-driven ones are played
        /// once the score fraction first reaches 0.25, and the flag then stops repeat Play calls.
        /// </summary>
        bool didStartBySizeParticles = false;
        bool didStartByLifetimeParticles = false;
        ParticleSystem[] winParticles;

        /// <summary>
        /// Sprite names for the stick, indexed by state; presses only target states 0 (left) and 2
        /// (right).
        /// </summary>
        public static readonly string[] STICK_STATES_NAMES = new string[]{"stick1", "stick2", "stick3"};

        private System.Action onClose;

        private tk2dUIItem leftButton;
        private tk2dUIItem rightButton;
        private int finalScore;

        public GameObject bow;
        public tk2dSprite stick;
        private int state;

        public GameObject scoreTextObject;
        private ITextComponent scoreText;

        /// <summary>
        /// Out-of-range values are ignored, so no caller or tween can index past the sprite names;
        /// valid values swap the stick sprite.
        /// </summary>
        public int stateProp {
            set
            {
                if (value < 0 || value >= STICK_STATES_NAMES.Length)
                    return;

                state = value;
                stick.SetSprite(STICK_STATES_NAMES[state]);
            }

            get
            {
                return state;
            }
        }

        private int currentScore;
        /// <summary>
        /// Setting the score also rewrites the on-screen text, so scoreText must already be
        /// resolved in Awake.
        /// </summary>
        public int scoreProp
        {
            set
            {
                currentScore = value;
                scoreText.text = string.Empty + currentScore;
            }
            get
            {
                return currentScore;
            }
        }

        /// <summary>
        /// Payout entries, consumed from the front, one per press; an empty list marks the end of
        /// the bonus.
        /// </summary>
        private List<BonusResultEntry> _bonusResults;

        private GoTween stickMoveTween;
        private GoTween bowTween;

        public tk2dUIItem instructionsButton;
        public GameObject  instructions;
        public GameObject instructionsGraphics;

        /// <summary>
        /// Resolves the text component before scoreProp is first set, and reads the denominator
        /// from an AbstractBonus expected on the same GameObject.
        /// </summary>
        void Awake()
        {
            scoreText = scoreTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
            stick.SetSprite(STICK_STATES_NAMES[state]);
            scoreProp = 0;
            stateProp = 0;
            denomanator = this.GetComponent<AbstractBonus>().LOWEST_BONUS_DENOMINATOR;
        }

        /// <summary>
        /// Must run before startBonus: every press uses the result list and particle systems built
        /// here, and both buttons stay disabled until the instructions are dismissed.
        /// </summary>
        public void setup(int score, tk2dUIItem leftButton, tk2dUIItem rightButton, System.Action onClose)
        {
            this.finalScore = score;
            this.leftButton = leftButton;
            this.rightButton = rightButton;
            this.onClose = onClose;

            leftButton.OnClick += onLeftButtonClicked;
            rightButton.OnClick += onRightButtonClicked;

            generateResults();
            initParticleSystems();

            setEnableLeft(false);
            setEnableRight(false);
        }

        /// <summary>
        /// Centers the instructions panel (keeping its z) and waits for a tap; the slide-out
        /// completion enables only the right button, so the first press is a right press.
        /// </summary>
        public void startBonus()
        {
            instructions.SetActive(true);
            instructions.transform.localPosition = new Vector3(0.0f, 0.0f, instructions.transform.localPosition.z);
            instructionsButton.OnClick += () =>
            {
                // The graphics slide to x = 1700 over 0.25 s before the panel is hidden.
                GoTween tween = instructionsGraphics.transform.localPositionTo(0.25f, new Vector3(1700.0f, 0.0f, -100.0f));
                tween.setOnCompleteHandler((AbstractGoTween t) =>
                {
                    instructions.SetActive(false);
                    setEnableLeft(false);
                    setEnableRight(true);
                });
                Go.addTween(tween);
            };
        }

        private void endBonus()
        {
            StartCoroutine(endRoutine());
        }


        public AudioClip fireBurningSound;

        public List<AudioClip> sparksSounds;

        public List<AudioClip> stickSounds;

        /// <summary>
        /// Reached after the last result is consumed: updateButtonsState sees an empty list and
        /// disables both buttons, then the fire sound and win particles play.
        /// </summary>
        private IEnumerator endRoutine()
        {
            updateButtonsState(state);
            SoundManager.sharedManager().playEffect(fireBurningSound, null);

            foreach (ParticleSystem system in winParticles)
                system.Play();

            yield return new WaitForSeconds(2.5f);

            // After 2.5 s the score panel (the score text's parent) rises 450 units and scales to
            // 1.5 over 2 s; onClose fires 4 s later, after the animation has finished.
            GameObject scorePanel = this.scoreTextObject.transform.parent.gameObject;

            Go.addTween(scorePanel.transform.positionTo(2.0f, new Vector3(scorePanel.transform.position.x, scorePanel.transform.position.y + 450.0f, scorePanel.transform.position.z)));
            Go.addTween(scorePanel.transform.scaleTo(2.0f, 1.5f));

            yield return new WaitForSeconds(4.0f);


            if (onClose != null)
                onClose();
        }

        private void onLeftButtonClicked()
        {
            onButtonPressed(true);
        }

        private void onRightButtonClicked()
        {
            onButtonPressed(false);
        }

        /// <summary>
        /// Both buttons are disabled, then updateButtonsState re-enables only the opposite one; for
        /// example, a left press sets state 0, so only the right button is enabled next.
        /// </summary>
        private void onButtonPressed(bool isLeft)
        {
            if (_bonusResults.Count == 0)
                return; // Something is wrong!

            float duration = 0.1f;

            setEnableLeft(false);
            setEnableRight(false);

            // A right press moves the bow +20 in x and targets stick state 2; a left press moves
            // it -20 and targets state 0.
            float step = 20f;
            int state = 2; // if right

            if (isLeft)
            {
                state = 0;
                step *= -1f;
            }

            updateButtonsState(state);

            // Earlier bow and stick tweens are completed before new ones are built, so the bow's
            // new target is measured from a settled position rather than from mid-move.
            if (this.bowTween != null)
                this.bowTween.complete();

            if (this.stickMoveTween != null)
                this.stickMoveTween.complete();

            this.bowTween = this.bow.transform.positionTo(duration, new Vector3(this.bow.transform.position.x + step, this.bow.transform.position.y, this.bow.transform.position.z));
            this.bowTween.setOnCompleteHandler(delegate(AbstractGoTween tween)
                {
                }
            );

            GoTweenConfig config = new GoTweenConfig();
            // Tweens stateProp toward the target state over a third of the 0.1 s duration, so the
            // setter swaps the stick sprite; the completion handler drives particles, sounds and
            // the end check.
            IntTweenProperty stateProperty = new IntTweenProperty("stateProp", state);
            config.addTweenProperty(stateProperty);
            this.stickMoveTween = new GoTween(this, duration / 3.0f, config,delegate(AbstractGoTween tween)
                {
                    updateParticles();

                    playRandomSound(sparksSounds);
                    playRandomSound(stickSounds);

                    if (_bonusResults.Count == 0)
                        endBonus();
                }
            );

            // The score rises at press time, before the tweens run, so updateParticles in the
            // completion handler already sees the new total; removing the entry here lets the
            // completion's empty check end the bonus after the last press.
            scoreProp += (int)_bonusResults[0].EntryValue;
            _bonusResults.Remove(_bonusResults[0]);

            Go.addTween(this.stickMoveTween);
            Go.addTween(this.bowTween);
        }

        /// <summary>
        /// State 0 enables right, state 2 enables left, state 1 disables both, and an empty result
        /// list disables both regardless of state.
        /// </summary>
        private void updateButtonsState(int state)
        {
            if (_bonusResults.Count == 0)
            {
                setEnableLeft(false);
                setEnableRight(false);
                return;
            }

            if (state == 0)
            {
                setEnableLeft(false);
                setEnableRight(true);
            }
            else if (state == 1)
            {
                setEnableLeft(false);
                setEnableRight(false);
            }
            else if (state == 2)
            {
                setEnableLeft(true);
                setEnableRight(false);
            }
        }

        private void generateResults()
        {
            UnlimitedLengthWithInventoryBonusResultsGenerator generator = (UnlimitedLengthWithInventoryBonusResultsGenerator)
                BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.UnlimitedLengthWithInventory);

            // Passes finalScore and the list 5, 10, 15, 20, 25 to the generator; each returned
            // entry's EntryValue is added to the score on one press.
            this._bonusResults = generator.GenerateBonusResultWithRepetitions(finalScore, new List<int>(new int[]{ 5, 10, 15, 20, 25 }));
        }

        private void initParticleSystems()
        {
            // Size systems start at half their set size and lifetime systems at zero lifetime, so
            // the score drives both up from there; the set values are saved for scaling.
            randomOnPress = playRandomOnPressParticleGroup.GetComponentsInChildren<ParticleSystem>();

            sizeByScore = changeStartSizeByScoreParticleGroup.GetComponentsInChildren<ParticleSystem>();
            originalSizes = new float[sizeByScore.Length];
            for (int i = 0; i < sizeByScore.Length; i++)
            {
                originalSizes[i] = sizeByScore[i].startSize;
                sizeByScore[i].startSize *= 0.5f;
            }

            lifetimeByScore = changeStartLifetimeByScoreParticleGroup.GetComponentsInChildren<ParticleSystem>();
            originalLifetimes = new float[lifetimeByScore.Length];
            for (int i = 0; i < originalLifetimes.Length; i++)
            {
                originalLifetimes[i] = lifetimeByScore[i].startLifetime;
                lifetimeByScore[i].startLifetime = 0.0f;
            }

            winParticles = winnigParticlesGroup.GetComponentsInChildren<ParticleSystem>();
        }


        /// <summary>
        /// Runs after each stick tween: it fires one random burst, rescales sizes and lifetimes
        /// from the current score, then marks the size systems as started so later calls only
        /// rescale.
        /// </summary>
        private void updateParticles()
        {
            playRandomParticle();
            updateSizeOfParticles();
            updateLifetimeOfParticles();

            didStartBySizeParticles = true;
        }

        private void playRandomParticle()
        {
            int rand = UnityEngine.Random.Range(0, randomOnPress.Length);
            randomOnPress[rand].Play();
        }

        private void playRandomSound(List<AudioClip> sounds)
        {
            int rand = UnityEngine.Random.Range(0, sounds.Count);
            SoundManager.sharedManager().playEffect(sounds[rand], null);
        }


        private void updateSizeOfParticles()
        {
            // The score fraction is floored to twentieths, then square-rooted: score 37 of 100
            // gives 0.37, which floors to 0.35, and sqrt gives about 0.59 of the original size.
            float percent = (float)scoreProp / (float)finalScore;
            percent = Mathf.Sqrt((int)(percent * 20) / 20.0f);

            // At the full score new particles get zero size.
            if (percent == 1.0f)
                percent = 0.0f;

            for (int i = 0; i < sizeByScore.Length; i++)
            {
                sizeByScore[i].startSize = (float)(originalSizes[i] * percent);
                if (!didStartBySizeParticles)
                    sizeByScore[i].Play();
            }
        }

        private void updateLifetimeOfParticles()
        {
            // This quantized value only decides when playback starts: below 0.25 it is 0,
            // otherwise it is floored to fifths and squared, so 0.30 becomes 0.2, then 0.04, which
            // is above zero.
            float percent = (float)currentScore / (float)finalScore;
            if (percent < 0.25f)
                percent = 0.0f;

            percent = Mathf.Pow((int)(percent * 5.0f) / 5.0f, 2);
            for (int i = 0; i < lifetimeByScore.Length; i++)
            {
                // The lifetime itself scales with the unquantized fraction; score 20 of 100 sets
                // 0.2 of the original even before these systems have been played.
                lifetimeByScore[i].startLifetime = (float)(originalLifetimes[i] * ((float)scoreProp / (float)finalScore));

                if (!didStartByLifetimeParticles)
                    if (percent > 0.0f)
                    {
                        lifetimeByScore[i].Play();
                        // The started flag is set only after the last system has played, so all of
                        // them get their Play call in the same pass.
                        if (i == lifetimeByScore.Length - 1)
                            didStartByLifetimeParticles = true;
                    }
            }
        }

        /// <summary>
        /// Disabling the tk2dUIItem blocks clicks; the sprite keeps its RGB while its alpha is
        /// dimmed to 0.25 or restored to 1.
        /// </summary>
        private void setEnableLeft(bool enable)
        {
            this.leftButton.enabled = enable;
            float alpha = 1.0f;
            if (!enable)
                alpha = 0.25f;

            tk2dSprite buttonSprite = leftButton.gameObject.GetComponent<tk2dSprite>();

            buttonSprite.color = new Color(buttonSprite.color.r, buttonSprite.color.g, buttonSprite.color.b, alpha);
        }

        /// <summary>
        /// Same as setEnableLeft, for the right button.
        /// </summary>
        private void setEnableRight(bool enable)
        {
            this.rightButton.enabled = enable;
            float alpha = 1.0f;
            if (!enable)
                alpha = 0.25f;

            tk2dSprite buttonSprite = rightButton.gameObject.GetComponent<tk2dSprite>();

            buttonSprite.color = new Color(buttonSprite.color.r, buttonSprite.color.g, buttonSprite.color.b, alpha);
        }
    }


}
