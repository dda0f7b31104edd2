/*
 * Shows the result of a press. SetColorType selects the coin, diamond or lose sprite, and Explode
 * plays the bomb clip. ShowWin floats a +amount label upward while the prize flies to the score
 * bar, and each is hidden once its half-second tween completes.
 */
using MelriRia.Bonuses;
using UnityEngine;

public class Prize : MonoBehaviour
{
	public tk2dSprite PrizeSprite;
	public PrizeColorType PrizeColor;
	public tk2dTextMesh scoreText;
	private tk2dSpriteAnimator PrizeAnimator;

	// Use this for initialization
	void Start ()
	{
		PrizeAnimator = GetComponent<tk2dSpriteAnimator> ();
	}

	public void SetColorType (PrizeColorType ColorType)
	{
		PrizeColor = ColorType;
		switch (PrizeColor) {


			//===	COIN =======================================================

			case PrizeColorType.Coin:
				PrizeSprite.SetSprite ("Coin");
				break;

				//===	DIAMOND ================================================

			case PrizeColorType.Diamond:
				PrizeSprite.SetSprite ("Diamond");
				break;
                
				//===	LOSE ================================================

			case PrizeColorType.Lose:
				PrizeSprite.SetSprite ("Lose");
				break;
			default:
				// Unknown values show the lose sprite.
				PrizeSprite.SetSprite ("Lose");
				break;
		}
	}

	public void Explode ()
	{
		// Looked up here because Explode is called in the same frame the prize is instantiated,
		// before Start has assigned the PrizeAnimator field.
		var PrizeAnimator = GetComponent<tk2dSpriteAnimator> ();
		PrizeAnimator.Play ("BombExplodeAnimation");
	}

	public void ShowWin (int amount, Vector3 positionOfScoreLabel)
	{
		scoreText.gameObject.SetActive (true);
		scoreText.text = ("+" + amount);

		var config = new GoTweenConfig ();
		config.setEaseType (GoEaseType.ExpoInOut);

		// A relative, local move of 50 units up from the label's current spot.
		var tempPositionProperty = new PositionTweenProperty (new Vector3 (0, 50.0f, 0), true, true);
		config.addTweenProperty (tempPositionProperty);
		config.setEaseType (GoEaseType.Linear);
		var tempTween = new GoTween (scoreText.transform, 0.5f, config, delegate(AbstractGoTween tween) {
			scoreText.gameObject.SetActive (false);
		});
		Go.addTween (tempTween);

		var config2 = new GoTweenConfig ();
		config2.setEaseType (GoEaseType.ExpoInOut);
		// An absolute target, so the prize travels to the passed score-bar position.
		var tempPositionProperty2 = new PositionTweenProperty (positionOfScoreLabel);
		config2.addTweenProperty (tempPositionProperty2);
		config2.setEaseType (GoEaseType.CircIn);
		tempTween = new GoTween (transform, 0.5f, config2, delegate(AbstractGoTween tween) {
			gameObject.SetActive (false);
		});
		Go.addTween (tempTween);

	}
}
