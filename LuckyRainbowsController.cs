/*
 * Runs a coin-catching bonus round: the player moves a pot under one of the rainbows, and each
 * coin a rainbow reports as collected pays out the next entry from a list of precomputed bonus
 * results. Start connects the controller to every RainbowScript's events and builds that list from
 * _bonusWin, so StartBonus must run before Start for its amount to shape the list. Play moves from
 * waiting for the first rainbow click, which reveals the pot and starts the coins, to normal play,
 * and then to game over when a coin is collected after the list is used up. At the end a
 * leprechaun appears, the screen closes and the callback receives the amount given to StartBonus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using MelriRia;

public class LuckyRainbowsController : AbstractBonus
{
	private enum State {
		WaitForFirstSelection,
		GamePlay,
		GameOver
	}

	// Logic constants.
	private const int InitialSelectedRainbow = 2; // equivalent to middle
	/// <summary>
	/// Upper bound for SetSelectedRainbow; any index below it must also be valid in
	/// _potsPlaceholders and _rainbows.
	/// </summary>
	private const int MaxNumOfRainbows = 4;
	// End - Logic constants.
	
	// Assets.
#pragma warning disable 0649
	public List<GameObject> _potsPlaceholders;
	public List<GameObject> _rainbows;
	public GameObject _potObject;
	public GameObject _slidingCoinPrefab;
	public GameObject _coinScoreTextPrefab;
	public GameObject _leprechaunPrefab;
	public GameObject _scoreBarObject;
	public GameObject _instructionsObject;
	public AudioClip _backgroundMusic;
	public AudioClip _coinCollected;
	public AudioClip _leprechaunLaugh;
	public GameObject _scoreAmountTextObject;
#pragma warning restore 0649
	// End - Assets.

	// Instance attributes.
	private PotScript _potScript;
	private tk2dTextMesh _scoreAmountTextMesh;
	private int _score;
	private int _numOfCoinsCollected;
	/// <summary>
	/// Advances once per collected coin, even past the end of _bonusResults, so GetNextCoinValue
	/// keeps returning -1 after that.
	/// </summary>
	private int _currCoinResultIndex;
	private List<BonusResultEntry> _bonusResults;
	/// <summary>
	/// Index of the rainbow the pot sits under; GameOver uses it to stop that rainbow's coin
	/// generation.
	/// </summary>
	private int _selectedRainbow = InitialSelectedRainbow;
	/// <summary>
	/// Total handed to the results generator; the default of 500 applies only if StartBonus has not
	/// replaced it before Start.
	/// </summary>
	private int _bonusWin = 500;
	/// <summary>
	/// Length limit for the generated result list, so it also caps how many coins can pay out.
	/// </summary>
	private int _maxCoinsToCollect = 20;
	private Vector3 _screenTopEdge;
	private Vector3 _screenBottomEdge;
	private Action<int> _onBonusEnd;
	private State _currState;
	/// <summary>
	/// Value passed to _onBonusEnd at the end; it comes from StartBonus, not from the accumulated
	/// _score.
	/// </summary>
	private int finalWinAmount;
	// End - Instance attributes.
	
	// Singleton methods and members.
	private static LuckyRainbowsController _theInstance;
	
	public static LuckyRainbowsController Instance()
	{
		return _theInstance;
	}
	// End - Singleton methods and members.
	
	void Awake()
	{
		// Set in Awake so the instance is available when RainbowScript.Start calls Instance().
		_theInstance = this;
	}
	
	// Use this for initialization
	void Start () {
		_potScript = _potObject.GetComponent<PotScript>();
		_scoreAmountTextMesh = _scoreAmountTextObject.GetComponent<tk2dTextMesh>(); 
		
		// Moves the pot to the middle placeholder before the player has chosen a rainbow.
		SetSelectedRainbow(InitialSelectedRainbow);
		_potScript.SetFillLevel(0);
		
		foreach(GameObject rainbowObj in _rainbows) {
			RainbowScript rainbowScript = rainbowObj.GetComponent<RainbowScript>();
			rainbowScript.CoinCollected += OnCoinCollected;
			rainbowScript.RainbowSelected += OnRainbowSelected;
			rainbowScript.CoinGenerated += OnCoinGenerated;
		}
		
		LimitedLengthBonusResultsGenerator bonusResultsGenerator = 
			(LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
				BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
		
		// Each entry is read later in order by GetNextCoinValue, one per collected coin.
		_bonusResults = bonusResultsGenerator.GenerateBonusResults(_bonusWin, _maxCoinsToCollect, LOWEST_BONUS_DENOMINATOR);
		string bonusResultString = string.Empty;
		// Only DecimalValue entries are written to the log line, each followed by ", ".
		foreach(BonusResultEntry bonusResultEntry in _bonusResults) {
			if(bonusResultEntry.EntryType == BonusEntryType.DecimalValue) {
				bonusResultString += ((int)bonusResultEntry.EntryValue).ToString() + ", ";
			}
		}
		LogManager.sharedManager.Log(string.Format("Bonus Win={0}, Results: {1}", _bonusWin, bonusResultString));
		
		_screenTopEdge = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 0f));
		_screenBottomEdge = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f));

		SoundManager.sharedManager().crossInBackgroundMusic(_backgroundMusic);
	}
	
	// Update is called once per frame
	void Update () {
	}

	Bounds GetGameObjectBounds(GameObject target)
	{
		Vector3 childrenCenter = Vector3.zero;
		
		// With no children the target's own renderer bounds are used. Otherwise the box starts at
		// zero size at the mean of the children's centres and grows to cover every child, so every
		// child needs a Renderer.
		if(target.transform.childCount == 0) {
			return target.GetComponent<Renderer>().bounds;
		}
		
		foreach(Transform child in target.transform) {
			childrenCenter += child.gameObject.GetComponent<Renderer>().bounds.center;
		}
		childrenCenter /= target.transform.childCount;
		
		Bounds transformedBounds = new Bounds(childrenCenter, Vector3.zero);
		foreach(Transform child in target.transform) {
			transformedBounds.Encapsulate(child.gameObject.GetComponent<Renderer>().bounds);
		}
		return transformedBounds;
	}
	
	void AlignUIElements()
	{
		Vector3 topEdge = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 0f));
		Vector3 bottomEdge = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f));
		
		Bounds scoreBarBounds = GetGameObjectBounds(_scoreBarObject);
		Bounds instructionsBounds = GetGameObjectBounds(_instructionsObject);
		// Uses the full height (extents times two) as the offset: with extents.y = 20 the score
		// bar sits 40 units above the bottom edge and the instructions 40 units below the top
		// edge.
		_scoreBarObject.transform.position = new Vector3(bottomEdge.x, bottomEdge.y + scoreBarBounds.extents.y * 2,
			_scoreBarObject.transform.position.z);
		_instructionsObject.transform.position = new Vector3(topEdge.x, topEdge.y - instructionsBounds.extents.y * 2,
			_instructionsObject.transform.position.z);
	}
	

	void OnRainbowSelected(object sender, EventArgs args)
	{
		RainbowSelectedEventArgs rainbowArgs = (RainbowSelectedEventArgs)args;
		int newRainbowIndex = rainbowArgs.RainbowIndex;

		// The first click also fades the instructions and turns on coins for every rainbow. Later
		// clicks only move the pot, and clicks after game over are ignored.
		if(_currState == State.WaitForFirstSelection) {
			SetSelectedRainbow(newRainbowIndex);
			FadeOutInstructions();
			foreach(GameObject rainbow in _rainbows) {
				RainbowScript rainbowScript = rainbow.GetComponent<RainbowScript>();
				rainbowScript.SetCoinsGeneration(true);
			}
			_currState = State.GamePlay;
		} else if(_currState == State.GamePlay) {
			SetSelectedRainbow(newRainbowIndex);
		}
	}
	
	void OnCoinGenerated(object sender, EventArgs args)
	{
	}
	
	void SetSelectedRainbow(int index)
	{
		// Out-of-range indexes are logged and leave both the pot and _selectedRainbow unchanged.
		if(index < 0 || index >= MaxNumOfRainbows) {
			LogManager.sharedManager.LogError(string.Format("Invalid rainbow index. index={0}", index));
			return;
		}
		_potObject.transform.position = _potsPlaceholders[index].transform.position;
		_selectedRainbow = index;
	}
	
	void UpdatePotFillLevel()
	{
		int fillLevel = 0;
		// Maps the coin count to a sprite level: 0 coins gives 0, 1 to 7 give 1, 8 to 15 give 2
		// and 16 or more give 3, so the 8th coin shows level 2.
		if(_numOfCoinsCollected >= 1 && _numOfCoinsCollected <= 7) {
			fillLevel = 1;
		} else if(_numOfCoinsCollected >= 8 && _numOfCoinsCollected <= 15) {
			fillLevel = 2;
		} else if(_numOfCoinsCollected >= 16) {
			fillLevel = 3;
		}
		_potScript.SetFillLevel(fillLevel);
	}
	
	int GetNextCoinValue()
	{
		// -1 marks an exhausted list. With 20 results, the 21st call returns -1, and so does every
		// call after it.
		int coinValue = -1;
		if(_currCoinResultIndex < _bonusResults.Count) {
			coinValue = (int)_bonusResults[_currCoinResultIndex].EntryValue;
		}
		_currCoinResultIndex++;
		return coinValue;
	}
	
	void GameOver()
	{
		// The state is set first so that coins collected afterwards do not start a second game
		// over.
		_currState = State.GameOver;
		
		GameObject selectedRainbow = _rainbows[_selectedRainbow];
		RainbowScript rainbowScript = selectedRainbow.GetComponent<RainbowScript>();
		rainbowScript.SetCoinsGeneration(false);
		StartCoroutine(GameOverCoroutine());
	}
	
	IEnumerator GameOverCoroutine()
	{
		SoundManager.sharedManager().playEffect(_leprechaunLaugh);
		GameObject leprechaun = (GameObject)Instantiate(_leprechaunPrefab);
		leprechaun.transform.parent = transform;
		Vector3 leprechaunPosition = _potObject.transform.position;
		// The leprechaun is placed relative to the pot, 15 units right, 170 up and slightly toward
		// the camera.
		leprechaunPosition.x += 15;
		leprechaunPosition.y += 170;
		leprechaunPosition.z -= 0.5f;
		leprechaun.transform.position = leprechaunPosition;
		
		yield return new WaitForSeconds(4f);
		
		MelriRia.Screen screenScript = GetComponent<MelriRia.Screen>();
		// The bonus-end callback runs only after the screen has finished closing.
		screenScript.Close(delegate() {
			SoundManager.sharedManager().crossInSpinSound();
			_onBonusEnd(finalWinAmount);
		});
	}
	
	private void FadeOutInstructions()
	{
		GoTweenConfig config = new GoTweenConfig();
		config.setEaseType(GoEaseType.ExpoInOut);
		config.delay = 0;

		// Tweens the instructions text's alpha to 0 over 0.2 seconds. When it completes, the score
		// bar and the pot become visible; PotScript hides the pot at start.
		ColorTweenProperty colorTween = new ColorTweenProperty("color", new Color(1, 1, 1, 0), false);
		config.addTweenProperty(colorTween);
		config.setEaseType(GoEaseType.SineIn);

		tk2dTextMesh instructionsText = _instructionsObject.GetComponent<tk2dTextMesh>();
		
		GoTween tween = new GoTween(instructionsText, 0.2f, config, delegate(AbstractGoTween tween2) {
			_scoreBarObject.SetActive(true);
			_potScript.SetVisible(true);
		});
		
		Go.addTween(tween);
	}
	
	void OnCoinCollected(object sender, EventArgs args)
	{
		// The coin is counted and the pot refilled before the value check, so the coin that
		// triggers game over still raises the fill level.
		_numOfCoinsCollected++;
		UpdatePotFillLevel();
		
		int coinValue = GetNextCoinValue();
		if(coinValue == -1) {
			// No more coins
			if(_currState != State.GameOver) {
				GameOver();
			}
		} else {
			SoundManager.sharedManager().playEffect(_coinCollected);
			Vector3 coinScorePosition = _potObject.transform.position;
			coinScorePosition.y += 50;
			coinScorePosition.z = -10; // Always show in the front
			GameObject coinScoreObj = (GameObject)Instantiate(_coinScoreTextPrefab, coinScorePosition, Quaternion.identity);
			CoinScoreTextScript coinScoreTextScript = coinScoreObj.GetComponent<CoinScoreTextScript>();
			// Parented to the controller so the score text belongs to the bonus hierarchy.
			coinScoreObj.transform.parent = gameObject.transform;
			coinScoreTextScript.SetScore(coinValue);
			
			_score += coinValue;
			_scoreAmountTextMesh.text = _score.ToString();
		}
	}

	public override void StartBonus (int scoreAmount, Action<int> onBonusEnd)
	{
		// finalWinAmount is what the callback reports, and _bonusWin drives result generation only
		// if this runs before Start.
		finalWinAmount = scoreAmount;
		_bonusWin = scoreAmount;
		_onBonusEnd = onBonusEnd;
	}
}
