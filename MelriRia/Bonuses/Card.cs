/*
 * A lever-style card that drops into place on start, spins through the shared sprites when
 * revealed, and lifts away and drops back for a reset. Display and displayReset each store a
 * completion callback in onAnimationEnd. The spin routine fires it at the end of a reveal, and the
 * drop tween fires it at the end of a reset. Reset clears the callback and returns the card to its
 * resting look. Tweens run through Go, and sounds play through SoundManager.
 */
using UnityEngine;
using System;
using System.Collections;

namespace MelriRia.Bonuses
{
    public class Card : AbstractCard
    {
        public Action onAnimationEnd;

        public tk2dUIItem cardButton;

        public tk2dTextMesh cardText;

        public SpriteRenderer spriteRenderer;

        /// <summary>
        /// Sprite names passed to Tools.replaceSprite on the button: the down name is used while
        /// spinning, the up name at rest.
        /// </summary>
        public string leverDownSpriteName;
        public string leverUpSpriteName;

        public Sprite startSprite;

        /// <summary>
        /// Delay before the initial drop in Start and before the lift in displayReset.
        /// </summary>
        public float flyDelay;

        public GameObject ElectricParticleSystem;

        public AudioClip metal_impact;
        public AudioClip spin_sound;
        public AudioClip spin_win_sound;
        public AudioClip spark_sound;

        private void Start()
        {
            cardText.gameObject.SetActive(false);
            cardButton.OnClick += OnCardClick;
            Reset();
            // prepare for flying
            this.gameObject.transform.position += new Vector3(0, 1000, 0);
            FlyDown(flyDelay);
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
            // Marking the card as revealed keeps Enable from turning the button back on while it
            // is flying.
            wasRevealed = true;
            cardButton.enabled = false;

            // FLY UP!
            FlyUp(flyDelay, () =>
            {
                FlyDown(1f);
            });
        }

        private void FlyUp(Action onEnd)
        {
            FlyUp(0f, onEnd);
        }

        private void FlyUp(float delay, Action onEnd)
        {
            GoTweenConfig flyConfig = new GoTweenConfig();
            flyConfig.setEaseType(GoEaseType.ExpoInOut);
            flyConfig.delay = delay;
            // Relative move of 1000 units up over 0.5 seconds; FlyDown's -1000 reverses it.
            PositionTweenProperty up = new PositionTweenProperty(new Vector3(0, 1000, 0), true, true);
            flyConfig.addTweenProperty(up);
            flyConfig.setEaseType(GoEaseType.SineIn);

            GoTween flyUp = new GoTween(this.gameObject.transform, 0.5f, flyConfig, (tween) =>
               {
                   // Resets the visuals while the card is out of view, so it comes back looking
                   // unrevealed.
                   spriteRenderer.sprite = startSprite;
                   Tools.replaceSprite(cardButton, leverUpSpriteName);
                   cardText.text = string.Empty;
                   onEnd();
               });
            Go.addTween(flyUp);
        }

        private void FlyDown()
        {
            FlyDown(0f);
        }

        private void FlyDown(float flyDelay)
        {
            GoTweenConfig flyConfig = new GoTweenConfig();
            flyConfig.setEaseType(GoEaseType.ExpoInOut);
            flyConfig.delay = flyDelay;

            PositionTweenProperty down = new PositionTweenProperty(new Vector3(0, -1000, 0), true, true);
            flyConfig.addTweenProperty(down);
            flyConfig.setEaseType(GoEaseType.SineIn);

            // On landing, plays the impact sound and invokes onAnimationEnd if one is stored.
            GoTween flyDown = new GoTween(this.gameObject.transform, 0.5f, flyConfig, (tween) =>
                {
                    SoundManager.sharedManager().playEffect(metal_impact);
                    if (onAnimationEnd != null)
                    {
                        onAnimationEnd();
                    }
                });
            Go.addTween(flyDown);
        }

        public override void Display(TreasureData treasureData, Sprite sprite, Action onAnimationEnd)
        {
            // A second Display on an already revealed card is ignored, so its callback never fires
            // twice.
            if (wasRevealed == false)
            {

                this.onAnimationEnd = onAnimationEnd;
                wasRevealed = true;
                cardText.gameObject.SetActive(true);
                cardButton.enabled = false;

                string resultText = string.Empty;
                // Only a positive amount is shown; AGAIN and END results carry 0, so their text
                // stays empty.
                if (0 < treasureData.winAmount)
                {
                    resultText = treasureData.winAmount.ToString();
                }

                // AGAIN gets the spark sound, END gets none, and every other type gets the win
                // sound.
                WinSound winSound = WinSound.NONE;
                if (treasureData.type == TreasureType.AGAIN)
                {
                    winSound = WinSound.SPARK;
                }
                else if (treasureData.type != TreasureType.END)
                {
                    winSound = WinSound.WIN;
                }
                StartCoroutine(DisplayRoutine(resultText, sprite, winSound));
            }
        }

        private IEnumerator DisplayRoutine(string text, Sprite sprite, WinSound winSound)
        {

            cardText.text = string.Empty;
            SoundManager.sharedManager().playEffect(spin_sound);
            Tools.replaceSprite(cardButton, leverDownSpriteName);
            spriteRenderer.gameObject.SetActive(true);

            // Runs 10 steps of 0.2 seconds each, so about 2 seconds of cycling. The index is
            // incremented before use and wraps at the list size: with 6 sprites it shows indices
            // 1,2,3,4,5,0,1,2,3,4.
            int updates = 10;
            int spritesIndex = 0;
            for (int i = 0; i < updates; i++)
            {
                spritesIndex++;
                if (sprites.Count <= spritesIndex)
                {
                    spritesIndex = 0;
                }
                spriteRenderer.sprite = sprites[spritesIndex];
                yield return new WaitForSeconds(0.2f);
            }
            // After the cycling, the sprite chosen by the controller for this result replaces the
            // last cycled one.
            spriteRenderer.sprite = sprite;
            cardText.text = text;

            if (winSound == WinSound.SPARK)
            {
                SoundManager.sharedManager().playEffect(spark_sound);
                // The particle object stays active until Reset turns it off.
                ElectricParticleSystem.SetActive(true);
            }
            else if (winSound == WinSound.WIN)
            {
                SoundManager.sharedManager().playEffect(spin_win_sound);
            }

            // On a reveal, the callback is fired here rather than by a tween.
            if (onAnimationEnd != null)
            {
                onAnimationEnd();
            }
        }

        public override void Disable()
        {
            cardButton.enabled = false;
        }

        public override void Enable()
        {
            // Only unrevealed cards are re-enabled, so the controller can call Enable on every
            // card after each pick.
            if (wasRevealed == false)
            {
                cardButton.enabled = true;
            }
        }

        /// <summary>
        /// Resets the visuals, callback and flag but does not move the card; positioning is handled
        /// by the fly tweens.
        /// </summary>
        public override void Reset()
        {
            ElectricParticleSystem.SetActive(false);
            spriteRenderer.sprite = startSprite;
            Tools.replaceSprite(cardButton, leverUpSpriteName);
            cardText.text = string.Empty;
            onAnimationEnd = null;
            wasRevealed = false;
            cardText.gameObject.SetActive(false);
            cardButton.enabled = true;
        }

        private void Update()
        {

        }

        /// <summary>
        /// Chosen in Display and read at the end of DisplayRoutine to select the closing sound.
        /// </summary>
        private enum WinSound
        {
            NONE,
            SPARK,
            WIN
        }
    }
}
