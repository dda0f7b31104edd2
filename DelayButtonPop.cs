/*
 * On start, waits delayBeforePop seconds, then scales target up to 1.1 over 0.25s and back to 1
 * over 0.1s.
 */
using UnityEngine;

public class DelayButtonPop : MonoBehaviour {
	public GameObject target;
	public float delayBeforePop = 1;

	// Use this for initialization
	void Start () {
		GoTweenChain chain = new GoTweenChain();

		GoTween goUp = target.transform.scaleTo(0.25f, new Vector3(1.1f, 1.1f, 1f));
		GoTween goDown = target.transform.scaleTo(0.1f, Vector3.one);
		
		chain.appendDelay(delayBeforePop);
		chain.append(goUp).append(goDown);
		chain.play();
	}

	void OnDestroy()
	{
		// Stops any of these tweens still running on the target's transform once this object is
		// destroyed.
		Go.killAllTweensWithTarget(target.transform);
	}
}
