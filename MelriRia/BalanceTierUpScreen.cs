/*
 * Plays the tier-up reward popup. startAnimation stores the tier, the gift's start point and the
 * completion callback, then runs a coroutine. The coroutine flies a gift along a spline, opens it,
 * reveals the title, coins, rays and glow, and finally pops in and enables the collect button.
 * Pressing collect looks up the reward for the stored tier and counts CoinsValue up to it. It then
 * pulses the text box size, closes the popup and hands the amount to the completion callback.
 * CoinsValue, fontWidth and fontHeight exist so GoKit tweens can drive them by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

namespace MelriRia
{
public class BalanceTierUpScreen : MonoBehaviour
{
#region Members

	public Screen popup;
	public tk2dUIItem collectButton;
	public GameObject gift;
	public GameObject giftClosed;
	public GameObject giftTop;
	public GameObject giftBottom;
	public GameObject coins;
	public GameObject title;
	public GameObject coinsLabel;
	public TMPro.TextMeshPro coinsAmount;
	public GameObject rays;
	public GameObject glow;

	public Vector3 splineEndPosition;
	
	/// <summary>
	/// Tweened by the name "CoinsValue" during collection, so every tween step rewrites the label
	/// text.
	/// </summary>
	public long CoinsValue
	{
		get{ return _coinsValue; }

		set
		{
			_coinsValue = value;
			coinsAmount.text = _coinsValue.getNumericFormatString();
		}
	}

	/// <summary>
	/// Driven by name through FloatTweenProperty("fontWidth"), together with fontHeight for the
	/// height. Renaming either property silently breaks the pulse.
	/// </summary>
	public float fontWidth
	{
		get{ return _fontWidth; }

		set
		{
			_fontWidth = value;
			coinsAmount.textContainer.width = _fontWidth;
		}
	}

	public float fontHeight
	{
		get{ return _fontHeight; }

		set
		{
			_fontHeight = value;
			coinsAmount.textContainer.height = _fontHeight;
		}
	}

	/// <summary>
	/// Optional listener that receives the reward amount just before the coin count-up starts.
	/// </summary>
	public Action<long> onCoinsCount = null;
	
	public AudioClip winSound;
	public AudioClip collectSound;

	private Vector3 giftStartPos;
	private int currentTier;
	/// <summary>
	/// Set by startAnimation and called from close only after the popup has finished closing.
	/// </summary>
	private Action<long> onScreenCompletion = null;
	private long winAmount;
	private long _coinsValue = 0;
	private float _fontWidth = 0;
	private float _fontHeight = 0;
	
#endregion

#region MonoBehaviour
	/// <summary>
	/// Subscribed once here, because Awake runs a single time per component.
	/// </summary>
	void Awake()
	{
		collectButton.OnClick += onCollectClick;
	}

#endregion

#region Public Methods
	/// <summary>
	/// Must run before collect is pressed, because onCollectClick reads currentTier to pick the
	/// reward. Calling it again starts a second, overlapping coroutine.
	/// </summary>
	public void startAnimation(int newTier, Vector3 tierButtonPos, Action<long> onComplete)
	{
		onScreenCompletion = onComplete;
		currentTier = newTier;
		giftStartPos = tierButtonPos;
		StartCoroutine(runGiftRoutine());
	}
#endregion

#region Controller Methods

	IEnumerator runGiftRoutine()
	{
		yield return new WaitForEndOfFrame();

		SoundManager.sharedManager().playEffect(winSound);

		// Keeps the tier button's x and y but places the gift 5 units below this screen's z.
		gift.transform.position = new Vector3(giftStartPos.x, giftStartPos.y, transform.position.z - 5);
		
		GoTweenFlow sequence = new GoTweenFlow();

		// birth spin & scale to closed gift
		GoTween fadeInClosedGift = GoKitExtensions.Fade(giftClosed.GetComponent<tk2dSprite>(), 0.5f, 0.3f);
		GoTween shrinkClosedGift = (GoTween)GoKitTweenExtensions.scaleTo(gift.transform, 0.5f, new Vector3(0.175f, 0.175f, 1), false);
		GoTween spinClosedGift = (GoTween)GoKitTweenExtensions.rotationTo(gift.transform, 0.75f, new Vector3(0, 0, -20), false);
		
		//fade to full opacity and scale closed gift to final size
		GoTween fadeClosedGiftToFull = GoKitExtensions.Fade(giftClosed.GetComponent<tk2dSprite>(), 0.5f, 1.0f);
		GoTween scaleClosedGift = (GoTween)GoKitTweenExtensions.scaleTo(gift.transform, 0.5f, new Vector3(0.1f, 0.1f, 1), false);
		
		// unlock trajectory Spline
		Vector3[] path = { gift.transform.position, gift.transform.position + new Vector3(-20f, -250f, 0), new Vector3(0, 0, gift.transform.position.z) + splineEndPosition };
		GoTween trajectory = Go.to (gift.transform, 1f, new GoTweenConfig().positionPath(new GoSpline(path),false,false,GoLookAtType.None,null));
		GoTween spinWhileTrajectoryForward = (GoTween)GoKitTweenExtensions.rotationTo(gift.transform, 0.5f, new Vector3(0, 0, 10), false);
		GoTween spinBackToZero = (GoTween)GoKitTweenExtensions.rotationTo(gift.transform, 0.25f, Vector3.one, false);
		GoTween scaleToBig = (GoTween)GoKitTweenExtensions.scaleTo(gift.transform, 1f, Vector3.one, false);

		shrinkClosedGift.easeType = GoEaseType.SineInOut;
		scaleClosedGift.easeType = GoEaseType.SineInOut;
		spinClosedGift.easeType = GoEaseType.SineInOut;
		spinWhileTrajectoryForward.easeType = GoEaseType.SineInOut;
		spinBackToZero.easeType = GoEaseType.SineInOut;
		
		// Timeline in seconds: fade and shrink at 0, spin at 0.25 (ends 1.0), full fade and scale
		// at 0.5 (ends 1.0). Trajectory and grow run at 1 (end 2.0), the forward spin at 1.5 (ends
		// 2.0), and the spin back at 2 (ends 2.25).
		sequence.insert(0f, fadeInClosedGift);
		sequence.insert(0f, shrinkClosedGift);
		sequence.insert(0.25f, spinClosedGift);
		
		sequence.insert(0.5f, fadeClosedGiftToFull);
		sequence.insert(0.5f, scaleClosedGift);
		
		sequence.insert(1f, trajectory);
		sequence.insert(1f, scaleToBig);
		sequence.insert(1.5f, spinWhileTrajectoryForward);
		sequence.insert(2f, spinBackToZero);
		
		sequence.play();
		
		// Waits 2.5 seconds in total, a quarter second after the flow's last tween ends at 2.25.
		yield return new WaitForSeconds(.8f + .5f + 1f + .2f);

		#region shake existing gift
		GoTween shake = GoKitTweenExtensions.shake(gift.transform, .4f, new Vector3(2f, 2f, 0.0f), GoShakeType.Position, 1, false);
		Go.addTween(shake);
		#endregion

		// Matches the 0.4 second shake, so the closed gift swaps to its open halves only after
		// shaking.
		yield return new WaitForSeconds(0.4f);

		giftClosed.SetActive(false);
		giftBottom.SetActive(true);
		giftTop.SetActive(true);

		#region spawn Win Gifts
		GoTween titleFade = GoKitExtensions.Fade(title.GetComponent<tk2dSprite>(), 0.25f, 1f);
		Go.addTween(titleFade);

		GoTween titleScale = (GoTween)GoKitTweenExtensions.scaleTo(title.transform, 0.25f, new Vector3(1.1f,1.1f,1f), false);
		Go.addTween(titleScale);

		GoTween coinsFade = GoKitExtensions.Fade(coins.GetComponent<tk2dSprite>(), 0.25f, 1f);
		Go.addTween(coinsFade);

		GoTween coinsScale = (GoTween)GoKitTweenExtensions.scaleTo(coins.transform, 0.25f, new Vector3(0.9f,0.9f,1f), false);
		Go.addTween(coinsScale);

		GoTween scaleToRays = (GoTween)GoKitTweenExtensions.scaleTo(rays.transform, 0.25f, Vector3.one, false);
		Go.addTween(scaleToRays);

		GoTween fadeToRays = GoKitExtensions.Fade(rays.GetComponent<tk2dSprite>(), 0.25f, 1f);
		Go.addTween(fadeToRays);

		GoTween scaleToGlow = (GoTween)GoKitTweenExtensions.scaleTo(glow.transform, 0.25f, Vector3.one, false);
		Go.addTween(scaleToGlow);

		GoTween fadeToGlow = GoKitExtensions.Fade(glow.GetComponent<tk2dSprite>(), 0.25f, 1f);
		Go.addTween(fadeToGlow);

		yield return new WaitForSeconds (0.25f);

		GoTween settleScaleForTitle = (GoTween)GoKitTweenExtensions.scaleTo(title.transform, 0.1f, Vector3.one, false);
		Go.addTween(settleScaleForTitle);

		// A slow 5 second growth to 1.1, which keeps the coins drifting while the rest settles.
		GoTween settleScaleForCoins = (GoTween)GoKitTweenExtensions.scaleTo(coins.transform, 5f, new Vector3(1.1f,1.1f,1f), false);
		Go.addTween(settleScaleForCoins);

		GoTweenConfig rotateConfig = new GoTweenConfig();
		rotateConfig.rotation (new Vector3 (0f, 0f, 360f),true);
		// An iteration count of -1 loops forever. Each 5 second cycle adds a relative 360 degrees,
		// so the rays spin continuously.
		rotateConfig.iterations = -1;

		Go.to (rays.transform, 5f, rotateConfig);

		#endregion

		yield return new WaitForSeconds(0.2f);

		#region animate collect button
		GoTween collectButtonScale = (GoTween)GoKitTweenExtensions.scaleTo(collectButton.transform, 0.25f, new Vector3(1.1f,1.1f,1f), false);
		Go.addTween(collectButtonScale);

		#endregion

		yield return new WaitForSeconds(0.25f);

		#region settle collect button scale
		GoTween collectButtonResetScale = (GoTween)GoKitTweenExtensions.scaleTo(collectButton.transform, 0.1f, Vector3.one, false);
		// The collect button is enabled only when this last scale tween completes, about 0.35
		// seconds after the 0.2 second wait.
		collectButtonResetScale.setOnCompleteHandler((AbstractGoTween t) => {
			collectButton.enabled = true;
		});
		Go.addTween(collectButtonResetScale);
		#endregion
	}

	/// <summary>
	/// Runs the collect sequence as a chain of completion callbacks. The coins label scale
	/// completes, then onCoinsCount fires and the coin count-up runs. The width and height pulses
	/// follow, and the end of the width pulse calls close.
	/// </summary>
	private void onCollectClick()
	{
		SoundManager.sharedManager().playEffect(collectSound);
		// Resets the display so the count-up tween starts from 0.
		CoinsValue = 0;
		// A linear scan where the last matching key wins. If no entry matches currentTier,
		// winAmount keeps its previous value, which is 0 the first time.
		foreach (KeyValuePair<int, long> entry in AppSettingsManager.Instance.BalanceTierUpDefinitionsList)
		{
			if (entry.Key == currentTier) {
				winAmount = entry.Value;
			}
		}
		
		// Reads the current width into the backing field without the setter. This makes the tween
		// start from the real size and target it plus 10.
		_fontWidth = coinsAmount.textContainer.width;
		GoTweenConfig widthConfig = new GoTweenConfig();
		// PingPong with 2 iterations grows the width by 10 and then returns it to its start.
		widthConfig.iterations = 2;
		widthConfig.loopType = GoLoopType.PingPong;
		widthConfig.easeType = GoEaseType.SineInOut;
		FloatTweenProperty floatPropWidth = new FloatTweenProperty( "fontWidth", fontWidth + 10 );
		widthConfig.addTweenProperty(floatPropWidth);
		// Only the width tween calls close. The height tween shares its duration and settings, so
		// both pulses end together.
		GoTween widthTween = new GoTween( this, 1f, widthConfig,(AbstractGoTween t1)=>{
			close();
		});
		
		_fontHeight = coinsAmount.textContainer.height;
		GoTweenConfig HeightConfig = new GoTweenConfig();
		HeightConfig.iterations = 2;
		HeightConfig.loopType = GoLoopType.PingPong;
		HeightConfig.easeType = GoEaseType.SineInOut;
		FloatTweenProperty floatPropHeight = new FloatTweenProperty( "fontHeight", fontHeight + 20 );
		HeightConfig.addTweenProperty(floatPropHeight);
		GoTween heightTween = new GoTween( this, 1f, HeightConfig,null);
		
		GoTweenConfig coinsConfig = new GoTweenConfig();
		LongTweenProperty longProp = new LongTweenProperty( "CoinsValue", winAmount );
		coinsConfig.addTweenProperty(longProp);
		// Counts CoinsValue from 0 up to winAmount over 1 second, then starts both pulse tweens.
		GoTween coinsTween = new GoTween( this, 1f, coinsConfig, (AbstractGoTween t2)=>{
			Go.addTween(widthTween);
			Go.addTween(heightTween);
		});

		// Disabling the button here keeps a second press from starting the sequence again. The
		// coroutine re-enables it on its next run.
		collectButton.enabled = false;
		
		Go.addTween(collectButton.GetComponentInChildren<tk2dSprite>().Fade(1f, 0f));
		Go.addTween(title.GetComponent<tk2dSprite>().Fade(.25f, 0f));
		Go.addTween(coinsLabel.GetComponent<tk2dSprite>().Fade(.25f, 1f));
		
		GoTween coinsLabelScale = (GoTween)GoKitTweenExtensions.scaleTo(coinsLabel.transform, 0.25f, Vector3.one, false);
		coinsLabelScale.setOnCompleteHandler((AbstractGoTween tween) => {
			if (onCoinsCount != null) {
				onCoinsCount(winAmount);
			}	
			Go.addTween(coinsTween);
		});
		Go.addTween(coinsLabelScale);
	}

	/// <summary>
	/// The analytics event and the callback both fire only when a completion callback was supplied
	/// to startAnimation.
	/// </summary>
	void close()
	{
		popup.Close(() => {
			if (onScreenCompletion != null) {
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("TIER_UP", new Dictionary<string, string>(){ 
					{"coin_reward", winAmount.ToString() },
					{"tier_num", currentTier.ToString()}
				});
				onScreenCompletion(winAmount);
			}
		});
	}
#endregion
}
}
