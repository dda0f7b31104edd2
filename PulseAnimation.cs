/*
 * Sets the object to minScale on start and then loops forever: it scales up to maxScale and back
 * down, each leg with its own duration and ease. z stays at 1 throughout.
 */
using UnityEngine;

public class PulseAnimation : MonoBehaviour 
{
	public float maxScale = 1.25f;
	public float minScale = 1.0f;
	public float scaleUpDuration = 0.5f;
	public float ScaleDownDuration = 0.5f;
	public GoEaseType scaleUpEaseType;
	public GoEaseType scaleDownEaseType;

	GoTweenChain tweenChain;

	// Use this for initialization
	void Start () 
	{
		gameObject.transform.localScale = new Vector3(minScale, minScale, 1);
		runPulseAnimation ();
	}
	
	void runPulseAnimation() {
		// With -1 iterations, the chain repeats indefinitely; OnDestroy is the only place it gets
		// torn down.
		tweenChain = new GoTweenChain (new GoTweenCollectionConfig().setIterations (-1));
		GoTween scaleUp = gameObject.transform.scaleTo (scaleUpDuration, new Vector3 (maxScale, maxScale, 1), false);
		scaleUp.easeType = scaleUpEaseType;
		tweenChain.append (scaleUp);
		GoTween scaleDown = gameObject.transform.scaleTo (ScaleDownDuration, new Vector3 (minScale, minScale, 1), false);
		scaleDown.easeType = scaleDownEaseType;
		tweenChain.append (scaleDown);
		tweenChain.play ();
	}


	void OnDestroy()
	{
		if (tweenChain != null) 
		{
			// Destroying the chain stops it tweening a transform that is going away.
			tweenChain.destroy();
		}
	}
}
