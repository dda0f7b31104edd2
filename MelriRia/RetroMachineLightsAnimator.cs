/*
 * Plays a win light show on four rows of sprite bars around a machine. Most IEntryPointsAnimator
 * entry points lead to runOnWinAnimation, which starts a show only once until onWinCoroutineStart
 * clears the block. runStageWinAnimation stops any show still running, resets the bars to their
 * dim color and starts one of five coroutines picked at random. Each coroutine grays the
 * background, switches the bars on and flashes them all at full alpha. It then plays its pattern
 * by moving bar alpha between 1 and 0.5, clears isPreviousAnimationRunning, restores the
 * background and hides the bars.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
    public class RetroMachineLightsAnimator : MonoBehaviour, IEntryPointsAnimator
    {
        // Serialized props
        [SerializeField] Color m_LightsColor;

        // Public
        public SpriteRenderer[] upperYellowBars;
        /// <summary>
        /// All four arrays are walked with the index range of upperYellowBars, so each must be at
        /// least that long and index i addresses the matching bar on every side.
        /// </summary>
        public SpriteRenderer[] lowerYellowBars;
        public SpriteRenderer[] leftYellowBars;
        public SpriteRenderer[] rightYellowBars;

        // Serialized
        [SerializeField] SpriteRenderer m_Bg;

        /// <summary>
        /// Set by the first win trigger and cleared only by onWinCoroutineStart, so repeated
        /// triggers during one win start a single show.
        /// </summary>
        bool blockAnimationFromRunningAgain = false;

        /// <summary>
        /// Handle to the running pattern; it is stopped only while isPreviousAnimationRunning is
        /// true, which each pattern clears near its end.
        /// </summary>
        Coroutine previousAnimationCoroutine = null;
        bool isPreviousAnimationRunning = false;

        /// <summary>
        /// Re-arms the show for the next win; without this call every later trigger is ignored.
        /// </summary>
        public void onWinCoroutineStart()
        {
            blockAnimationFromRunningAgain = false;
        }

        public void beforeAllLinesShow()
        {
            runOnWinAnimation();
        }

        /// <summary>
        /// Scatter, bonus, jackpot, scatter-spin, win-line and before-lines triggers all request
        /// the same gated show.
        /// </summary>
        public void runScatterWinAnimation()
        {
            runOnWinAnimation();
        }

        public void runBonusWinAnimation()
        {
            runOnWinAnimation();
        }

        public void runJackpotWinAnimation()
        {
            runOnWinAnimation();
        }

        public void runScatterSpinAnimation()
        {
            runOnWinAnimation();
        }

        /// <summary>
        /// The spin result is not read; this call only requests the shared show.
        /// </summary>
        public void runWinLinesAnimation(ISpinResult spinResult)
        {
            runOnWinAnimation();
        }
        public void resetEntryPointsData()
        {
        }

        public void runBigWinAnimation(IWin win)
        {
        }

        // IEntryPointsAnimator
        public bool ShouldAnimateOnScatterSpin { get; set; }

        /// <summary>
        /// Gate shared by all entry points: the first call after re-arming starts a show, and later
        /// calls return without effect.
        /// </summary>
        void runOnWinAnimation()
        {
            if (!blockAnimationFromRunningAgain)
            {
                blockAnimationFromRunningAgain = true;
                runStageWinAnimation();
            }
        }

        /// <summary>
        /// Starts with every bar hidden, so bars only appear during a show.
        /// </summary>
        void Awake()
        {
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                // Set to off
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }

        void runStageWinAnimation()
        {
            // get the color and alpha values to be used in the animations
            m_Bg.color = Color.gray;
            // Bars are switched on here, but if a show is running the block below switches them
            // off again. The chosen coroutine switches them back on in its first step, which runs
            // inside StartCoroutine before its first yield.
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            // The dim state used between flashes: the configured light color at half alpha.
            Color lightResetColor = m_LightsColor;
            lightResetColor.a = 0.5f;
            if (isPreviousAnimationRunning)
            {
                // Stopping the coroutine skips its own cleanup, so the background, visibility and
                // colors are reset here instead.
                StopCoroutine(previousAnimationCoroutine);
                // reset emissive color to previous animation
                m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
                for (int i = 0; i < upperYellowBars.Length; i++)
                {
                    upperYellowBars[i].gameObject.SetActive(false);
                    rightYellowBars[i].gameObject.SetActive(false);
                    lowerYellowBars[i].gameObject.SetActive(false);
                    leftYellowBars[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < upperYellowBars.Length; i++)
                {
                    upperYellowBars[i].color = lightResetColor;
                    rightYellowBars[i].color = lightResetColor;
                    lowerYellowBars[i].color = lightResetColor;
                    leftYellowBars[i].color = lightResetColor;
                }
                for (int i = 0; i < upperYellowBars.Length; i++)
                {
                    upperYellowBars[i].color = lightResetColor;
                    rightYellowBars[i].color = lightResetColor;
                    lowerYellowBars[i].color = lightResetColor;
                    leftYellowBars[i].color = lightResetColor;
                }
            }
            // Set before the new coroutine starts; each pattern sets it back to false just before
            // its cleanup.
            isPreviousAnimationRunning = true;
            // run a random animation each time onWin is called. You can specify animations on the cases (ie case 1: blink_animation)
            switch (Random.Range(0, 5))
            {
                // Random.Range with integers excludes the upper bound, so cases 0 to 4 cover every
                // possible result.
                case 0:
                    previousAnimationCoroutine = StartCoroutine(runBlinkAnimation());
                    break;
                case 1:
                    previousAnimationCoroutine = StartCoroutine(runUpperRightLowerLeftAnimation());
                    break;
                case 2:
                    previousAnimationCoroutine = StartCoroutine(runRunningRightLightsAnimation());
                    break;
                case 3:
                    previousAnimationCoroutine = StartCoroutine(runSporadicBlinkAnimation());
                    break;
                case 4:
                    previousAnimationCoroutine = StartCoroutine(runCrossLightAnimation());
                    break;
            }
        }

        /// <summary>
        /// Flashes all bars together: full for 0.2 s, then four steps switching between bright and
        /// dim, with waits of 0.6, 0.2, 0.6 and 0.6 s, about 2.2 s in all.
        /// </summary>
        IEnumerator runBlinkAnimation()
        {
            // set to grey to dampen animation
            m_Bg.color = Color.gray;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            // blink effect
            Color tempColorHolder = m_LightsColor;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // Holds the opening full flash before the bars drop to the dim alpha.
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // Starts bright, so steps 0 and 2 are bright and steps 1 and 3 dim; the last step
            // leaves the bars dim before cleanup.
            bool isOn = true;
            for (int i = 0; i < 4; i++)
            {
                tempColorHolder.a = isOn ? 1f : 0.5f;
                for (int j = 0; j < upperYellowBars.Length; j++)
                {
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    lowerYellowBars[j].color = tempColorHolder;
                    leftYellowBars[j].color = tempColorHolder;
                }
                for (int j = 0; j < upperYellowBars.Length; j++)
                {
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    lowerYellowBars[j].color = tempColorHolder;
                    leftYellowBars[j].color = tempColorHolder;
                }
                isOn = !isOn;
                // Only step 1 waits 0.2 s, so the dim-to-bright change in the middle comes
                // quickly.
                float timeToWait = 0;
                if (i == 1)
                {
                    timeToWait = 0.2f; // make the loop end go back and forth before ending
                }
                else
                {
                    timeToWait = 0.6f;
                }
                yield return new WaitForSeconds(timeToWait);
            }
            // Cleared before cleanup so runStageWinAnimation no longer stops this finished
            // coroutine or repeats its reset.
            isPreviousAnimationRunning = false;
            // reset to original color
            m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Alternates even and odd bars: after a 0.5 s full flash, six 0.2 s steps swap which half
        /// is bright, about 1.7 s in all.
        /// </summary>
        IEnumerator runSporadicBlinkAnimation()
        {
            // set to grey this to dampen the light
            m_Bg.color = Color.gray;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            Color tempColorHolder = m_LightsColor;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // show all lights, wait for 0.5 seconds and set the animation to start from the same state
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // sync blinking. Set the initial light state to on or off(true or false);
            for (int k = 0; k < 6; k++)
            {
                // Even steps light even indices and odd steps light odd indices; e.g. with k = 1,
                // bars 1, 3 and 5 are bright and bars 0, 2 and 4 dim.
                bool isOn = false;
                if (k % 2 == 0) // means we need even syncing
                {
                    isOn = true;
                }
                for (int i = 0; i < upperYellowBars.Length; i++)
                {
                    // blink with even syncing if we start with on
                    if (i % 2 == 0) // blink with even syncing
                    {
                        tempColorHolder.a = isOn ? 1f : 0.5f;
                        upperYellowBars[i].color = tempColorHolder;
                        rightYellowBars[i].color = tempColorHolder;
                        lowerYellowBars[i].color = tempColorHolder;
                        leftYellowBars[i].color = tempColorHolder;
                    }
                    else
                    {
                        // odd index
                        tempColorHolder.a = isOn ? 0.5f : 1f;
                        upperYellowBars[i].color = tempColorHolder;
                        rightYellowBars[i].color = tempColorHolder;
                        lowerYellowBars[i].color = tempColorHolder;
                        leftYellowBars[i].color = tempColorHolder;
                    }
                }
                yield return new WaitForSeconds(0.2f);
            }
            // Returns every bar to dim, since the last step left half of them bright.
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            isPreviousAnimationRunning = false;
            // reset to original color
            m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs a chase along the bars: three lights two apart move up the index at 0.05 s per
        /// index, then a short tail lights the last four indices, so at least four bars are needed.
        /// </summary>
        IEnumerator runRunningRightLightsAnimation()
        {
            // set to grey this to dampen the light
            m_Bg.color = Color.gray;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            Color tempColorHolder = m_LightsColor;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // show all lights, wait for 0.5 seconds and set the animation to start from the same state
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            // At index i, bars i, i-2 and i-4 light together; e.g. at i = 5, bars 5, 3 and 1 glow,
            // then all three dim before the next index.
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
                if (i >= 2)
                {
                    upperYellowBars[i - 2].color = tempColorHolder;
                    lowerYellowBars[i - 2].color = tempColorHolder;
                    rightYellowBars[i - 2].color = tempColorHolder;
                    leftYellowBars[i - 2].color = tempColorHolder;
                }
                if (i >= 4)
                {
                    upperYellowBars[i - 4].color = tempColorHolder;
                    lowerYellowBars[i - 4].color = tempColorHolder;
                    rightYellowBars[i - 4].color = tempColorHolder;
                    leftYellowBars[i - 4].color = tempColorHolder;
                }
                // Each group stays lit 0.05 s, so with 8 bars the forward run takes 0.4 s.
                yield return new WaitForSeconds(0.05f);
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
                if (i >= 2)
                {
                    upperYellowBars[i - 2].color = tempColorHolder;
                    rightYellowBars[i - 2].color = tempColorHolder;
                    lowerYellowBars[i - 2].color = tempColorHolder;
                    leftYellowBars[i - 2].color = tempColorHolder;
                }
                if (i >= 4)
                {
                    upperYellowBars[i - 4].color = tempColorHolder;
                    rightYellowBars[i - 4].color = tempColorHolder;
                    lowerYellowBars[i - 4].color = tempColorHolder;
                    leftYellowBars[i - 4].color = tempColorHolder;
                }
            }
            // With 8 bars, i = 4 lights 4 and 6, i = 3 lights 5 and 7, then i = 2 and i = 1 light
            // 6 and 7 alone. The index Length - i + 2 stays in range because it is only used when
            // i > 2.
            for (int i = 4; i > 0; i--) // i = 2 delayed backwards, i = 4, go backwards by 2(blink the remaining two lights on the right)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                rightYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                lowerYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                leftYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                if (i > 2) // this will delay backward animation by 2 lights
                {
                    upperYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    lowerYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    rightYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                }
                yield return new WaitForSeconds(0.05f);
                tempColorHolder.a = 0.5f;
                upperYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                lowerYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                leftYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                rightYellowBars[upperYellowBars.Length - i].color = tempColorHolder;
                if (i > 2) // this will delay backward animation by 2 lights
                {
                    upperYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    lowerYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                    rightYellowBars[upperYellowBars.Length - i + 2].color = tempColorHolder;
                }
            }
            isPreviousAnimationRunning = false;
            m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sends a light around in a loop: upper and right run up the index while lower and left
        /// run down it, at 0.025 s per index, repeated twice with a 0.2 s pause.
        /// </summary>
        IEnumerator runUpperRightLowerLeftAnimation()
        {
            // dampen effect
            m_Bg.color = Color.gray;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            Color tempColorHolder = m_LightsColor;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < upperYellowBars.Length; j++)
                {
                    tempColorHolder.a = 1f;
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    // Mirrored index: with 8 bars, j = 0 lights upper[0], right[0], lower[7] and
                    // left[7].
                    lowerYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;

                    yield return new WaitForSeconds(0.025f);
                    tempColorHolder.a = 0.5f;
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    lowerYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                }
                // Pause between the two laps; the bars stay dim during it.
                yield return new WaitForSeconds(0.2f);
            }
            isPreviousAnimationRunning = false;
            // reset to original color
            m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sends two lights from opposite ends of every side so they meet and cross in the middle,
        /// at 0.025 s per index, twice with a 0.2 s pause.
        /// </summary>
        IEnumerator runCrossLightAnimation()
        {
            m_Bg.color = Color.gray;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(true);
                rightYellowBars[i].gameObject.SetActive(true);
                lowerYellowBars[i].gameObject.SetActive(true);
                leftYellowBars[i].gameObject.SetActive(true);
            }
            Color tempColorHolder = m_LightsColor;
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 1f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                tempColorHolder.a = 0.5f;
                upperYellowBars[i].color = tempColorHolder;
                rightYellowBars[i].color = tempColorHolder;
                lowerYellowBars[i].color = tempColorHolder;
                leftYellowBars[i].color = tempColorHolder;
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < upperYellowBars.Length; j++)
                {
                    tempColorHolder.a = 1f;
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    lowerYellowBars[j].color = tempColorHolder;
                    leftYellowBars[j].color = tempColorHolder;
                    // With 8 bars, j = 0 lights 0 and 7 and j = 3 lights 3 and 4. Past the middle
                    // the pair moves back out, and with an odd count the middle step lights a
                    // single bar.
                    upperYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    rightYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    lowerYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    yield return new WaitForSeconds(0.025f);
                    tempColorHolder.a = 0.5f;
                    upperYellowBars[j].color = tempColorHolder;
                    rightYellowBars[j].color = tempColorHolder;
                    lowerYellowBars[j].color = tempColorHolder;
                    leftYellowBars[j].color = tempColorHolder;
                    upperYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    rightYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    lowerYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                    leftYellowBars[upperYellowBars.Length - 1 - j].color = tempColorHolder;
                }
                yield return new WaitForSeconds(0.2f);
            }
            isPreviousAnimationRunning = false;
            // reset to original color
            m_Bg.color = new Color(0.75f, 0.75f, 0.75f, 1f);
            for (int i = 0; i < upperYellowBars.Length; i++)
            {
                upperYellowBars[i].gameObject.SetActive(false);
                rightYellowBars[i].gameObject.SetActive(false);
                lowerYellowBars[i].gameObject.SetActive(false);
                leftYellowBars[i].gameObject.SetActive(false);
            }
        }
    }
}
