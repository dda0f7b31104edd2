/*
 * Shows the result of the fishing bonus. Display activates the screen, picks a fish sprite and
 * sound for the result, and starts the animator. OnScaleSettle then counts the displayed amount up
 * to the result over one second; a second later the screen hides, calls back, and resets its text
 * and positions for the next display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia{

public class CaughtFishScreen : MonoBehaviour {

	Action onDisplayEnd;

	public GameObject scalesTextObject;
	ITextComponent scalesTextComponent;

	public Animator animator;

	public GameObject fishObject;
	public GameObject scalesObject;

	public List<Sprite> fishSprites;
	public List<AudioClip> fishAudioClips;

	SpriteRenderer fishSpriteRenderer;

	int scoreForDisplay;
	float displayedWinAmount;
	
	Vector3 fishStartPosition = Vector3.zero;
	Vector3 scalesStartPositon = Vector3.zero;

	public AudioClip numberUpClip;

	/// <summary>
	/// Driven by the tween in RunScoreUp through its name string, so renaming it breaks the
	/// count-up; every set reformats the text.
	/// </summary>
	public float displayedWinProp{
		set{
			displayedWinAmount = value;
			scalesTextComponent.text = Tools.getNumericFormatString(displayedWinAmount);
		}
		get{
			return displayedWinAmount;
		}
	}

	// Use this for initialization
	void Start () {
		// fishSpriteRenderer is assigned in Display, so this relies on Display activating the
		// object before its first Start.
		fishStartPosition = this.fishSpriteRenderer.gameObject.transform.position;
		scalesStartPositon = this.scalesObject.transform.position;
	}

	void RunScoreUp(float winAmount, Action onScoreUpFinish){
		
		var config = new GoTweenConfig();
		
		config.setEaseType( GoEaseType.Linear);
		
		// Tweens from the current displayed amount to winAmount, linearly over one second, and
		// plays numberUpClip on every update.
		var scoreUp = new FloatTweenProperty("displayedWinProp", winAmount, false);
		
		config.addTweenProperty(scoreUp);
		
		var tween = new GoTween(this, 1.0F, config, (t) => {
			
			onScoreUpFinish();
			
		});
		
		tween.setOnUpdateHandler((t) => {
			
			SoundManager.sharedManager().playEffect(numberUpClip);
			
		});
		
		Go.addTween(tween);
		
	}
	
	public void Display(int bonusResult, Action onDisplayEnd) {
		this.gameObject.SetActive(true);
		scalesTextComponent = scalesTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
		fishSpriteRenderer = this.fishObject.GetComponent<SpriteRenderer>();
		this.onDisplayEnd = onDisplayEnd;
		this.scoreForDisplay = bonusResult;
		animator.SetTrigger("DisplayWin");
		this.fishObject.SetActive(true);
		AudioClip fishClip = null;

		// Only the exact results 15, 30, 60, 120 and 240 pick a fish. Any other value keeps the
		// previous sprite and leaves fishClip null.
		if (bonusResult == 15) {
			fishClip = fishAudioClips[0];
			fishSpriteRenderer.sprite = fishSprites[0];
		}
		else if(bonusResult == 30) {
			fishClip = fishAudioClips[1];
			fishSpriteRenderer.sprite = fishSprites[1];
		}else if(bonusResult == 60) {
			fishClip = fishAudioClips[2];
			fishSpriteRenderer.sprite = fishSprites[2];
		}else if(bonusResult == 120) {
			fishClip = fishAudioClips[3];
			fishSpriteRenderer.sprite = fishSprites[3];
		}else if(bonusResult == 240) {
			fishClip = fishAudioClips[4];
			fishSpriteRenderer.sprite = fishSprites[4];
		}

		StartCoroutine(waitRoutine(0.4f, ()=>{
			SoundManager.sharedManager().playEffect(fishClip);
		}));
	}

	private IEnumerator waitRoutine(float waitDuration, Action onWaitComplete){
		yield return new WaitForSeconds(waitDuration);
		onWaitComplete();
	}
	
	public void OnScaleSettle() {
		RunScoreUp(scoreForDisplay, () => {
			StartCoroutine(WaitBeforeRemoval());
		});
	}
	
	private IEnumerator WaitBeforeRemoval() {
		yield return new WaitForSeconds(1.0f);
		this.gameObject.SetActive(false);
		this.onDisplayEnd();
		// Resetting to zero after the callback means the next count-up starts from zero.
		this.displayedWinProp = 0.0F;
		this.fishObject.SetActive(false);
		this.fishObject.gameObject.transform.position = fishStartPosition;
		this.scalesObject.gameObject.transform.position = scalesStartPositon;
	}
}
}
