/*
 * Shows a tier reward popup and plays the claim animation. setupScreen takes over a tier bar
 * object, scales and places it inside this popup, and labels it with a colour name for the tier.
 * It shows either the claim state or the keep-playing state, depending on the premium currency
 * collected. Claiming blocks input and counts the label down by tween while seven gems fly along a
 * spline. The first gem to land reports analytics and runs onClaimAction. The last gem starts the
 * delayed unblock-and-close. Closing the screen by any route destroys the tier bar object taken
 * over in setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelriRia;
using TMPro;
using UnityEngine;
using Screen = MelriRia.Screen;

public class BalanceTierSystemPopup : MonoBehaviour
{
	public GameObject progressBarObjectLocation;

	public TextMeshPro colorText;

	public TextMeshPro premiumCurrencyText;

	public GameObject premiumCurrencyContainer;

	public GameObject premiumCurrencyGem;

	public tk2dUIItem claimButton;

	public tk2dUIItem exitButton;

	public tk2dUIItem infoButton;

	public Action onClaimAction;

	public AudioClip gemCollect;

	public AudioClip claimSound;

	public GameObject claimButtonState;

	public GameObject keepPlayingButtonState;

	public GameObject gemPrefab;

	public GameObject infoScreenPrefab;

	private GameObject tierObject;

	private Screen screen;

	private string dynamicColorText = string.Empty;

	private long fullPremiumCurrencyAmount;

	private Vector3 premiumCurrencyLabelLocation;

	/// <summary>
	/// Only tiers 0 through 9 have a name here; setupScreen indexes this with currentTier, so any
	/// other tier throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, string> colorNamesDict = new Dictionary<int, string>
	{
		{ 0, "Taffy" },
		{ 1, "Iris" },
		{ 2, "Coral" },
		{ 3, "Magenta" },
		{ 4, "Lime" },
		{ 5, "Emerald" },
		{ 6, "Lemon" },
		{ 7, "Marigold" },
		{ 8, "Sky" },
		{ 9, "Cobalt" }
	};

	/// <summary>
	/// The claim coroutine writes this field directly, so the label is not rewritten before the
	/// tween starts; the property setter is the path that refreshes the label.
	/// </summary>
	private long _gemAccumulatedField;

	private void Awake()
	{
		screen = GetComponent<Screen>();
		screen.onClose += onScreenClose;
		exitButton.OnClick += onExit;
		claimButton.OnClick += onClaim;
		infoButton.OnClick += onInfoClick;
	}

	/// <summary>
	/// Set by name through the GoKit tween in delayForGemAnimation, so renaming it breaks the tween
	/// string "gemAccumulatedProperty".
	/// </summary>
	public long gemAccumulatedProperty
	{
		get
		{
			return _gemAccumulatedField;
		}
		set
		{
			_gemAccumulatedField = value;
			premiumCurrencyText.text = Tools.getNumericFormatString(_gemAccumulatedField);
		}
	}

	/// <summary>
	/// Must run before the popup is used: onClaim, the claim animation and onScreenClose all rely
	/// on the fields set here.
	/// </summary>
	public void setupScreen(GameObject tierBarObject, int currentTier, float premiumCurrencyCollected, Vector3 premiumGemPos)
	{
		premiumCurrencyLabelLocation = premiumGemPos;
		tierObject = tierBarObject;
		// The bar is reparented under this popup, so it moves with it. It is placed one unit
		// closer in z than the progress bar anchor so it draws in front.
		tierObject.transform.localScale = new Vector3(1.6f, 1.6f, 1f);
		tierObject.transform.parent = base.transform;
		tierObject.transform.position = progressBarObjectLocation.transform.position + new Vector3(0f, 0f, -1f);
		dynamicColorText = colorNamesDict[currentTier];
		// The float is truncated, so 12.9 becomes 12 and anything below 1 becomes 0, which selects
		// the keep-playing branch below.
		fullPremiumCurrencyAmount = (long)premiumCurrencyCollected;
		premiumCurrencyText.text = Tools.getNumericFormatString(fullPremiumCurrencyAmount);
		PandaBalanceTierComponentUI tierUI = tierObject.GetComponent<PandaBalanceTierComponentUI>();
		tierUI.tierGemSlider.SetActive(false);
		tierUI.crown.gameObject.SetActive(false);
		// Hides the parent of the progress bar rather than the bar itself, so the bar's background
		// goes too.
		tierUI.progBar.gameObject.transform.parent.gameObject.SetActive(false);
		tierUI.maskObject.gameObject.SetActive(false);
		colorText.text = dynamicColorText;
		colorText.transform.position = tierObject.transform.position + new Vector3(0f, 0f, -1f);
		if (fullPremiumCurrencyAmount > 0)
		{
			claimButtonState.SetActive(true);
			keepPlayingButtonState.SetActive(false);
			premiumCurrencyContainer.SetActive(true);
		}
		else
		{
			claimButtonState.SetActive(false);
			keepPlayingButtonState.SetActive(true);
			premiumCurrencyContainer.SetActive(false);
		}
	}

	private void onClaim()
	{
		// With nothing to claim or no callback assigned, the claim button just closes the popup
		// without animation or analytics.
		if (fullPremiumCurrencyAmount > 0L && onClaimAction != null)
		{
			SoundManager.sharedManager().playEffect(claimSound);
			StartCoroutine(delayForGemAnimation());
		}
		else
		{
			screen.Close();
		}
	}

	private void onExit()
	{
		screen.Close();
	}

	/// <summary>
	/// Input stays blocked from here until delayRoutine re-enables it. Gem i launches at 0.1·i s
	/// and flies for 1 s, so gem 0 lands near 1.0 s and gem 6 near 1.6 s. The popup closes 0.2 s
	/// after that, about 1.8 s in.
	/// </summary>
	private IEnumerator delayForGemAnimation()
	{
		ScreenManager.sharedManager().blockInput();
		_gemAccumulatedField = fullPremiumCurrencyAmount;
		GoTweenConfig conf = new GoTweenConfig();
		// Drives gemAccumulatedProperty with the value 0 over 0.75 s; each step goes through the
		// setter, which rewrites the label.
		LongTweenProperty longProp = new LongTweenProperty("gemAccumulatedProperty", 0L);
		conf.addTweenProperty(longProp);
		GoTween gemValTween = new GoTween(this, 0.75f, conf, delegate
		{
		});
		Go.addTween(gemValTween);
		for (int i = 0; i < 7; i++)
		{
			GameObject gemInstance = UnityEngine.Object.Instantiate(gemPrefab);
			gemInstance.transform.position = premiumCurrencyGem.transform.position + new Vector3(0f, 0f, -4f);
			float baseZAxis = base.transform.position.z;
			Vector3[] path = new Vector3[4]
			{
				premiumCurrencyGem.transform.position + new Vector3(0f, 0f, -4f),
				base.transform.position + new Vector3(-450f, 100f, baseZAxis - 4f),
				base.transform.position + new Vector3(800f, 175f, baseZAxis - 4f),
				premiumCurrencyLabelLocation + new Vector3(-60f, 0f, baseZAxis - 4f)
			};
			GoTween particleTween = Go.to(gemInstance.transform, 1f, new GoTweenConfig().positionPath(new GoSpline(path)));
			// Only gem 0 fires the claim callback and analytics, and only gem 6 schedules the
			// close, so both run once per claim.
			switch (i)
			{
			case 0:
				particleTween.setOnCompleteHandler(delegate
				{
					UnityEngine.Object.Destroy(gemInstance);
					AnalyticsManager.sharedManager().reportEventWithStandardParameters("TIER_PREMIUM_CLAIM", new Dictionary<string, string> { 
					{
						"premiumcoins",
						fullPremiumCurrencyAmount.ToString()
					} });
					onClaimAction();
				});
				break;
			case 6:
				particleTween.setOnCompleteHandler(delegate
				{
					UnityEngine.Object.Destroy(gemInstance);
					StartCoroutine(delayRoutine());
				});
				break;
			default:
				particleTween.setOnCompleteHandler(delegate
				{
					UnityEngine.Object.Destroy(gemInstance);
				});
				break;
			}
			GoTweenChain goTweenChain = new GoTweenChain();
			// Each gem waits 0.75 s, then shrinks over 0.25 s, finishing with its flight at 1 s.
			// Its collect sound then plays, once per gem.
			goTweenChain.appendDelay(0.75f).append(gemInstance.transform.scaleTo(0.25f, new Vector3(0.1f, 0.2f, 1f)));
			goTweenChain.setOnCompleteHandler(delegate
			{
				SoundManager.sharedManager().playEffect(gemCollect);
			});
			goTweenChain.play();
			Go.addTween(particleTween);
			yield return new WaitForSeconds(0.1f);
		}
	}

	private IEnumerator delayRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		ScreenManager.sharedManager().enableInput();
		screen.Close();
	}

	/// <summary>
	/// Destroys the tier bar that setupScreen reparented, on every close path, including exit, info
	/// and claim.
	/// </summary>
	private void onScreenClose(Screen screen)
	{
		UnityEngine.Object.Destroy(tierObject);
	}

	private void onInfoClick()
	{
		GameObject infoScreen = UnityEngine.Object.Instantiate(infoScreenPrefab);
		TextMeshPro infoText = infoScreen.GetComponentInChildren<TextMeshPro>();
		// Fills the first format placeholder in the info prefab's first text with the number of
		// tier definitions; then this popup closes, leaving the info screen open.
		infoText.text = string.Format(infoText.text, AppSettingsManager.Instance.BalanceTiersDefinitionsList.Count.ToString());
		onExit();
	}
}
