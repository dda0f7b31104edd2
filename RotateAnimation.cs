/*
 * Eases the object's z rotation from its current angle to maxRotation, then starts an endless
 * chain that swings between minRotation and maxRotation, spending half of duration on each leg.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour 
{
	public float maxRotation = 1.25f;
	public float minRotation = 1.0f;
	public float duration = 0.5f;
	public GoEaseType rotateEaseType;
	private Vector3 startRotation;
	private float toRightDuration;
	private float toLeftDuration;
	GoTweenChain tweenChain;


	// Use this for initialization
	void Start () 
	{
		startRotation = this.transform.eulerAngles;
		// The first leg's time is scaled by how much of a half-swing is left: with the defaults
		// (duration 0.5, min 1, max 1.25) and a start angle of 0, this gives 0.25 × 1.25 / 0.25 =
		// 1.25 s.
		toRightDuration = 0.5f * duration * (maxRotation - startRotation.z) / (maxRotation - minRotation);
		GoTween rotateToRight = gameObject.transform.localRotationTo (toRightDuration, new Vector3 (0f, 0f, maxRotation), false);
		rotateToRight.setOnCompleteHandler ((AbstractGoTween tween) => {
			// The looping chain is only built after the first leg finishes, so tweenChain stays
			// null until then.
			runRotateAnimation ();
		});
		Go.addTween (rotateToRight);
	}

	void runRotateAnimation() {
		tweenChain = new GoTweenChain (new GoTweenCollectionConfig().setIterations (-1));
		GoTween rotateToLeft = gameObject.transform.localRotationTo (duration / 2f, new Vector3 (0, 0, minRotation), false);
		rotateToLeft.easeType = rotateEaseType;
		tweenChain.append (rotateToLeft);
		GoTween rotateToRight = gameObject.transform.localRotationTo (duration / 2f, new Vector3 (0, 0, maxRotation), false);
		rotateToRight.easeType = rotateEaseType;
		tweenChain.append (rotateToRight);
		tweenChain.play ();
	}


	void OnDestroy()
	{
		if (tweenChain != null) 
		{
			tweenChain.destroy();
		}
	}
}
