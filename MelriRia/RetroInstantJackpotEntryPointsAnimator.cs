/*
 * Flashes bar GameObjects in one of five randomly chosen on/off patterns when a win-related entry
 * point fires. Each such entry point goes through runOnWinAnimation, which lets only the first
 * call through until onWinCoroutineStart re-arms it. runStageWinAnimation then stops any pattern
 * still flagged as running, switches all bars off and starts the new one. Patterns drive the bars
 * only through SetActive, and most join the yellow and purple arrays into one row per side, yellow
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace MelriRia
{
	public class RetroInstantJackpotEntryPointsAnimator : MonoBehaviour, IEntryPointsAnimator
	{
		/// <summary>
		/// Each upper array is walked by index together with its lower array, so each lower array
		/// needs at least as many entries as its upper one.
		/// </summary>
		public GameObject[] upperYellowBars;
		public GameObject[] lowerYellowBars;

		public GameObject[] upperPurpleBars;
		public GameObject[] lowerPurpleBars;

		public bool ShouldAnimateOnScatterSpin { set; get; }

		/// <summary>
		/// Set by the first trigger and cleared only by onWinCoroutineStart.
		/// </summary>
		private bool blockAnimationFromRunningAgain = false;

		private Coroutine previousAnimationCoroutine;
		/// <summary>
		/// Only the blink and running-lights patterns clear this flag when they end. After the
		/// other three it stays true, so the next start takes the stop-and-switch-off path.
		/// </summary>
		private bool isPreviousAnimationRunning = false;

		public void onWinCoroutineStart()
		{
			blockAnimationFromRunningAgain = false;
		}

		public void beforeAllLinesShow()
		{
			runOnWinAnimation();			
		}

		// Impl for IEntryPointsAnimator interface

		public void runScatterWinAnimation ()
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

		public void runWinLinesAnimation(ISpinResult spinResult)
		{
			runOnWinAnimation();
		}

		public void resetEntryPointsData()
		{
			// empty implementation
		}

		public void runBigWinAnimation(IWin win)
		{
			// empty implementation
		}

		private void runOnWinAnimation()
		{
			// Example: beforeAllLinesShow followed by runWinLinesAnimation starts one pattern, and
			// the second call is ignored until onWinCoroutineStart runs.
			if (blockAnimationFromRunningAgain == false)
			{
				blockAnimationFromRunningAgain = true;
				runStageWinAnimation();	
			}
		}

		private void runStageWinAnimation()
		{
			if (isPreviousAnimationRunning)
			{
				// Stopping first keeps the old coroutine from toggling bars after the new pattern
				// starts, and switching every bar off clears whatever it left lit.
				StopCoroutine(previousAnimationCoroutine);

				for (int i=0; i < upperPurpleBars.Length;i++)
				{
					upperPurpleBars[i].SetActive(false);
					lowerPurpleBars[i].SetActive(false);
				}
				for (int i=0; i < upperYellowBars.Length;i++)
				{
					upperYellowBars[i].SetActive(false);
					lowerYellowBars[i].SetActive(false);
				}
			}

			isPreviousAnimationRunning = true;
			// Unity's integer Random.Range excludes the upper bound, so this picks one of cases 0
			// to 4 with equal chance.
			switch (Random.Range(0,5)) 
			{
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
		/// Four steps switch all bars on, off, on, off, with waits of 0.6, 0.2, 0.6 and 0.6
		/// seconds. The pattern lasts 2 seconds and ends with everything off.
		/// </summary>
		private IEnumerator runBlinkAnimation()
		{
			bool isOn = true;
			for (int i = 0; i < 4; i ++)
			{
				for (int j = 0; j < upperYellowBars.Length; j++)
				{
					upperYellowBars[j].SetActive(isOn);
					lowerYellowBars[j].SetActive(isOn);
				}

				for (int j = 0; j < upperPurpleBars.Length; j++)
				{
					upperPurpleBars[j].SetActive(isOn);
					lowerPurpleBars[j].SetActive(isOn);
				}

				isOn = !isOn;
				float timeToWait = 0;
				if (i == 1)
				{
					timeToWait = 0.2f;
				}
				else
				{
					timeToWait = 0.6f;
				}
				yield return new WaitForSeconds(timeToWait);
			}
			isPreviousAnimationRunning = false;
		}

		private IEnumerator runSporadicBlinkAnimation()
		{
			// In the combined rows, indices 0 to upperYellowBars.Length - 1 are yellow and the
			// rest are purple; the lower rows use the same indices.
			GameObject[] upperBarToUse = new GameObject[upperPurpleBars.Length + upperYellowBars.Length];
			GameObject[] lowerBarToUse = new GameObject[lowerPurpleBars.Length + lowerYellowBars.Length];

			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				if (i < upperYellowBars.Length)
				{
					upperBarToUse[i] = upperYellowBars[i];
					lowerBarToUse[i] = lowerYellowBars[i];
				}
				else
				{
					upperBarToUse[i] = upperPurpleBars[i - upperYellowBars.Length];
					lowerBarToUse[i] = lowerPurpleBars[i - upperYellowBars.Length];
				}
			}

			// Six 0.2-second steps swap a checkerboard. On even steps the even-position bars are
			// on and the odd ones off, on odd steps the reverse, and the final loop turns
			// everything off.
			for (int i = 0; i < 6; i++)
			{
				bool isOn = false;
				if (i % 2 == 0)
				{
					isOn = true;
				}
				for (int j = 0; j < upperBarToUse.Length; j++)
				{
					if (j % 2 == 0)
					{
						upperBarToUse[j].SetActive(isOn);
						lowerBarToUse[j].SetActive(isOn);
					}
					else
					{
						upperBarToUse[j].SetActive(!isOn);
						lowerBarToUse[j].SetActive(!isOn);
					}
				}
				yield return new WaitForSeconds(0.2f);
			}
			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				upperBarToUse[i].SetActive(false);
				lowerBarToUse[i].SetActive(false);
			}
		}

		private IEnumerator runRunningRightLightsAnimation()
		{
			GameObject[] upperBarToUse = new GameObject[upperPurpleBars.Length + upperYellowBars.Length];
			GameObject[] lowerBarToUse = new GameObject[lowerPurpleBars.Length + lowerYellowBars.Length];

			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				if (i < upperYellowBars.Length)
				{
					upperBarToUse[i] = upperYellowBars[i];
					lowerBarToUse[i] = lowerYellowBars[i];
				}
				else
				{
					upperBarToUse[i] = upperPurpleBars[i - upperYellowBars.Length];
					lowerBarToUse[i] = lowerPurpleBars[i - upperYellowBars.Length];
				}
			}


			// Each 0.05-second step lights bar i and, when they exist, bars i - 2 and i - 4.
			// Example with six bars: step 5 lights bars 5, 3 and 1.
			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				upperBarToUse[i].SetActive(true);
				lowerBarToUse[i].SetActive(true);
				if (i >= 2)
				{
					upperBarToUse[i-2].SetActive(true);
					lowerBarToUse[i-2].SetActive(true);
				}
				if (i >= 4)
				{
					upperBarToUse[i-4].SetActive(true);
					lowerBarToUse[i-4].SetActive(true);
				}

				yield return new WaitForSeconds(0.05f);
				upperBarToUse[i].SetActive(false);
				lowerBarToUse[i].SetActive(false);
				if (i >= 2)
				{
					upperBarToUse[i-2].SetActive(false);
					lowerBarToUse[i-2].SetActive(false);
				}
				if (i >= 4)
				{
					upperBarToUse[i-4].SetActive(false);
					lowerBarToUse[i-4].SetActive(false);
				}
			}

			// The tail flashes the last four positions so the trailing lights run off the end.
			// With six bars, i = 4 lights 2 and 4, i = 3 lights 3 and 5, then 4, then 5. It needs
			// at least four combined bars, or the index Length - 4 goes negative.
			for (int i = 4; i > 0; i--)
			{
				upperBarToUse[upperBarToUse.Length - i].SetActive(true);
				lowerBarToUse[upperBarToUse.Length - i].SetActive(true);
				if (i > 2)
				{
					upperBarToUse[upperBarToUse.Length - i + 2].SetActive(true);
					lowerBarToUse[upperBarToUse.Length - i + 2].SetActive(true);
				}
				yield return new WaitForSeconds(0.05f);
				upperBarToUse[upperBarToUse.Length - i].SetActive(false);
				lowerBarToUse[upperBarToUse.Length - i].SetActive(false);
				if (i > 2)
				{
					upperBarToUse[upperBarToUse.Length - i + 2].SetActive(false);
					lowerBarToUse[upperBarToUse.Length - i + 2].SetActive(false);
				}
			}

			isPreviousAnimationRunning = false;
		}

		private IEnumerator runUpperRightLowerLeftAnimation()
		{
			GameObject[] upperBarToUse = new GameObject[upperPurpleBars.Length + upperYellowBars.Length];
			GameObject[] lowerBarToUse = new GameObject[lowerPurpleBars.Length + lowerYellowBars.Length];

			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				if (i < upperYellowBars.Length)
				{
					upperBarToUse[i] = upperYellowBars[i];
					lowerBarToUse[i] = lowerYellowBars[i];
				}
				else
				{
					upperBarToUse[i] = upperPurpleBars[i - upperYellowBars.Length];
					lowerBarToUse[i] = lowerPurpleBars[i - upperYellowBars.Length];
				}
			}
			
			// The pattern makes two passes, each bar lit for 0.025 seconds. In the first, the
			// upper row sweeps forward while the lower row sweeps backward; swapping the arrays
			// reverses both directions for the second pass. Each pass ends with a 0.2-second
			// pause.
			for (int j = 0; j < 2; j ++)
			{
				if (j == 1)
				{
					GameObject[] tmp = upperBarToUse;
					upperBarToUse = lowerBarToUse;
					lowerBarToUse = tmp;
				}
				for (int i = 0; i <  upperBarToUse.Length; i++)
				{
					upperBarToUse[i].SetActive(true);
					lowerBarToUse[upperBarToUse.Length - 1 - i].SetActive(true);
					
					yield return new WaitForSeconds(0.025f);
					upperBarToUse[i].SetActive(false);
					lowerBarToUse[upperBarToUse.Length - 1 - i].SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}

		private IEnumerator runCrossLightAnimation()
		{
			GameObject[] upperBarToUse = new GameObject[upperPurpleBars.Length + upperYellowBars.Length];
			GameObject[] lowerBarToUse = new GameObject[lowerPurpleBars.Length + lowerYellowBars.Length];


			for (int i = 0; i < upperBarToUse.Length; i++)
			{
				if (i < upperYellowBars.Length)
				{
					upperBarToUse[i] = upperYellowBars[i];
					lowerBarToUse[i] = lowerYellowBars[i];
				}
				else
				{
					upperBarToUse[i] = upperPurpleBars[i - upperYellowBars.Length];
					lowerBarToUse[i] = lowerPurpleBars[i - upperYellowBars.Length];
				}
			}
			
			for (int j = 0; j < 2; j ++)
			{
				if (j == 1)
				{
					GameObject[] tmp = upperBarToUse;
					upperBarToUse = lowerBarToUse;
					lowerBarToUse = tmp;
				}
				// Each step lights position i and its mirror Length - 1 - i in both rows, so the
				// lights start at both ends, cross in the middle and finish at the opposite ends.
				for (int i = 0; i <  upperBarToUse.Length; i++)
				{
					upperBarToUse[i].SetActive(true);
					lowerBarToUse[i].SetActive(true);
					upperBarToUse[upperBarToUse.Length - 1 - i].SetActive(true);
					lowerBarToUse[upperBarToUse.Length - 1 - i].SetActive(true);
					
					yield return new WaitForSeconds(0.025f);
					upperBarToUse[i].SetActive(false);
					lowerBarToUse[i].SetActive(false);
					upperBarToUse[upperBarToUse.Length - 1 - i].SetActive(false);
					lowerBarToUse[upperBarToUse.Length - 1 - i].SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
