/*
 * Loops forever after Start: it waits a random 1–5 s, then plays the sprite animation with a fade
 * in, a hold and a fade out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using TMPro;
using GoKit;

namespace MelriRia
{
	[RequireComponent(typeof(tk2dSpriteAnimator))]
	public class RandomSmoke : MonoBehaviour
	{
		private tk2dSpriteAnimator tk2danimator;
		void Start()
		{
			tk2danimator = GetComponent<tk2dSpriteAnimator>();

			StartCoroutine(BlinkRoutine());
		}
		private IEnumerator BlinkRoutine()
		{
			while(true)
			{
				// The float Random.Range includes both ends.
				yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 5f));
				tk2danimator.Play();
				GoTweenChain chain = new GoTweenChain();
				GoTween fadeInTween = tk2danimator.Sprite.Fade(0.4f,1f);
				chain.append(fadeInTween);
				chain.appendDelay(1.2f);
				GoTween fadeOutTween = tk2danimator.Sprite.Fade(0.4f,0f);
				chain.append(fadeOutTween);
				// The chain lasts 0.4 + 1.2 + 0.4 = 2 s, inside the 4 s wait below, so chains
				// never overlap.
				chain.play();
				yield return new WaitForSeconds(4f);
			}
		}
	}
}
