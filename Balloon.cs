/*
 * Drives one small balloon in the balloon bonus. Start launches it upward with a random off-centre
 * push, and SetColorType picks its sprite. A click reported by the owner goes through PressBalloon
 * to the onBalloonPress callback at most once. The owner later calls Pop, which plays a tinted
 * clip and destroys the object when that clip completes. Hitting the sky collider instead reports
 * through onBalloonCollided and destroys the balloon at once.
 */
using UnityEngine;
using MelriRia.Bonuses;
using System;

public class Balloon : MonoBehaviour
{
	/// <summary>
	/// Compared against the tag of the other object in OnCollisionEnter2D, not against its name.
	/// </summary>
	private const string SKY_COLLIDER_BOX = "BalloonBonusSkyCollider";

	public Action<Balloon> onBalloonPress;
	public Action<Balloon> onBalloonCollided;

	public tk2dSprite BalloonSprite;
	public CircleCollider2D BalloonCollider;
	private Rigidbody2D BalloonBody;
	public BalloonColorType BalloonColor;
	public tk2dTextMesh scoreText;
	/// <summary>
	/// Set before the press callback runs, so repeated clicks, or DisableAll setting it from the
	/// owner, leave the balloon inert.
	/// </summary>
	public bool hasBalloonBeenPressed;
	private tk2dSpriteAnimator BalloonAnimator;
	private bool Popping;

	// Use this for initialization
	void Start ()
	{
		BalloonBody = GetComponent<Rigidbody2D> ();
		BalloonAnimator = GetComponent<tk2dSpriteAnimator> ();
		hasBalloonBeenPressed = false;

		//Balloon Random Animation
		if (BalloonCollider.enabled) {
			Vector2 upwardForce = new Vector2 (0, 10.0f);
			BalloonBody.AddForce (upwardForce * 1000.0f);

			Vector2 forceVector = new Vector2 (UnityEngine.Random.Range (0, 10), UnityEngine.Random.Range (0, 10));
			Vector2 positionVector = new Vector2 (UnityEngine.Random.Range (0f, gameObject.GetComponent<Renderer> ().bounds.size.x), UnityEngine.Random.Range (0f, gameObject.GetComponent<Renderer> ().bounds.size.y));
			// Integer Random.Range excludes its max, so forceVector components are 0..9 and the
			// multiplier is -4..3. For example, (2,5)*3*-2 gives (-12,-30), applied at a random
			// point inside the renderer bounds so the balloon also spins.
			BalloonBody.AddForceAtPosition (forceVector * 3 * UnityEngine.Random.Range (-4, 4), (Vector2)gameObject.GetComponent<Renderer> ().bounds.min + positionVector);
		}
	}

	public void SetColorType (BalloonColorType ColorType)
	{
		BalloonColor = ColorType;
		switch (BalloonColor) {
			//===	BLUE =============================================================
			case BalloonColorType.Blue:
				BalloonSprite.SetSprite ("BlueBalloon");
				break;

				//===	GREEN =============================================================
			case BalloonColorType.Green:
				BalloonSprite.SetSprite ("GreenBalloon");
				break;

				//===	RED =============================================================
			case BalloonColorType.Red:
				BalloonSprite.SetSprite ("RedBalloon");
				break;

				//===	OPAQUE =============================================================
			case BalloonColorType.Opaque:
				BalloonSprite.SetSprite ("OpaqueBalloon");
				break;

				//===	BONUS =============================================================
			case BalloonColorType.Bonus:
				BalloonSprite.SetSprite ("BonusBalloon");
				break;
			// Values outside the listed colours fall back to the bonus sprite.
			default:
				BalloonSprite.SetSprite ("BonusBalloon");
				break;
		}
	}

	public void PressBalloon ()
	{
		if (this.onBalloonPress != null) {
			// Without a subscriber the flag stays false, so a press made after subscribing still
			// counts.
			if (hasBalloonBeenPressed == false) {
				hasBalloonBeenPressed = true;
				onBalloonPress (this);
			}
		}
	}

	public void Pop ()
	{
		// The object is deactivated and destroyed only when the animator reports a finished clip,
		// not at the moment Pop is called.
		BalloonAnimator.AnimationCompleted += delegate(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip clip) {
			gameObject.SetActive (false);
			Destroy (gameObject);
		};
		switch (BalloonColor) {
			//===	BLUE =============================================================
			case BalloonColorType.Blue:
				BalloonAnimator.Play ("GrayScaleAnimation");
				// Color takes 0..1 floats, so each channel is divided by 255; 23/255 is about
				// 0.09.
				BalloonSprite.color = new Color (23.0f / 255.0f, 101.0f / 255.0f, 255.0f / 255.0f);
				break;

				//===	GREEN =============================================================
			case BalloonColorType.Green:
				BalloonAnimator.Play ("GrayScaleAnimation");
				BalloonSprite.color = new Color (0f / 255.0f, 255.0f / 255.0f, 86.0f / 255.0f);
				break;

				//===	RED =============================================================
			case BalloonColorType.Red:
				BalloonAnimator.Play ("GrayScaleAnimation");
				BalloonSprite.color = new Color (255.0f / 255.0f, 23.0f / 255.0f, 23.0f / 255.0f);
				break;

				//===	OPAQUE =============================================================
			case BalloonColorType.Opaque:
				break;

				//===	BONUS =============================================================
			case BalloonColorType.Bonus:
				BalloonAnimator.Play ("GrayScaleAnimation");
				BalloonSprite.color = new Color (241.0f / 255.0f, 255.0f / 255.0f, 0f / 255.0f);
				break;
		}
	}

	//Can either destroy on hit sky_collider or set false...Hence making me have to call two seperate functions
	void OnCollisionEnter2D (Collision2D collision)
	{
		// The callback runs before destruction so the owner can drop this balloon from its list
		// while the reference is still valid.
		if (collision.gameObject.tag == SKY_COLLIDER_BOX) {
			if (this.onBalloonCollided != null) {
				onBalloonCollided (this);
			}
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
