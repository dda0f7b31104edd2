using System.Collections;
using UnityEngine;

namespace MelriRia
{
	public class RedWhiteBlueEntryPointsAnimator : MonoBehaviour , IEntryPointsAnimator
	{

		public SpriteRenderer[] ReelsLights;
		public Color[] ReelsColors;

		public float FADE_IN_DURATION = 0.25f;
		public float FADE_OUT_DURATION = 0.25f;
		public int NUM_OF_PULSES = 2;
		public float DELAY_BETWEEN_REEL = 0.1f;
	
		public bool ShouldAnimateOnScatterSpin { set; get; }

		public void beforeAllLinesShow()
		{
			StartCoroutine(playAnimation());
		}

		public void onWinCoroutineStart() 
		{
			// Nothing to do
		}

		public void runScatterWinAnimation()
		{
			// Nothing to do
		}

		public void runBonusWinAnimation()
		{
			// Nothing to do
		}

		public void runJackpotWinAnimation()
		{
			// Nothing to do
		}

		public void runScatterSpinAnimation()
		{
			// Nothing to do
		}

		public void runWinLinesAnimation(ISpinResult spinResult)
		{
			// Nothing to do
		}

		public void resetEntryPointsData()
		{
			// Nothing to do
		}

		public void runBigWinAnimation(IWin win)
		{
			// Nothing to do
		}

		/// <summary>
		/// Each light fades in to half alpha, and each one starts DELAY_BETWEEN_REEL later than the
		/// one before. Each fade-out starts FADE_IN_DURATION after that light's own fade-in starts.
		/// </summary>
		private AbstractGoTween pulseAnimation(Color fadeInColor)
		{
			var sequence = new GoTweenFlow();

			for (int i=0; i < ReelsLights.Length; i++)
			{
				var reelLight = ReelsLights[i];

				sequence.insert(i * DELAY_BETWEEN_REEL, getChangeLightTween(reelLight, fadeInColor, 0.5f, FADE_IN_DURATION));
				sequence.insert(i * DELAY_BETWEEN_REEL + FADE_IN_DURATION, getChangeLightTween(reelLight, fadeInColor , 0 , FADE_OUT_DURATION));
			}			

			return sequence;
		}

		IEnumerator playAnimation()
		{
			// One color is picked at random for each win, and every pulse in that run uses it.
			Color fadeInColor = ReelsColors[Random.Range(0,ReelsColors.Length)];

			for (int i=0 ; i < NUM_OF_PULSES; i++)
			{
				AbstractGoTween animation = pulseAnimation(fadeInColor);
				animation.play();
				yield return StartCoroutine(animation.waitForCompletion());
				yield return new WaitForSeconds(DELAY_BETWEEN_REEL);
			}
		}

		private AbstractGoTween getChangeLightTween(SpriteRenderer light, Color color , float alpha, float duration)
		{
			var config = new GoTweenConfig();
			var colorProp = new ColorTweenProperty("color", new Color(color.r, color.g, color.b, alpha), false);
			config.addTweenProperty(colorProp);
			return new GoTween(light, duration, config);	
		} 
	}
}
