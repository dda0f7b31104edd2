/*
 * Runs one tween on start, scaling to endScale over duration with the chosen ease; the default
 * endScale shrinks the object to nothing.
 */
using UnityEngine;

public class ScaleAnimationComponent : MonoBehaviour 
{
	public Vector3 endScale = Vector3.zero;
	public float duration = 1f;
	public GoEaseType easeType;

	// Use this for initialization
	void Start () 
	{
		GoTween goTween = this.transform.scaleTo (this.duration, this.endScale, false);
		goTween.easeType = this.easeType;
		Go.addTween (goTween);
	}
}
