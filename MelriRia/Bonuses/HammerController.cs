/*
 * Tweens a hammer object between preset positions. SlamTarget lifts it 200 units above a chosen
 * hit point, then drops it there, sets the slam trigger and raises hammerStartSlam. endSlam plays
 * the hit sound, clears the busy flag and raises hammerFinishSlam.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses {
	public class HammerController : MonoBehaviour
	{
		public Action<int> hammerStartSlam;
		public Action hammerFinishSlam;
		
		public GameObject hammerOutOfScreenPosition;
		public GameObject hammerStartPosition;
		public List<GameObject> hammerHitPoints;
		/// <summary>
		/// Set only once the lift finishes, so further SlamTarget calls during the 0.1 s lift still
		/// get through.
		/// </summary>
		private bool hammerBusy;
		private Animator animator;
		public AudioClip hammerHit;
		
		// Use this for initialization
		void Awake () {
			animator = GetComponent<Animator>();
		}
		
		void endSlam () {
			SoundManager.sharedManager().playEffectFromClip(hammerHit);
			hammerBusy = false;
			if (hammerFinishSlam != null)
				hammerFinishSlam();
		}
		
		/// <summary>
		/// slamIndex must be a valid index into hammerHitPoints.
		/// </summary>
		public void SlamTarget (int slamIndex) {
			if (!hammerBusy) {
				// Stops any reset, leave or earlier slam tween still moving the hammer, so two
				// tweens don't drive it at once.
				Go.killAllTweensWithTarget(transform);
				GoKitTweenExtensions.positionTo(transform, 0.1f, new Vector3(hammerHitPoints[slamIndex].transform.position.x,hammerHitPoints[slamIndex].transform.position.y+200,hammerHitPoints[slamIndex].transform.position.z), false).setOnCompleteHandler((tween) => {
					GoKitTweenExtensions.positionTo(transform, 0.4f, hammerHitPoints[slamIndex].transform.position, false);
					hammerBusy = true;
					animator.SetTrigger("slam");
					if (hammerStartSlam != null)
						hammerStartSlam(slamIndex);
				});
				GoKitTweenExtensions.rotationTo(transform, 0.1f, hammerHitPoints[slamIndex].transform.rotation, false);
				
			}
		}
		
		public void resetHammerPosition () {
			GoKitTweenExtensions.positionTo(transform, 0.3f, hammerStartPosition.transform.position, false);
			GoKitTweenExtensions.rotationTo(transform, 0.3f, hammerStartPosition.transform.rotation, false);
		}

		public void LeaveScreen () {
			GoKitTweenExtensions.positionTo(transform, 0.5f, hammerOutOfScreenPosition.transform.position, false).setOnCompleteHandler((tween) => {
				// Deactivates the hammer once it is off screen.
				gameObject.SetActive(false);
			});
		}
	}
}
