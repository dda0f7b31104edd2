/*
 * Plays a score reward: Display stores the score, plays the open sound and a score-pitched win
 * sound, and fires the animator trigger, which needs the Animator cached in Start. OnAnimationEnd
 * then hides movingObjects, plays the poof, runs onTouchChest and shows the score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
	public class MazeChest : MonoBehaviour
	{
		public Action onTouchChest;
		public ParticleSystem poofEmitter;
		public List<GameObject> movingObjects;

		private Animator animator;

		public string chestTrigger;
		public tk2dTextMesh winText;

		public AudioClip chestOpenClip;
		public AudioClip winClip;
		private AudioSource sourceForWinSound;
		private int numberToDisplay;

		void Start()
		{
			animator = GetComponent<Animator>();
		}

		void Update()
		{
		}

		void OnDisable()
		{
			// Stops the win sound if the chest is disabled while it plays.
			if (sourceForWinSound != null)
				SoundManager.sharedManager().StopEffect(sourceForWinSound);
		}

		public void Display(int score)
		{
			numberToDisplay = score;
			SoundManager.sharedManager().playEffect(chestOpenClip, null);

			float minPitch = 0.9f;
			float maxPitch = 1.1f;
			// Maps score linearly onto 0.9–1.1, reaching 1.1 at 600: 0 gives 0.9 and 300 gives
			// 1.0; nothing clamps, so 900 gives 1.2.
			float pitch = minPitch + (score / (6.0f * 100 * 1.0f)) * (maxPitch - minPitch);

			sourceForWinSound = SoundManager.sharedManager().playEffectFromClip(winClip, pitch);
			animator.SetTrigger(chestTrigger);
		}

		private void OnAnimationEnd()
		{
			foreach (GameObject objToDisable in movingObjects)
				objToDisable.SetActive(false);

			poofEmitter.Play();

			onTouchChest();

			winText.text = "+" + numberToDisplay;
			winText.gameObject.SetActive(true);
		}
	}
}
