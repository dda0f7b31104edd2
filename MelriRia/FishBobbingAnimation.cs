/*
 * Sets the animator's run flag after a random delay of 1 to 5 seconds, so separate instances start
 * at different times.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia {
public class FishBobbingAnimation : MonoBehaviour {
	public Animator animator;
	
	private IEnumerator Start() {
		yield return new WaitForSeconds(Random.Range(1.0f, 5.0f));
		animator.SetBool("run", true);
	}
	
}
}
