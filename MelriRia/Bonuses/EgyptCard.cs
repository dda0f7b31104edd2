/*
 * A coffin-style card that shows its result sprite and text behind a door. On reveal, the door
 * lifts 300 units over 3 seconds while a coroutine shakes it sideways; then a win or again sound
 * plays and the stored callback fires. Start records the door's resting local position.
 * displayReset compares the door against that position: if the door has moved, it lowers the door,
 * snaps it back and fires the callback, and otherwise it fires the callback at once. Reset only
 * clears the flag and callback and re-enables the button.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class EgyptCard : AbstractCard
    {
        public Action onAnimationEnd;

        public tk2dTextMesh cardText;

        public tk2dUIItem cardButton;

        public GameObject doorSprite;

        public SpriteRenderer spriteRenderer;

        public ParticleSystem hitParticles;

        public AudioClip coffinOpenSound;
        public AudioClip coffinCloseSound;
        public AudioClip againSound;
        public AudioClip winSound;

        public ParticleSystem againParticles;

        /// <summary>
        /// Captured in Start; displayReset uses it to tell whether the door is open and to snap it
        /// back exactly.
        /// </summary>
        private Vector3 doorSpriteStartPosition;

        private void Start()
        {
            cardButton.OnClick += OnCardClick;
            // This must be recorded before any lift, or displayReset would treat the open position
            // as closed.
            doorSpriteStartPosition = doorSprite.transform.localPosition;
            Reset();
        }

        public override void OnCardClick()
        {
            if (onCardTouch != null)
            {
                onCardTouch(this, null);
            }
        }

        public override void displayReset(Action onAnimationEnd)
        {
            this.onAnimationEnd = onAnimationEnd;
            cardButton.enabled = false;
            wasRevealed = true;

            // An unrevealed card still has its door in place, so it completes immediately; the
            // controller still counts that completion.
            if (doorSprite.transform.localPosition != doorSpriteStartPosition)
            {
                lowerDoor(() =>
                {
                    // The sideways shake steps can leave the door off its recorded spot, so it is
                    // set back exactly after the relative lowering.
                    doorSprite.transform.localPosition = doorSpriteStartPosition;
                    onAnimationEnd();
                });
            }
            else
            {
                onAnimationEnd();
            }
        }

        private void lowerDoor(Action animationEnd)
        {
            // The open sound's AudioSource is kept so it can be stopped when the tween ends,
            // before the close sound plays.
            AudioSource effectSource = SoundManager.sharedManager().playEffectFromClip(coffinOpenSound);
            GoTweenConfig downConfig = new GoTweenConfig();
            downConfig.setEaseType(GoEaseType.ExpoInOut);
            downConfig.delay = 0.5f;

            // Relative move of 300 units down over 1 second after a 0.5 second delay, undoing the
            // lift's 300 units up.
            PositionTweenProperty down = new PositionTweenProperty(new Vector3(0, -300, 0), true, true);
            downConfig.addTweenProperty(down);

            downConfig.setEaseType(GoEaseType.SineIn);

            GoTween lowerDoorTween = new GoTween(doorSprite.transform, 1f, downConfig, (tween) =>
               {
                   // Hides the AGAIN particles that Display may have switched on.
                   againParticles.gameObject.SetActive(false);
                   SoundManager.sharedManager().StopEffect(effectSource);
                   SoundManager.sharedManager().playEffect(coffinCloseSound);
                   hitParticles.Play();
                   animationEnd();
               });
            Go.addTween(lowerDoorTween);
        }

        private IEnumerator shakeDoorRoutine()
        {
            // Shakes the door for 2.5 seconds at 50 units per second, reversing direction every
            // 0.1 seconds. The timer starts at half a swing, so the first swing lasts 0.05 seconds
            // (about 2.5 units right). Later swings move about 5 units, which keeps the door
            // swaying around its start. On the frame a swing ends, the door does not move; the
            // timer restarts at 0 and the direction flips.
            float max_duration = 2.5f;
            float max_sideways_duration = 0.1f;
            float sideways_duration = max_sideways_duration / 2;
            float duration = 0f;
            float xShakeOffset = 50;
            while (duration < max_duration)
            {
                duration += Time.deltaTime;
                sideways_duration += Time.deltaTime;
                if (sideways_duration < max_sideways_duration)
                {
                    doorSprite.transform.localPosition += new Vector3(xShakeOffset * Time.deltaTime, 0, 0);
                }
                else
                {
                    sideways_duration = 0;
                    xShakeOffset *= -1;
                }
                yield return null;
            }
        }

        private void liftDoor(Action animationEnd)
        {
            AudioSource effectSource = SoundManager.sharedManager().playEffectFromClip(coffinOpenSound);
            GoTweenConfig upConfig = new GoTweenConfig();
            upConfig.setEaseType(GoEaseType.ExpoInOut);
            // The lift runs 3 seconds, linear, after a 0.2 second delay. The shake coroutine
            // started below runs alongside it from the first frame.
            upConfig.delay = 0.2f;

            PositionTweenProperty up = new PositionTweenProperty(new Vector3(0, 300, 0), true, true);
            upConfig.addTweenProperty(up);

            upConfig.setEaseType(GoEaseType.Linear);

            GoTween liftDoorTween = new GoTween(doorSprite.transform, 3f, upConfig, (tween) =>
               {
                   SoundManager.sharedManager().StopEffect(effectSource);
                   animationEnd();
               });
            Go.addTween(liftDoorTween);

            StartCoroutine(shakeDoorRoutine());
        }

        /// <summary>
        /// Selected in Display and used in the lift's completion to choose the sound.
        /// </summary>
        enum DisplaySound
        {
            WIN,
            AGAIN,
            NONE
        }

        public override void Display(TreasureData treasureData, Sprite sprite, Action onAnimationEnd)
        {
            if (wasRevealed == false)
            {

                this.onAnimationEnd = onAnimationEnd;
                wasRevealed = true;
                cardButton.enabled = false;

                string resultText = string.Empty;
                DisplaySound resultSound = DisplaySound.NONE;
                // Particles are cleared first and turned back on only for an AGAIN result.
                againParticles.gameObject.SetActive(false);
                // A positive amount takes precedence and gets text plus the win sound. AGAIN with
                // 0 gets the again sound. END gets no text and no sound.
                if (0 < treasureData.winAmount)
                {
                    resultText = treasureData.winAmount.ToString();
                    resultSound = DisplaySound.WIN;
                }
                else if (treasureData.type == TreasureType.AGAIN)
                {
                    resultSound = DisplaySound.AGAIN;
                    againParticles.gameObject.SetActive(true);
                }

                StartCoroutine(DisplayRoutine(resultText, sprite, resultSound));
            }
        }

        private IEnumerator DisplayRoutine(string text, Sprite sprite, DisplaySound sound)
        {

            // The sprite and text are set before the door moves, so lifting the door uncovers the
            // result.
            spriteRenderer.gameObject.SetActive(true);
            spriteRenderer.sprite = sprite;
            cardText.text = text;

            liftDoor(() =>
            {
                if (sound == DisplaySound.WIN)
                {
                    SoundManager.sharedManager().playEffect(winSound);
                }
                else if (sound == DisplaySound.AGAIN)
                {
                    SoundManager.sharedManager().playEffect(againSound);
                }
                // Fires the callback stored by Display once the lift completes, about 3.2 seconds
                // after the reveal starts.
                onAnimationEnd();
            });

            // The coroutine ends after one frame; the timing comes from the tween, not from this
            // routine.
            yield return null;
        }

        public override void Disable()
        {
            cardButton.enabled = false;
        }

        public override void Enable()
        {
            // Revealed cards stay disabled even when the controller enables all cards.
            if (wasRevealed == false)
            {
                cardButton.enabled = true;
            }
        }

        /// <summary>
        /// Door position, sprite and text are left as they are; displayReset has already closed the
        /// door before the controller calls this.
        /// </summary>
        public override void Reset()
        {
            onAnimationEnd = null;
            wasRevealed = false;
            cardButton.enabled = true;
        }

        private void Update()
        {

        }
    }
}
