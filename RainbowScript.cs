/*
 * Drives one rainbow: it turns clicks on itself or its coin into selection events and spawns one
 * sliding coin at a time while generation is on. A new coin appears only after the previous one
 * hits the ground. Collected coins are hidden and passed upward as CoinCollected events to the
 * controller, whose coin prefab this script reads.
 */
using UnityEngine;
using System;

public class RainbowScript : MonoBehaviour
{
	public int _rainbowIndex;
	public Vector3 _coinsSourcePosition;
	
	public EventHandler CoinCollected;
	public EventHandler RainbowSelected;
	public EventHandler CoinGenerated;
	
	private LuckyRainbowsController _controller;
	private GameObject _slidingCoinObj;
	private CoinScript _slidingCoinScript;
	private bool _generateCoins;

	void Start ()
	{
		// Requires the controller's Awake to have run, and the instance is kept for its
		// _slidingCoinPrefab.
		_controller = LuckyRainbowsController.Instance();
		
		// Goes through Invoke rather than a direct call; InstantiateCoin does nothing until
		// SetCoinsGeneration(true) has been called.
		Invoke("InstantiateCoin", 0);
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0)) {
			Vector2 touchScreenPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// A zero-direction raycast just tests for a collider under the clicked point, and only
			// a hit on this rainbow's own collider counts.
			RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchScreenPosition), Vector2.zero);
			
			if(hitInfo && hitInfo.collider.gameObject == gameObject) {
				NotifyRainbowSelectedEvent();
			}
		}

	}
	
	void NotifyRainbowSelectedEvent()
	{
		if(RainbowSelected != null) {
			RainbowSelectedEventArgs args = new RainbowSelectedEventArgs();
			args.RainbowIndex = _rainbowIndex;
			RainbowSelected(gameObject, args);
		}
	}
	
	void InstantiateCoin()
	{
		// At most one coin per rainbow exists at a time.
		if(!_generateCoins || _slidingCoinObj != null) 
			return;
		
		// The tags run from "Coin1" to "Coin4": index 2 gives "Coin3". Both the coin object and
		// its "coinSprite" child get the tag.
		string coinObjName = "Coin" + (_rainbowIndex + 1);
		
		_slidingCoinObj = (GameObject)GameObject.Instantiate(_controller._slidingCoinPrefab);
		// Placed under the rainbow's parent, at _coinsSourcePosition in that parent's space.
		_slidingCoinObj.transform.parent = transform.parent.transform;
		_slidingCoinObj.transform.localPosition = _coinsSourcePosition;
		_slidingCoinObj.tag = coinObjName;

		_slidingCoinScript = _slidingCoinObj.GetComponentInChildren<CoinScript>();
		_slidingCoinObj.transform.Find("coinSprite").gameObject.tag = coinObjName;
		_slidingCoinScript.CoinCollected += OnCoinCollected;
		_slidingCoinScript.CoinHitGround += OnCoinHitGround;
		_slidingCoinScript.CoinClicked += OnCoinClicked;
		
		if(CoinGenerated != null) {
			CoinGenerated(gameObject, EventArgs.Empty);
		}
	}
	
	void OnCoinCollected(object sender, EventArgs args)
	{
		GameObject coinSpriteObj = (GameObject)sender;
		// Make coin invisible
		coinSpriteObj.GetComponent<Renderer>().enabled = false;
		
		// Generate event since another coin was just collected
		if(CoinCollected != null) {
			CoinCollected(gameObject, EventArgs.Empty);
		}
	}
	
	void OnCoinHitGround(object sender, EventArgs args)
	{
		GameObject spriteObj = (GameObject)sender;
		// Currently sender is tk2dSprite object, we need to get parent for GameObject we
		// instantiated
		GameObject parent = spriteObj.transform.parent.gameObject;
		// The sender is the sprite child, so its parent, the instantiated coin, is destroyed
		// before the slot is cleared for the next coin.
		Destroy(parent);
		_slidingCoinObj = null;
		InstantiateCoin();
	}
	
	void OnCoinClicked(object sender, EventArgs args)
	{
		NotifyRainbowSelectedEvent();
	}
	
	public void SetCoinsGeneration(bool enabled)
	{
		_generateCoins = enabled;
		// Turning generation off stops new coins but leaves any coin already in the scene.
		if(enabled) {
			InstantiateCoin();
		}
	}
}
