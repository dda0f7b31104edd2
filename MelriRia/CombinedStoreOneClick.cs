/*
 * Fills the pack buttons of a combined-store tab from CoinStoreManager's packs and buys the tapped
 * pack through BillingManager. Construct must run first: it stores the request tag, display
 * textures and pack list that updateDisplays and onBuy read later. When a purchase completes, the
 * callback plays a sound, records the tapped button's position for PurchasedItemPosition, then
 * passes the matching pack and receipt to onStorePurchase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The one-click (premium coins) tab of the combined store: one button per pack showing its
	/// diamonds and price, and a tap buys the pack through BillingManager.
	/// </summary>
	public class CombinedStoreOneClick : MonoBehaviour, ICoinStoreScreen
	{
		public tk2dUIItem[] coinPackButtons;
		public SpriteRenderer background;

		public List<CoinPackData> coinPacks;
		public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }

		public CoinStoreType type
		{
			get { return CoinStoreType.ONE_CLICK_COIN_STORE; }
		}

		public Vector3 PurchasedItemPosition { get { return m_PurchasedItemPosition; } }

		private Vector3 m_PurchasedItemPosition;
		private string m_ResourceRequestTag = string.Empty;
		private Dictionary<string, Texture2D> m_DisplayOptions;
		private Screen m_Screen;

		/// <summary>
		/// Fills the buttons from the store's packs; buttons beyond the pack count are hidden.
		/// </summary>
		public void Construct(string resourceRequestTag, Texture2D backgroundTexture, Dictionary<string, Texture2D> displayOptions, Screen screen)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_DisplayOptions = displayOptions;
			m_Screen = screen;
			coinPacks = CoinStoreManager.instance.getCoinPacks();
			if (backgroundTexture != null && background != null)
			{
				// With one pixel per unit, the background spans as many world units as its texture
				// has pixels, unlike the sale sprites, which use the default scale.
				background.sprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f), 1);
			}

			for (int i = 0; i < coinPackButtons.Length; ++i)
			{
				tk2dUIItem button = coinPackButtons[i];
				if (i >= coinPacks.Count)
				{
					button.gameObject.SetActive(false);
					continue;
				}
				OneClickCoinPackButton script = button.GetComponent<OneClickCoinPackButton>();
				// Button i is paired with pack i, so the button order must follow the order of
				// getCoinPacks.
				script.setCoinPackID(coinPacks[i].coinPackTag);
				button.OnClickUIItem += onBuy;
			}
			updateDisplays();
		}

		/// <summary>
		/// The tab is refreshed when it is shown again, as a discount may have changed the packs.
		/// </summary>
		public void onTabClick()
		{
			updateDisplays();
		}

		private void updateDisplays()
		{
			// Both counts bound the loop, so a pack list longer or shorter than the buttons never
			// indexes past either array.
			for (int i = 0; i < coinPacks.Count && i < coinPackButtons.Length; ++i)
			{
				CoinPackData pack = coinPacks[i];
				OneClickCoinPackButton script = coinPackButtons[i].GetComponent<OneClickCoinPackButton>();
				script.setDisplay(Tools.getNumericFormatString(pack.totalDiamonds));
				script.SetDollars(pack.dollars);
				// The first display property with a texture wins; if none has one, the button's
				// sale sprite is not touched.
				Sprite saleSprite = getSpriteForDisplayProperties(pack.DisplayProperties);
				if (saleSprite != null)
				{
					script.setSaleDisplaySprite(saleSprite);
				}
			}
		}

		private Sprite getSpriteForDisplayProperties(List<string> displayProperties)
		{
			foreach (string displayProperty in displayProperties)
			{
				Texture2D texture;
				// With no display options set, nothing matches and the method returns null.
				if (m_DisplayOptions != null && m_DisplayOptions.TryGetValue(displayProperty, out texture))
				{
					return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				}
			}
			return null;
		}

		private void onBuy(tk2dUIItem sender)
		{
			OneClickCoinPackButton script = sender.GetComponent<OneClickCoinPackButton>();
			string packId = script.coinPackID;
			BillingManager.sharedManager().Buy(packId, (IPurchasableItem purchasedItem, string reciept) =>
			{
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", m_ResourceRequestTag));
				// The position is stored before onStorePurchase runs, so a listener can read
				// PurchasedItemPosition.
				m_PurchasedItemPosition = sender.transform.position;
				// The pack is looked up by the purchased item's Id, not by the packId captured at
				// the tap.
				CoinPackData pack = coinPacks.Find(p => p.coinPackTag == purchasedItem.Id);
				onStorePurchase(pack, reciept);
			});
			// This event fires right after Buy is called, not from the purchase callback.
			AnalyticsManager.sharedManager().reportEvent("Buy Pressed From Combined One Click Store", new Dictionary<string, string>
			{
				{ "packID", packId }
			});
		}

		public GameObject getCoinstoreScreenObject()
		{
			return gameObject;
		}
	}
}
