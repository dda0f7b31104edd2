using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Keeps the coin packs on sale and opens the coin store screens. The packs, the default pack,
	/// the sale and the store's images come from the server (getcoinstore.php) when the player is
	/// set; until they arrive no store can be displayed. Only one store is open at a time.
	/// </summary>
	public class CoinStoreManager
	{
		public delegate void OnStorePurchase(CoinPackData pack, string reciept);
		public delegate void OnCoinStoreClosed();

		/// <summary>
		/// Purchase sources for ReportPurchase besides the store screens, which report their
		/// CoinStoreType.
		/// </summary>
		public const string SINGLE_PACK_SOURCE = "SINGLE_PACK";
		public const string SLIDING_OFFER_SOURCE = "SLIDING_OFFER";
		public const string DYNAMIC_NO_MORE_COINS_SOURCE = "DYNAMIC_NO_MORE_COINS";
		public const string INBOX_SOURCE = "INBOX";

		private const string COIN_STORE_REQUEST = "getcoinstore.php";

		private static CoinStoreManager s_Instance;

		/// <summary>
		/// Created on first use; not locked, so it is meant for the main thread only.
		/// </summary>
		public static CoinStoreManager instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new CoinStoreManager();
				}
				return s_Instance;
			}
		}

		private IPlayer m_Player;
		private List<CoinPackData> m_CoinPacks = new List<CoinPackData>();
		private string m_DefaultCoinPack = string.Empty;
		private Dictionary<string, Texture2D> m_DisplayOptions = new Dictionary<string, Texture2D>();
		private GameObject m_OpenStoreObject;

		public string coinStoreSaleId { get; private set; }

		private CoinStoreManager()
		{
			coinStoreSaleId = "N/A";
		}

		/// <summary>
		/// True while a store screen made here still exists; a closed store destroys its object.
		/// </summary>
		public bool isCoinStoreOpen
		{
			get { return m_OpenStoreObject != null; }
		}

		/// <summary>
		/// A store can be shown once the server has sent at least one pack.
		/// </summary>
		public bool canStoreBeDsiplayed
		{
			get { return m_CoinPacks.Count > 0; }
		}

		public void setPlayer(IPlayer player)
		{
			m_Player = player;
		}

		public List<CoinPackData> getCoinPacks()
		{
			return m_CoinPacks;
		}

		public string getDefaultCoinPack()
		{
			return m_DefaultCoinPack;
		}

		/// <summary>
		/// Asks the server for the store's packs and today's sale; onSale gets the sale's image url
		/// when there is a sale with an image.
		/// </summary>
		public void getDailySale(Action<string> onSale)
		{
			ServerRequest request = Reporter.getStandardServerRequest(m_Player);
			request.sendRequest(COIN_STORE_REQUEST,
				(response) => { onCoinStoreResponse(response, onSale); },
				(response) => { LogManager.sharedManager.LogWarnning("CoinStoreManager: no answer from the server for the coin store"); });
		}

		/// <summary>
		/// The answer must have success true and a packs array. Packs that billing does not sell are
		/// dropped; the list is replaced only when some pack is left, so a bad answer keeps the old
		/// store.
		/// </summary>
		private void onCoinStoreResponse(ServerResponse response, Action<string> onSale)
		{
			JSONObject json = new JSONObject(response.text, false);
			if (!json || !json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b ||
				!json.hasFieldOfType("packs", JSONObject.Type.ARRAY))
			{
				LogManager.sharedManager.LogError("CoinStoreManager: coin store answer failed validation");
				return;
			}

			List<CoinPackData> packs = new List<CoinPackData>();
			foreach (JSONObject packJson in json.GetField("packs").list)
			{
				CoinPackData pack = CoinPackData.fromJSON(packJson);
				if (pack == null || !BillingManager.sharedManager().hasItem(pack.coinPackTag))
				{
					LogManager.sharedManager.LogError("CoinStoreManager: dropped a pack that is invalid or not on sale");
					continue;
				}
				packs.Add(pack);
			}
			if (packs.Count == 0)
			{
				LogManager.sharedManager.LogError("CoinStoreManager: the coin store answer has no pack on sale");
				return;
			}
			m_CoinPacks = packs;

			string defaultPack;
			m_DefaultCoinPack = json.GetStringSafe(out defaultPack, "defaultPack") ? defaultPack : string.Empty;
			string saleId;
			coinStoreSaleId = json.GetStringSafe(out saleId, "saleid") ? saleId : "N/A";

			if (json.hasFieldOfType("displayOptions", JSONObject.Type.OBJECT))
			{
				loadDisplayOptions(json.GetField("displayOptions"));
			}

			string saleImage;
			if (json.GetStringSafe(out saleImage, "saleImage") && !string.IsNullOrEmpty(saleImage) && onSale != null)
			{
				onSale(saleImage);
			}
		}

		/// <summary>
		/// Each display option is a name and an image url; the images are kept by name for the
		/// combined store ("backgroundImage", "selector", "premiumbackgroundImage" and badge names).
		/// </summary>
		private void loadDisplayOptions(JSONObject options)
		{
			Dictionary<string, Texture2D> displayOptions = new Dictionary<string, Texture2D>();
			m_DisplayOptions = displayOptions;
			for (int i = 0; i < options.keys.Count; ++i)
			{
				string name = options.keys[i];
				string url = options.list[i].str;
				if (string.IsNullOrEmpty(url))
				{
					continue;
				}
				CachingManager.instance.LoadImageFromCacheOrWeb(url, this,
					(texture, sender) => { displayOptions[name] = texture; },
					(sender) => { LogManager.sharedManager.LogError("CoinStoreManager: could not load store image " + name); });
			}
		}

		/// <summary>
		/// Raises the free coins and diamonds of every pack whose tag ends with the discounted item,
		/// and makes the discount's id the store's sale id.
		/// </summary>
		public void ApplyDiscount(string item, string discountId, int coinIncreasePercent, int diamondIncreasePercent)
		{
			foreach (CoinPackData pack in m_CoinPacks)
			{
				if (pack.coinPackTag.EndsWith(item))
				{
					pack.setDiscount(coinIncreasePercent, diamondIncreasePercent);
					coinStoreSaleId = discountId;
				}
			}
		}

		/// <summary>
		/// Opens a store under parent and hands it to onGotCoinStore, or hands null when a store is
		/// already open or there are no packs. The combined store is used once its two images are
		/// loaded; otherwise premium coins open the one-click store and coins the regular one.
		/// </summary>
		public void getCoinStore(string resourceRequestTag, GameObject parent, StoreCurrencyType currencyType, Action<ICoinStoreScreen> onGotCoinStore)
		{
			ICoinStoreScreen store = null;
			if (isCoinStoreOpen)
			{
				LogManager.sharedManager.LogWarnning("CoinStoreManager: a coin store is already open");
			}
			else if (!canStoreBeDsiplayed)
			{
				LogManager.sharedManager.LogWarnning("CoinStoreManager: no coin packs to display");
			}
			else if (m_DisplayOptions.ContainsKey("backgroundImage") && m_DisplayOptions.ContainsKey("selector"))
			{
				CombinedCoinStore combined = CombinedCoinStore.Create(resourceRequestTag, m_DisplayOptions, currencyType);
				combined.transform.parent = parent.transform;
				store = combined;
			}
			else if (currencyType == StoreCurrencyType.PREMIUM_COINS)
			{
				store = OneClickCoinStoreScreen.Create(resourceRequestTag, parent, null, null);
			}
			else
			{
				store = CoinStoreScreen.Create(resourceRequestTag, parent);
			}

			if (store != null)
			{
				m_OpenStoreObject = store.getCoinstoreScreenObject();
			}
			if (onGotCoinStore != null)
			{
				onGotCoinStore(store);
			}
		}

		/// <summary>
		/// Reports a paid purchase with the pack's contents, where it was bought and the sale.
		/// </summary>
		public static void ReportPurchase(IPlayer player, CoinPackData pack, string reciept, string source, string placement, string saleId)
		{
			if (pack == null)
			{
				LogManager.sharedManager.LogError("CoinStoreManager: purchase reported without a pack from " + source);
				return;
			}
			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				{ "packID", pack.coinPackTag },
				{ "dollars", pack.dollars.ToString(System.Globalization.CultureInfo.InvariantCulture) },
				{ "coins", pack.totalCoins.ToString() },
				{ "premium_coins", pack.totalDiamonds.ToString() },
				{ "source", source },
				{ "placement", placement },
				{ "saleid", saleId },
				{ "receipt", reciept }
			};
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.PURCHASE_EVENT, parameters);
		}
	}
}
