/*
 * Forwards init, spin and win calls to the assigned PayWheelDisplay. Awake caches the sibling
 * Screen and hands m_BackgroundMusic to the SoundManager, and DestroyWheel closes that Screen, so
 * Awake must run before DestroyWheel.
 */
using UnityEngine;

namespace MelriRia
{
	public class PayWheelAnimationController : MonoBehaviour
	{
        public PayWheelDisplay payWheelDisplay;
		public AudioClip m_BackgroundMusic;
		Screen          m_Screen;

		public void init(RewardFromSymbolSideExperienceResultData resultData) 
		{
			payWheelDisplay.init(resultData);
		}

		public void SpinWheel(float duration, int stopIndex) 
		{
			payWheelDisplay.SpinWheel(duration, stopIndex);
		}

		public void DestroyWheel()
		{
			m_Screen.Close();
			SoundManager.sharedManager().crossInSpinSound();
		}

		void Awake()
		{
			m_Screen = GetComponent<Screen>();	
			SoundManager.sharedManager().crossInBackgroundMusic(m_BackgroundMusic);
		}

		public void playWinAnimation(float duration)
		{
			payWheelDisplay.playWinAnimation(duration);
		}
	}
}
