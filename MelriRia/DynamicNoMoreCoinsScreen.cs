using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The out-of-coins offer the server composes: its own background image and a button per coin
	/// pack it sends. Buying a pack goes through billing and reports the pack, the receipt and the
	/// sale id to onPurchase; the store button closes the screen and runs onOpenCoinStore.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class DynamicNoMoreCoinsScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "DynamicNoMoreCoinsScreen";

		public GameObject backgroundObject;
		/// <summary>
		/// One per pack, in the packs' order; buttons beyond the packs are hidden.
		/// </summary>
		public tk2dUIItem[] packButtons = new tk2dUIItem[0];
		public tk2dUIItem coinStoreButton;
		public tk2dUIItem closeButton;

		public Action onOpenCoinStore;
		public Action<CoinPackData, string, string> onPurchase;

		private List<CoinPackData> coinPacks = new List<CoinPackData>();
		private string resourceRequestTag;
		private string saleId = "N/A";
		private bool isClosing;

		public static DynamicNoMoreCoinsScreen Create(List<CoinPackData> packs, Transform parent, string resourceRequestTag)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, resourceRequestTag);
			GameObject screenObject = Instantiate(prefab) as GameObject;
			screenObject.transform.parent = parent;
			DynamicNoMoreCoinsScreen screen = screenObject.GetComponent<DynamicNoMoreCoinsScreen>();
			screen.coinPacks = packs;
			screen.resourceRequestTag = resourceRequestTag;
			return screen;
		}

		void Start()
		{
			if (coinStoreButton != null)
			{
				coinStoreButton.OnClick += onCoinStorePress;
			}
			if (closeButton != null)
			{
				closeButton.OnClick += Close;
			}
		}

		/// <summary>
		/// Called once the offer's image loaded; showCoinsAmount tells whether the buttons show the
		/// coins or only the price.
		/// </summary>
		public void Construct(Texture2D backgroundImage, string saleId, bool showCoinsAmount)
		{
			this.saleId = saleId;
			if (backgroundObject != null && backgroundImage != null)
			{
				SpriteRenderer background = backgroundObject.GetComponent<SpriteRenderer>();
				background.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			}

			for (int i = 0; i < packButtons.Length; i++)
			{
				tk2dUIItem item = packButtons[i];
				if (i >= coinPacks.Count)
				{
					item.gameObject.SetActive(false);
					continue;
				}
				CoinPackData pack = coinPacks[i];
				CoinPackButton packButton = item.GetComponent<CoinPackButton>();
				packButton.setCoinPackID(pack.coinPackTag);
				string coins = showCoinsAmount ? Tools.getNumericFormatString(pack.coins) : string.Empty;
				string totalCoins = showCoinsAmount ? Tools.getNumericFormatString(pack.totalCoins) : string.Empty;
				packButton.setDisplay(coins, string.Empty, totalCoins, "$" + pack.dollars);
				item.OnClickUIItem += onBuy;
			}
		}

		void onBuy(tk2dUIItem sender)
		{
			string packId = sender.GetComponent<CoinPackButton>().coinPackID;
			BillingManager.sharedManager().Buy(packId, (purchasedItem, reciept) =>
			{
				CoinPackData pack = coinPacks.Find(p => p.coinPackTag == purchasedItem.Id);
				if (onPurchase != null && pack != null)
				{
					onPurchase(pack, reciept, saleId);
				}
				Close();
			});
		}

		/// <summary>
		/// Where the button of the pack sits, for the coins to fly from; the screen's position when
		/// no button shows that pack.
		/// </summary>
		public Vector3 getPurchasedItemPoistion(string coinPackTag)
		{
			foreach (tk2dUIItem item in packButtons)
			{
				CoinPackButton packButton = item.GetComponent<CoinPackButton>();
				if (packButton != null && packButton.coinPackID == coinPackTag)
				{
					return item.transform.position;
				}
			}
			return transform.position;
		}

		void onCoinStorePress()
		{
			Close();
			if (onOpenCoinStore != null)
			{
				onOpenCoinStore();
			}
		}

		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			GetComponent<Screen>().Close();
		}
	}
}
