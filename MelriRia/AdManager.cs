using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Runs the game's ads and promotions. Interstitials are asked of the ad networks in order: the
	/// outside networks the game is configured for (Chartboost, AppLovin, Facebook Audience) and
	/// then the in-house network; when a network fails to load, the next one is asked, and when none
	/// has an ad the game simply goes on. Rewarded videos come from the first video network that
	/// has one ready. Promotions, the daily sale image, sliding ads and the more-games tiles come
	/// from the game's server. While a stage transition runs, interstitials and promotions wait for
	/// its end.
	/// </summary>
	public class AdManager : MonoBehaviour
	{
		public enum AdNetworkId
		{
			Chartboost,
			AppLovin,
			FBAudience,
			MelriRia
		}

		public enum VideoAdNetworkId
		{
			Chartboost,
			UnityAds,
			FBAudience
		}

		public const string OPENED_LOBBY_PLACEMENT = "Opened Lobby";
		public const string STARTED_DOWNLOADING_MACHINE_PLACEMENT = "Started Downloading Machine";
		public const string ENTER_MACHINE_PLACEMENT = "Enter Machine";
		public const string ENTER_MACHINE_SLIDER_PLACEMENT = "Enter Machine Slider";
		public const string EXIT_MACHINE_PLACEMENT = "Exit Machine";
		public const string CLOSED_SLIDER_PLACEMENT = "Closed Slider";
		public const string BIG_WIN_PLACEMENT = "Big Win";
		public const string MEGA_WIN_PLACEMENT = "Mega Win";
		public const string ULTRA_WIN_PLACEMENT = "Ultra Win";
		public const string JACKPOT_WIN_PLACEMENT = "Jackpot Win";
		public const string LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT = "Last Spin Before No More Coins";

		/// <summary>
		/// A rewarded video asked for by a screen: the reward it promises and what to do once the
		/// video was watched (onFinished) or not (onSkipped, also when no video is ready).
		/// </summary>
		public class VideoAdRequest
		{
			public long coinReward { get; private set; }
			public int gemReward { get; private set; }
			private readonly Action<VideoAdRequest> m_OnFinished;
			private readonly Action<VideoAdRequest> m_OnSkipped;

			public VideoAdRequest(long coinReward, int gemReward, Action<VideoAdRequest> onFinished, Action<VideoAdRequest> onSkipped)
			{
				this.coinReward = coinReward;
				this.gemReward = gemReward;
				m_OnFinished = onFinished;
				m_OnSkipped = onSkipped;
			}

			public void finish()
			{
				if (m_OnFinished != null)
				{
					m_OnFinished(this);
				}
			}

			public void skip()
			{
				if (m_OnSkipped != null)
				{
					m_OnSkipped(this);
				}
			}
		}

		private const float VIDEO_CACHE_CHECK_SECONDS = 1f;
		private const int VIDEO_CACHE_CHECKS = 60;

		private static AdManager s_Instance;
		public static bool wasDestroyed;

		public static AdManager instance
		{
			get
			{
				if (s_Instance == null && !wasDestroyed)
				{
					GameObject go = new GameObject("AdManager");
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<AdManager>();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// Raised when an outside network shows or closes an interstitial; the in-house network's
		/// screen is raised by its owner.
		/// </summary>
		public Action onInterstitialShow;
		public Action onInterstitialClosed;
		public event Action<Texture2D, InterstitialData> onShowNetworkInterstital;
		public event Action<Texture2D> onSalePromoDisplay;
		public event Action<IPromotionData, string> onShowPromotion;

		private readonly List<AdNetwork> m_Networks = new List<AdNetwork>();
		private readonly List<VideoAdNetwork> m_VideoNetworks = new List<VideoAdNetwork>();
		private MelriRiaAdNetwork m_OwnNetwork;
		private IPlayer m_Player;
		private bool m_AdsEnabled = true;
		private bool m_InTransition;
		private string m_PendingInterstitial;
		private readonly List<KeyValuePair<IPromotionData, string>> m_PendingPromotions = new List<KeyValuePair<IPromotionData, string>>();
		private string m_SalePromoImageUrl;
		private string m_AdUrl;
		private List<MoreGamesTileData> m_MoreGamesTiles = new List<MoreGamesTileData>();
		private string m_MoreGamesBackgroundUrl;

		void Awake()
		{
			IGameConfig config = GameConfig.data;
			if (config != null)
			{
				m_AdsEnabled = config.INITIAL_ADS_STATE_ENABLED;
				if (!string.IsNullOrEmpty(config.CB_APP_ID))
				{
					m_Networks.Add(gameObject.AddComponent<ChartboostAdNetwork>());
					m_VideoNetworks.Add(gameObject.AddComponent<ChartboostVideoAdNetwork>());
				}
				if (!string.IsNullOrEmpty(config.APPLOVIN_SDK_KEY))
				{
					m_Networks.Add(gameObject.AddComponent<AppLovinAdNetwork>());
				}
				if (config.FBAUDIENCEANDROID_CONFIGURATION != null && config.FBAUDIENCEANDROID_CONFIGURATION.Count > 0)
				{
					m_Networks.Add(gameObject.AddComponent<FacebookAudienceAdNetwork>());
					m_VideoNetworks.Add(gameObject.AddComponent<FacebookAudienceRewardedVideoAdNetwork>());
				}
				if (!string.IsNullOrEmpty(config.UNITY_ADS_GAME_ID))
				{
					m_VideoNetworks.Add(gameObject.AddComponent<UnityAdsAdNetwork>());
				}
			}
			m_OwnNetwork = gameObject.AddComponent<MelriRiaAdNetwork>();
			m_OwnNetwork.onShowNetworkInterstitial += (texture, ad) =>
			{
				if (onShowNetworkInterstital != null)
				{
					onShowNetworkInterstital(texture, ad);
				}
			};
			m_Networks.Add(m_OwnNetwork);

			foreach (AdNetwork network in m_Networks)
			{
				network.onInterstitialShow = onNetworkInterstitialShow;
				network.onInterstitialClosed = onNetworkInterstitialClosed;
				network.onInterstitialLoadFailed = onNetworkInterstitialLoadFailed;
			}
			foreach (VideoAdNetwork network in m_VideoNetworks)
			{
				network.onFailedToLoadVideo = onVideoLoadFailed;
			}
		}

		void OnDestroy()
		{
			if (s_Instance == this)
			{
				wasDestroyed = true;
			}
		}

		public void setPlayer(IPlayer player)
		{
			m_Player = player;
			if (GameConfig.data != null && GameConfig.data.DISABLE_ADS_TO_NEW_PLAYER && player.getLevel() <= GameData.INITIAL_LEVEL)
			{
				m_AdsEnabled = false;
			}
			foreach (AdNetwork network in m_Networks)
			{
				network.SetPlayer(player);
			}
			foreach (VideoAdNetwork network in m_VideoNetworks)
			{
				network.SetPlayer(player);
			}
		}

		public void enableAds()
		{
			m_AdsEnabled = true;
		}

		public void disableAds()
		{
			m_AdsEnabled = false;
		}

		#region interstitials

		/// <summary>
		/// Asks the networks in order: each one is watched until it shows an ad or fails to load,
		/// and a failure moves on to the next. Some networks only mark a failure in their status
		/// (Facebook Audience) and some report it at once (Chartboost), so the status is what is
		/// read.
		/// </summary>
		public void ShowInterstitial(string placement)
		{
			if (!m_AdsEnabled)
			{
				return;
			}
			if (m_InTransition)
			{
				m_PendingInterstitial = placement;
				return;
			}
			StartCoroutine(askNetworks(placement));
		}

		private IEnumerator askNetworks(string placement)
		{
			foreach (AdNetwork network in m_Networks.ToArray())
			{
				network.ShowInterstitial(placement);
				while (network.IsInterstitialBeingProcessed(placement))
				{
					yield return null;
				}
				if (network.IsInterstitialDisplayed(placement))
				{
					yield break;
				}
			}
			LogManager.sharedManager.Log("AdManager: no network has an interstitial for " + placement);
		}

		private void onNetworkInterstitialLoadFailed(AdNetworkId networkId, string placement)
		{
			LogManager.sharedManager.Log("AdManager: " + networkId + " has no interstitial for " + placement);
		}

		private void onVideoLoadFailed(VideoAdNetworkId networkId, string error)
		{
			LogManager.sharedManager.Log("AdManager: " + networkId + " has no video: " + error);
		}

		private void onNetworkInterstitialShow(AdNetworkId networkId, string placement)
		{
			if (networkId != AdNetworkId.MelriRia && onInterstitialShow != null)
			{
				onInterstitialShow();
			}
		}

		private void onNetworkInterstitialClosed(AdNetworkId networkId, string placement)
		{
			if (networkId != AdNetworkId.MelriRia && onInterstitialClosed != null)
			{
				onInterstitialClosed();
			}
		}

		/// <summary>
		/// From the start of a stage change to its end, interstitials and promotions are held and
		/// shown when it ends (only the last interstitial asked for).
		/// </summary>
		public void startTransition()
		{
			m_InTransition = true;
		}

		public void endTransition()
		{
			m_InTransition = false;
			if (m_PendingInterstitial != null)
			{
				string placement = m_PendingInterstitial;
				m_PendingInterstitial = null;
				ShowInterstitial(placement);
			}
			List<KeyValuePair<IPromotionData, string>> pending = new List<KeyValuePair<IPromotionData, string>>(m_PendingPromotions);
			m_PendingPromotions.Clear();
			foreach (KeyValuePair<IPromotionData, string> promotion in pending)
			{
				displayPromotion(promotion.Key, promotion.Value);
			}
		}

		#endregion

		#region sliding ads

		public void PauseShowingSlidingOffers()
		{
			m_OwnNetwork.PauseShowingSlidingOffers();
		}

		public void ContinueShowingSlidingOffers()
		{
			m_OwnNetwork.ContinueShowingSlidingOffers();
		}

		/// <summary>
		/// Asks the server for a sliding ad; onReceived gets it only when ads are on and the answer
		/// has one.
		/// </summary>
		public void fetchSlidingAd(IPlayer player, Action<AdData> onReceived)
		{
			if (!m_AdsEnabled || player == null)
			{
				return;
			}
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest("getslidingad.php", (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				JSONObject ad;
				if (!json || !json.GetFieldSafe(out ad, "ad"))
				{
					return;
				}
				AdData data = new AdData();
				string value;
				if (ad.GetStringSafe(out value, "image_url"))
				{
					data.ImageURL = value;
				}
				if (ad.GetStringSafe(out value, "ad_url"))
				{
					data.AdURL = value;
				}
				else if (m_AdUrl != null)
				{
					data.AdURL = m_AdUrl;
				}
				int duration;
				if (ad.GetIntegerSafe(out duration, "duration_sec"))
				{
					data.Duration_Sec = duration;
				}
				onReceived(data);
			});
		}

		/// <summary>
		/// The ad url is where in-house ads lead when they come without one of their own.
		/// </summary>
		public void LoadAdUrl(IPlayer player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest("getadurl.php", (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				string url;
				if (json && json.GetStringSafe(out url, "url"))
				{
					m_AdUrl = url;
				}
			});
		}

		/// <summary>
		/// The server may turn ads off for this player (for example a paying one).
		/// </summary>
		public void LoadShouldDisplayAds(IPlayer player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest("shoulddisplayads.php", (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				if (json && json.hasFieldOfType("display_ads", JSONObject.Type.BOOL))
				{
					m_AdsEnabled = json.GetField("display_ads").b;
				}
			});
		}

		#endregion

		#region promotions

		/// <summary>
		/// Asks the server which promotion fits the placement and shows it through onShowPromotion
		/// once its data and image are loaded.
		/// </summary>
		public void showPromotion(string placement)
		{
			if (m_Player == null)
			{
				return;
			}
			ServerRequest request = Reporter.getStandardServerRequestWithParameters(m_Player, new Dictionary<string, string> { { "placement", placement } });
			request.sendRequest("getpromotion.php", (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				string type;
				if (!json || !json.GetStringSafe(out type, "promotion_type"))
				{
					return;
				}
				IPromotionData data = createPromotionData(type);
				if (data == null)
				{
					LogManager.sharedManager.LogWarnning("AdManager: unknown promotion type " + type);
					return;
				}
				data.loadData(json, placement, displayPromotion, () => { });
			});
		}

		private static IPromotionData createPromotionData(string type)
		{
			switch (type)
			{
				case "single_pack_promotion": return new SinglePackDealData();
				case "slider_pack_promotion": return new SlidingOfferDealData();
				case "machine_promotion": return new MachinePromoData();
				case "fb_connection_promotion": return new FacebookPromotionData();
				case "email_promotion": return new EmailPromotionData();
				case "url_promotion": return new URLPromotionData();
				case "video_promotion": return new VideoPromoData();
				case "inbox_promotion": return new InboxPromotionData();
				default: return null;
			}
		}

		private void displayPromotion(IPromotionData data, string placement)
		{
			if (m_InTransition)
			{
				m_PendingPromotions.Add(new KeyValuePair<IPromotionData, string>(data, placement));
				return;
			}
			if (onShowPromotion != null)
			{
				onShowPromotion(data, placement);
			}
		}

		public void setSalePromoImageURL(string url)
		{
			m_SalePromoImageUrl = url;
		}

		/// <summary>
		/// Loads the daily sale's image and hands it to onSalePromoDisplay.
		/// </summary>
		public void openSalePromo()
		{
			if (string.IsNullOrEmpty(m_SalePromoImageUrl))
			{
				return;
			}
			CachingManager.instance.LoadImageFromCacheOrWeb(m_SalePromoImageUrl, this,
				(texture, sender) =>
				{
					if (onSalePromoDisplay != null)
					{
						onSalePromoDisplay(texture);
					}
				},
				(sender) => { LogManager.sharedManager.LogError("AdManager: could not load the sale promo image"); });
		}

		#endregion

		#region rewarded videos

		/// <summary>
		/// The server says whether this player is offered a video now and its coin and gem reward;
		/// without an answer no video is offered.
		/// </summary>
		public void getVideoAdInfoForUser(Action<bool, long, int> onInfo)
		{
			if (m_Player == null)
			{
				onInfo(false, 0, 0);
				return;
			}
			ServerRequest request = Reporter.getStandardServerRequest(m_Player);
			request.sendRequest("getvideoadinfo.php",
				(response) =>
				{
					JSONObject json = new JSONObject(response.text, false);
					bool show = json && json.hasFieldOfType("show", JSONObject.Type.BOOL) && json.GetField("show").b;
					long coins = json && json.hasFieldOfType("reward_coins", JSONObject.Type.NUMBER) ? (long)json.GetField("reward_coins").n : 0;
					int gems = json && json.hasFieldOfType("reward_gems", JSONObject.Type.NUMBER) ? (int)json.GetField("reward_gems").n : 0;
					onInfo(show, coins, gems);
				},
				(response) => { onInfo(false, 0, 0); });
		}

		/// <summary>
		/// Asks the video networks to cache a video and calls onReady once one has one ready; after
		/// a minute without one it stops waiting.
		/// </summary>
		public void cacheVideoAd(Action onReady)
		{
			foreach (VideoAdNetwork network in m_VideoNetworks)
			{
				network.CacheVideo();
			}
			StartCoroutine(waitForVideo(onReady));
		}

		private IEnumerator waitForVideo(Action onReady)
		{
			for (int i = 0; i < VIDEO_CACHE_CHECKS; ++i)
			{
				if (readyVideoNetwork() != null)
				{
					onReady();
					yield break;
				}
				yield return new WaitForSeconds(VIDEO_CACHE_CHECK_SECONDS);
			}
		}

		private VideoAdNetwork readyVideoNetwork()
		{
			return m_VideoNetworks.Find(network => network.isVideoAdReady());
		}

		/// <summary>
		/// Plays a video from the first network that has one: a watched video finishes the request,
		/// a dismissed one skips it. With no video ready the request is skipped at once.
		/// </summary>
		public void showVideoAd(VideoAdRequest request)
		{
			VideoAdNetwork network = readyVideoNetwork();
			if (network == null)
			{
				LogManager.sharedManager.LogWarnning("AdManager: no video ad is ready");
				request.skip();
				return;
			}
			bool seen = false;
			network.onVideoSeen = (id) =>
			{
				seen = true;
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("VIDEO_AD_SEEN", new Dictionary<string, string>
				{
					{ "network", id.ToString() },
					{ "coin_reward", request.coinReward.ToString() },
					{ "gem_reward", request.gemReward.ToString() }
				});
				request.finish();
			};
			network.onDismissRewardedVideo = () =>
			{
				if (!seen)
				{
					request.skip();
				}
			};
			network.ShowVideoAd();
		}

		#endregion

		#region more games

		/// <summary>
		/// Fetches the more-games tiles and background ahead of the screen.
		/// </summary>
		public void preFetchMoreGames(IPlayer player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest("getmoregames.php", (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				if (!json || !json.hasFieldOfType("games", JSONObject.Type.ARRAY))
				{
					return;
				}
				List<MoreGamesTileData> tiles = new List<MoreGamesTileData>();
				JSONObject games = json.GetField("games");
				for (int i = 0; i < games.Count; ++i)
				{
					JSONObject game = games[i];
					string value;
					MoreGamesTileData tile = new MoreGamesTileData();
					tile.index = i;
					tile.ImageURL = game.GetStringSafe(out value, "image_url") ? value : string.Empty;
					tile.GameURL = game.GetStringSafe(out value, "game_url") ? value : string.Empty;
					tile.app_id = game.GetStringSafe(out value, "app_id") ? value : string.Empty;
					tile.isWide = game.hasFieldOfType("is_wide", JSONObject.Type.BOOL) && game.GetField("is_wide").b;
					tiles.Add(tile);
				}
				m_MoreGamesTiles = tiles;
				string background;
				m_MoreGamesBackgroundUrl = json.GetStringSafe(out background, "background") ? background : null;
			});
		}

		public List<MoreGamesTileData> getMoreGamesTilesList()
		{
			return m_MoreGamesTiles;
		}

		/// <summary>
		/// Loads the background and the tile images, then hands them over in tile order; nothing
		/// happens while the tiles are not fetched yet.
		/// </summary>
		public void showMoreGames(Action<Texture2D, List<Texture2D>> onLoaded)
		{
			if (m_MoreGamesTiles.Count == 0 || string.IsNullOrEmpty(m_MoreGamesBackgroundUrl))
			{
				LogManager.sharedManager.LogWarnning("AdManager: more games are not loaded yet");
				return;
			}
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.MORE_GAMES_OPENED_EVENT_TAG);
			string[] urls = new string[m_MoreGamesTiles.Count + 1];
			urls[0] = m_MoreGamesBackgroundUrl;
			for (int i = 0; i < m_MoreGamesTiles.Count; ++i)
			{
				urls[i + 1] = m_MoreGamesTiles[i].ImageURL;
			}
			CachingManager.instance.LoadImagesFromCacheOrWeb(urls, this,
				(requests, sender) =>
				{
					List<Texture2D> textures = new List<Texture2D>();
					for (int i = 1; i < requests.Length; ++i)
					{
						textures.Add(requests[i].texture);
					}
					onLoaded(requests[0].texture, textures);
				},
				(sender) => { LogManager.sharedManager.LogError("AdManager: could not load the more games images"); });
		}

		public void reportMoreGamesPress(string action, string appId, MoreGamesTileData tile)
		{
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.MORE_GAMES_EVENT_TAG, new Dictionary<string, string>
			{
				{ "action", action },
				{ "to_app_id", appId },
				{ "tile_index", tile.index.ToString() }
			});
		}

		#endregion
	}
}
