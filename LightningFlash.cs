/*
 * Plays a one-shot lightning effect. It may mirror itself horizontally, starts its particles,
 * hides the beam and animation after animationTime, and destroys itself once the particle duration
 * has passed.
 */
using UnityEngine;
using System;
using System.Collections;

public class LightningFlash : MonoBehaviour {

	public GameObject lightningBeam;
	public GameObject lightningAnimation;

	public float animationTime;

	public ParticleSystem lightningParticle;
	public float lightningTime;

	void Start(){

		// Integer Range excludes its maximum, so this yields 0 or 1, a coin flip.
		bool isFlipped = UnityEngine.Random.Range(0,2) == 1;

		if (isFlipped) {
			transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
		}

		StartCoroutine (removeBeamAndAnimation());
		lightningParticle.Play ();
		Destroy(this.gameObject,lightningParticle.duration);

	}

	IEnumerator removeBeamAndAnimation(){
		yield return new WaitForSeconds (animationTime);
		lightningBeam.SetActive (false);
		lightningAnimation.SetActive (false);
	}
		
}
