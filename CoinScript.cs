using System;
using UnityEngine;

/// <summary>
/// The coin sprite that slides down a rainbow in the lucky rainbows bonus. It tells its rainbow
/// when it drops into the pot (collected), when it lands on the ground (the rainbow then makes the
/// next coin) and when the player taps it (which selects its rainbow). The sender of each event is
/// this sprite's GameObject.
/// </summary>
public class CoinScript : MonoBehaviour
{
	/// <summary>
	/// Tag of the floor collider that ends a coin's slide.
	/// </summary>
	public const string GROUND_TAG = "Ground";

	public EventHandler CoinCollected;
	public EventHandler CoinHitGround;
	public EventHandler CoinClicked;

	private bool _collected;
	private bool _landed;

	void OnTriggerEnter2D(Collider2D other)
	{
		HandleContact(other.gameObject);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		HandleContact(collision.gameObject);
	}

	/// <summary>
	/// A coin counts once for the pot and once for the ground; it can fall through the pot and
	/// land afterwards.
	/// </summary>
	void HandleContact(GameObject other)
	{
		if(!_collected && other.GetComponent<PotScript>() != null) {
			_collected = true;
			if(CoinCollected != null) {
				CoinCollected(gameObject, EventArgs.Empty);
			}
		} else if(!_landed && other.tag == GROUND_TAG) {
			_landed = true;
			if(CoinHitGround != null) {
				CoinHitGround(gameObject, EventArgs.Empty);
			}
		}
	}

	void OnMouseDown()
	{
		if(CoinClicked != null) {
			CoinClicked(gameObject, EventArgs.Empty);
		}
	}
}
