/*
 * Drives a giant balloon. Start always pushes it upward, adds a random spinning push when its
 * collider is enabled, and shows the opaque sprite. A click reported by the owner reaches
 * onGiantBalloonPress once through PressGiantBalloon. Pop then plays the burst clip and destroys
 * the object when that clip completes, while a sky-collider hit reports through
 * onGiantBalloonCollided and destroys it immediately.
 */
using MelriRia.Bonuses;
using UnityEngine;
using System;

public class GiantBalloon : MonoBehaviour
{
	private const string SKY_COLLIDER_BOX = "BalloonBonusSkyCollider";

	public Action<GiantBalloon> onGiantBalloonPress;
	public Action<GiantBalloon> onGiantBalloonCollided;

	public tk2dSprite GiantBalloonSprite;
	public CircleCollider2D GiantBalloonCollider;
	private Rigidbody2D GiantBalloonBody;
	public GiantBalloonColorType GiantBalloonColor;
	public tk2dTextMesh scoreText;
	public bool hasGiantBalloonBeenPressed;
	private tk2dSpriteAnimator GiantBalloonAnimator;
	private bool Popping;

	// Use this for initialization
	void Start ()
	{

		GiantBalloonBody = GetComponent<Rigidbody2D> ();
		GiantBalloonAnimator = GetComponent<tk2dSpriteAnimator> ();
		hasGiantBalloonBeenPressed = false;


		//Balloon Random Animation
		Vector2 upwardForce = new Vector2 (0, 10.0f);
		// Unlike the small balloon, this 10000-unit upward force is applied even when the collider
		// is disabled.
		GiantBalloonBody.AddForce (upwardForce * 1000.0f);


		if (GiantBalloonCollider.enabled) {
			Vector2 forceVector = new Vector2 (UnityEngine.Random.Range (0, 10), UnityEngine.Random.Range (0, 10));
			Vector2 positionVector = new Vector2 (UnityEngine.Random.Range (0f, gameObject.GetComponent<Renderer> ().bounds.size.x), UnityEngine.Random.Range (0f, gameObject.GetComponent<Renderer> ().bounds.size.y));
			GiantBalloonBody.AddForceAtPosition (forceVector * 3 * UnityEngine.Random.Range (-4, 4), (Vector2)gameObject.GetComponent<Renderer> ().bounds.min + positionVector);
		}
		// The sprite is set to opaque here whatever GiantBalloonColor holds.
		GiantBalloonSprite.SetSprite ("OpaqueBalloon");
	}

	public void PressGiantBalloon ()
	{
		if (this.onGiantBalloonPress != null) {
			// Marked pressed before the callback, so a second click or DisableAll cannot trigger
			// it again.
			if (hasGiantBalloonBeenPressed == false) {
				hasGiantBalloonBeenPressed = true;
				onGiantBalloonPress (this);
			}
		}
	}

	public void Pop ()
	{
		GiantBalloonAnimator.AnimationCompleted += delegate(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip clip) {
			gameObject.SetActive (false);
			Destroy (gameObject);
		};
		switch (GiantBalloonColor) {
			//===	OPAQUE =============================================================
			case GiantBalloonColorType.Opaque:
			{	foreach(Balloon balloon in GetComponents<Balloon>()){
					balloon.transform.parent = this.transform.parent;
				}}GiantBalloonAnimator.Play ("GrayScaleAnimation");
			// Only the Opaque case plays the clip and enlarges the sprite to 1.4 scale; other
			// colours match no case and do nothing.
			GiantBalloonSprite.scale = new Vector3 (1.4f, 1.4f, 0.0f);
			break;

		
		}
	}

	//Can either destroy on hit sky_collider or set false...Hence making me have to call two seperate functions
	void OnCollisionEnter2D (Collision2D collision)
	{
		if (collision.gameObject.tag == SKY_COLLIDER_BOX) {
			if (this.onGiantBalloonCollided != null) {
				onGiantBalloonCollided (this);
			}
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
