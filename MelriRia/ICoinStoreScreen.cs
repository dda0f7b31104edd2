/*
 * Coin store screen exposing purchase and close delegates typed by CoinStoreManager, its store
 * type, a Vector3 for the purchased item and its GameObject.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ICoinStoreScreen
	{
		CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }
		CoinStoreType type { get; }
		Vector3 PurchasedItemPosition { get; }
		GameObject getCoinstoreScreenObject();
	}
}
