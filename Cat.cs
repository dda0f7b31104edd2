/*
 * Shows one pickable cat in the cat bonus. A click is forwarded through onCatPress only while the
 * cat is not marked as displayed. Display then reveals either a win, hiding the yarn and floating
 * a "+amount" label, or the plain cat sprite. Disable and Enable only flip that same flag, so a
 * disabled cat ignores clicks.
 */
using UnityEngine;
using System;

public class Cat : MonoBehaviour {

	public Action<Cat> onCatPress;
	public tk2dUIItem catItem;
	public tk2dSprite catSprite;
	public GameObject yarn;
	public tk2dTextMesh scoreText;
	
	bool wasCatDisplayed = false;

	void Start () {
		scoreText.gameObject.SetActive(false);
		catItem.OnClick += HandleOnClick;
	}

	public void Disable()
	{
		wasCatDisplayed = true;
	}

	public void Enable() {
		wasCatDisplayed = false;
	}

	public void Display(bool win, int winAmount) {
		wasCatDisplayed = true;

		if(win) {
			yarn.gameObject.SetActive(false);
			ShowWin(winAmount);
			return;
		}
		else {
			catSprite.SetSprite("cat");
		}

	}

	void ShowWin(int amount)
	{
		scoreText.gameObject.SetActive(true);
		scoreText.text = "+" + amount;

		GoTweenConfig scoreTextConfig = new GoTweenConfig();
		scoreTextConfig.setEaseType(GoEaseType.ExpoInOut);
		PositionTweenProperty prop = new PositionTweenProperty( new Vector3(0, 100, 0), true, true);
		scoreTextConfig.addTweenProperty(prop);
		scoreTextConfig.setEaseType(GoEaseType.Linear);
		// When the 2-second move finishes, the label is hidden again.
		GoTween tween = new GoTween(scoreText.transform, 2f, scoreTextConfig, (AbstractGoTween onComplete) => {
			scoreText.gameObject.SetActive(false);
		});
		Go.addTween(tween);
	}

	void HandleOnClick()
	{
		if(!wasCatDisplayed) {
			onCatPress(this);
		}
	}


}
