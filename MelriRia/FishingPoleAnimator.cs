/*
 * Animates one fishing pole. While enabled, it wiggles with ripples at random 0.2 to 3 second
 * intervals. AnimateCaughtFish fires the catch animation and holds the callback until OnCaughtFish
 * runs it.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia
{

	public class FishingPoleAnimator : MonoBehaviour {

		public Animator animator;
		public ParticleSystem ripplesParticles;
		private Action onCaughtFishEnd;

		void OnEnable()
		{
			StartCoroutine(RandomWiggle());
		}

		public void AnimateCaughtFish(Action onCaughtFishEnd)
		{
			animator.SetTrigger("CaughtFish");
			this.onCaughtFishEnd = onCaughtFishEnd;
		}

		private IEnumerator RandomWiggle()
		{
			while(true)
			{
				float secondsWait = UnityEngine.Random.Range(.2f, 3f);
				yield return new WaitForSeconds(secondsWait);
				animator.SetTrigger("Wiggle");
				ripplesParticles.Play();
			}

		}

		public void Reset()
		{
			animator.SetTrigger("Reset");
		}

		public void OnCaughtFish()
		{
			onCaughtFishEnd();
		}
	} 
}
