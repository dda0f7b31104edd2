/*
 * Builds a wheel of reward slices spaced 30 degrees apart, spins it with a Go tween so it lands on
 * a chosen slice, then plays that slice's win effect. init must run before SpinWheel, and
 * SpinWheel before playWinAnimation, because that is the order in which the slice dictionary and
 * the winning index they read are filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class PayWheelDisplay : MonoBehaviour
    {

        private int winningIndex;
		private RewardFromSymbolSideExperience.RewardType rewardType;
        public GameObject m_Slice;
		public AudioClip m_SpinSound;
		public AudioClip m_StopSoundEffect;
		public GameObject m_CoinsParticle;
		private Dictionary<int, PayWheelSlice> slicesDict;

		public int numOfSpins = 7;
		private float RANDOM_OFFSET = 5;

		void Awake()
		{
			slicesDict = new Dictionary<int, PayWheelSlice>();
		}

        public void SpinWheel(float duration, int stopIndex)
        {
            winningIndex = stopIndex;

			float randomOffset = UnityEngine.Random.Range(-RANDOM_OFFSET, RANDOM_OFFSET);
            // Example: stopIndex 2 with a zero offset gives -2520 - 60 = -2580 degrees, which is
            // seven full turns back plus 60 degrees. That matches slice 2's 2 * 30 placement in
            // init, and the random offset shifts the stop by up to 5 degrees either way.
            float endRotation = -360 * numOfSpins - stopIndex * 30 + randomOffset;
            GoTween tween = transform.localRotationTo(duration, new Vector3(0, 0, endRotation), true);
            tween.easeType = GoEaseType.QuadOut;
			// after the spin, settle with a small random extra rotation
			randomOffset = UnityEngine.Random.Range(0, RANDOM_OFFSET);
			// The lambda reads randomOffset only when the spin ends, so it uses the reassigned
			// value from 0 to 5 rather than the first one.
			tween.setOnCompleteHandler(t =>
			{
				float currentRotation = transform.rotation.eulerAngles.z;
				GoTween settleTween = transform.localRotationTo(0.5f, new Vector3(0, 0, currentRotation + randomOffset));
				settleTween.easeType = GoEaseType.QuadOut;
				Go.addTween(settleTween);
				return;
			});
			
			SoundManager.sharedManager().playEffect(m_SpinSound, null);
			Go.addTween(tween);

        }

		public void init(RewardFromSymbolSideExperienceResultData resultData)
		{
			PayWheelSlice firstSlice = m_Slice.GetComponent<PayWheelSlice>();
			rewardType = resultData.m_Reward.type;
			firstSlice.init(resultData.m_AllRewards[0], resultData.m_Bet);
			// Key 0 is the template slice itself and the clones get keys 1 to Length - 1, so keys
			// match reward indices. A second init call would throw on the duplicate key.
			slicesDict.Add(0, firstSlice);
			for (int i = 1; i < resultData.m_AllRewards.Length; i++)
			{
                GameObject slice = (GameObject)Instantiate(m_Slice);
                slice.transform.SetParent(transform, false);
                Vector3 localRotation = new Vector3(0, 0, i * 30 + m_Slice.transform.localRotation.eulerAngles.z);
                slice.transform.localRotation = Quaternion.Euler(localRotation);
          
				firstSlice = slice.GetComponent<PayWheelSlice>();
				firstSlice.init(resultData.m_AllRewards[i], resultData.m_Bet);
				slicesDict.Add(i, firstSlice);

			}
		}

		public void playWinAnimation(float duration)
		{
			SoundManager.sharedManager().playEffect(m_StopSoundEffect, null);
			//play Win animation in money
			if (rewardType == RewardFromSymbolSideExperience.RewardType.BET_MULTIPLIER)
			{
				GameObject coinsParticle = (GameObject)Instantiate(m_CoinsParticle);
				coinsParticle.transform.position = new Vector3(coinsParticle.transform.position.x, coinsParticle.transform.position.y, transform.position.z - 5);
			}
			// Throws if winningIndex has no slice, for example when the stop index given to
			// SpinWheel is not below the number of rewards.
			slicesDict[winningIndex].playWinAnimation(duration);

		}
	}
}
