/*
 * Holds the app's inspector-set configuration on one MonoBehaviour and exposes it to the rest of
 * the game through the static data accessor, typed as IGameConfig. Most serialized fields are read
 * back unchanged through upper-case getter properties, but a few getters clamp or substitute
 * values. Awake must run before any lookup. It registers the instance, clamps the starting
 * balance, fills the derived ad and tracker ID properties, and builds the name-keyed dictionaries
 * that getStageConfiguration, getStageRequirements and getFBAudiencePlacementID search. The other
 * serializable classes are plain data holders that GameConfig holds through its lists and fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;
using SmartLocalization;

namespace MelriRia
{
	[Serializable]
	public class AssetBundleConfiguration {
		[Tooltip("name of the Asset Bundle, be the same as the name in the 'Content' folder, will also be used when loading content using the resource request tag")]
		public string name;
		[Tooltip("version of the Asset Bundle, version 0 will keep files in resources any version higher than 0 will be downloaded from S3")]
		public int version;
		public AssetBundleType assetBundleType;
		public bool loadFromScene;
		public string sceneFilePath;
		[Tooltip("specific version on WebGL platform if the version is 0, serves the same porpuse as version")]
		public int webGLVersion;
		[Tooltip("an option that adds the needed content of the bundle into resources disregarding version number")]
		public bool addStageWithoutContent;
		[Tooltip("preloaded bundles are automatically downloaded on startup to be chached for later usage")]
		public bool preload;
		/// <summary>
		/// Returns version unchanged; webGLVersion is not consulted here.
		/// </summary>
		public int getVersion() {
			return version;
		}
	}

	[Serializable]
	public class LifestreetConfiguration {
		public bool useLifestreetAdIntegration;
		public bool useLifestreetTracker;
		public string lifestreetTagSite = string.Empty;
		public string lifestreetTagKey = string.Empty;
		public string lifestreetTagSlot = string.Empty;
		public string lifestreetTrackerURL_APPSTART = string.Empty;
		public string lifestreetTrackerURL_PURCHASE = string.Empty;
	}

	[Serializable]
	public class FBAudienceAndroidPlacementConfiguration {
		public string placement;
		public string adPlacementId;
	}

	[Serializable]
	public class FBAudienceIOSPlacementConfiguration {
		public string placement;
		public string adPlacementId;
	}

	public class GameConfig : MonoBehaviour, IGameConfig
	{
		[Serializable]
		public class OneSignalConfig
		{
			public bool HasOneSignal;
			public string OneSignalAppID;
			public string OneSignalGoogleProjectID;
			public bool HasMultipleKeys;
			public string AndroidKey;
			public string IphoneKey;
			public string IpadKey;
			public string AmazonKey;
		}
		/// <summary>
		/// Not serialized, so APP_VERSION and app_version always report this literal, whatever the
		/// inspector holds.
		/// </summary>
		private string UNIVERSAL_APP_VERSION = "1.697";

		/// <summary>
		/// Also not serialized: APPLOVIN_SDK_KEY returns the first field, and Awake copies the
		/// second into APPSFLYER_DEV_KEY.
		/// </summary>
		private string UNIVERSAL_APPLOVIN_SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";
		private string UNIVERSAL_APPSFLYER_SDK_KEY = "YOUR_APPSFLYER_DEV_KEY";

		/// <summary>
		/// Goes through app_version, which returns UNIVERSAL_APP_VERSION, so both properties give
		/// the same string.
		/// </summary>
		public string APP_VERSION {
			get {
				return app_version;
			}
		}
		public string APPLOVIN_SDK_KEY {
			get {
				return UNIVERSAL_APPLOVIN_SDK_KEY;
			}
		}

		public OneSignalConfig m_oneSignalConfig;

		[Tooltip("ID of the app when built, will get appended as com.lanvirel.<appid>")]
		public string app_id;
		public string APP_ID {
			get {
				return app_id;
			}
		}

		[Tooltip("The text displayed under the icon on mobile devcies")]
		public string app_name;

		[Tooltip("A path within the project specifing where to get splash screens and icons")]
		public string content_path;

		[Tooltip("A folder used to pull shared assets into resources before pulling from root Content")]
		public string sharedPrefabsFolder = string.Empty;

		public string appsFlyer_android_googlePlay_link;
		public string appsFlyer_ios_appStore_link;
		public string appsFlyer_amazon_store_link;
		[HideInInspector]
		public string fb_like_link;

		[Tooltip("A public key given by google play, used to make purchases")]
		public string android_public_key;
		[Tooltip("The iOS app number from the app store, used to make purchases")]
		public string ios_sku;

		[Tooltip("An app id given by facebook, used to contact facebook")]
		public string facebook_app_id;
		public string FB_APP_ID {
			get {
				return facebook_app_id;
			}
		}

		public string amazon_chartboost_app_id;
		public string amazon_chartboost_app_signature;
		public string android_chartboost_app_id;
		public string android_chartboost_app_signature;
		/// <summary>
		/// The iOS and Amazon ID fields in this group are read here only by getUniqueIDS; the
		/// derived CB_ properties take the Android values.
		/// </summary>
		public string ios_chartboost_app_id;
		public string ios_chartboost_app_signature;

		/// <summary>
		/// These derived properties and UNITY_ADS_GAME_ID are assigned only in Awake, from the
		/// android_ prefixed fields and the AppsFlyer constant, so they stay null until Awake has
		/// run.
		/// </summary>
		public string CB_APP_ID {
			get;
			private set;
		}
		public string CB_APP_SIGNATURE {
			get;
			private set;
		}
		public string APPSFLYER_DEV_KEY {
			get;
			private set;
		}
		public string APP_NAME {
			get {
				return app_name;
			}
		}
		public string ios_appsflyer_app_id;
		public string APPSFLYER_iOS_APP_ID {
			get {
				return ios_appsflyer_app_id;
			}
		}
		public string android_unity_ads_game_id;
		public string ios_unity_ads_game_id;
		public string UNITY_ADS_GAME_ID
		{
			get;
			private set;
		}

		public OneSignalConfig ONE_SIGNAL_CONFIG
		{
			get {
				return m_oneSignalConfig;
			}
		}

		[HideInInspector]
		public LifestreetConfiguration lifestreetConfiguration = new LifestreetConfiguration();
	
		public List<FBAudienceAndroidPlacementConfiguration> FBAudienceAndroid_Configuration;
		public List<FBAudienceIOSPlacementConfiguration> FBAudienceIOS_Configuration;

		/// <summary>
		/// Rebuilt in Awake from FBAudienceAndroid_Configuration, keyed by placement; null before
		/// Awake.
		/// </summary>
		public Dictionary<string, FBAudienceAndroidPlacementConfiguration> FBAUDIENCEANDROID_CONFIGURATION
		{
			get;
			private set;
		}

		public Dictionary<string, FBAudienceIOSPlacementConfiguration> FBAUDIENCEIOS_CONFIGURATION
		{
			get;
			private set;
		}

		public string google_analytics_id;
		public string GOOGLE_ANALYTICS_ID {
			get {
				return google_analytics_id;
			}
		}

		public bool hasLobby;
		public bool HAS_LOBBY {
			get {
				return hasLobby;
			}
		}
		/// <summary>
		/// Exposed unchanged through AppHourlyCollectValue and AppHourlyCollectRiseValue, with no
		/// clamping.
		/// </summary>
		public int appHourlyCollectValue = 500;
		public int appHourlyCollectRiseValue = 20;
		[Tooltip("Should we add collect component to the app")]
		public bool hasCollectComponent = true;
		public bool HAS_COLLECT_COMPONENT {
			get {
				return hasCollectComponent;
			}
		}
		[Tooltip("Should we add collect component to the coinstore screen in this app")]
		public bool hasCoinStoreCollectComponent;
		public bool HAS_COIN_STORE_COLLECT_COMPONENT {
			get {
				return hasCoinStoreCollectComponent;
			}
		}
		[Tooltip("Does app have a progressive collect with a bonus at the end")]
		public bool hasCollectComponentBonus;
		public bool HAS_COLLECT_COMPONENT_BONUS {
			get {
				return hasCollectComponentBonus;
			}
		}
		public bool collectComponentBonusIsMultiplier;
		public bool COLLECT_COMPONENT_BONUS_IS_MULTIPLIER {
			get {
				return collectComponentBonusIsMultiplier;
			}
		}
		/// <summary>
		/// Returned raw by COLLECT_COMPONENT_BONUS_MULTIPLIER, unlike the leveling factor, which
		/// falls back to 1.
		/// </summary>
		public float collectComponentBonusMultiplier = 2f;
		public float COLLECT_COMPONENT_BONUS_MULTIPLIER {
			get {
				return collectComponentBonusMultiplier;
			}
		}
		[Tooltip("For X collects the X collect will be the actual bonus")]
		public int numberOfCollectsRequiredForBonus = 5;
		public int NUM_OF_COLLECT_REQUIRED_FOR_BONUS {
			get {
				return numberOfCollectsRequiredForBonus;
			}
		}

		public bool hasFeaturedMachineFromServer;
		public bool HAS_FEATURED_MACHINE_FROM_SERVER {
			get {
				return hasFeaturedMachineFromServer;
			}
		}

		public bool hasMachineFirstTimeExperience;
		public bool HAS_MACHINE_FIRST_TIME_EXPERIENCE {
			get {
				return hasMachineFirstTimeExperience;
			}
		}

		public bool hasTierSystem;
		public bool HAS_TIER_SYSTEM {
			get {
				return hasTierSystem;
			}
		}

		/// <summary>
		/// Read-only view of the serialized collectHourDuration field just below. The two names
		/// differ by one letter, so keep them apart when editing.
		/// </summary>
		public float collectHoursDuration {
			get {
				return collectHourDuration;
			}
		}
		public float collectHourDuration;

		public float collectCoinStoreHoursDuration {
			get {
				return collectCoinStoreHourDuration;
			}
		}
		public float collectCoinStoreHourDuration;

		/// <summary>
		/// Also switches getFBConnectRewardForPlayer to its fixed reward; the backing field
		/// defaults to false.
		/// </summary>
		public bool useVegasCasinoLevelCalculations
		{
			get { return _useVegasCasinoLevelCalculations; }
		}

		public int AppHourlyCollectValue {
			get {
				return appHourlyCollectValue;
			}
		}
		public int AppHourlyCollectRiseValue {
			get {
				return appHourlyCollectRiseValue;
			}
		}
	
		/// <summary>
		/// Name of the first AssetBundles entry, so list order matters. An empty or null list makes
		/// this getter throw.
		/// </summary>
		public string FIRST_STAGE {
			get {
				return AssetBundles [0].name;
			}
		}
	
		public bool hasOpeningStage;
		public bool initialAdsStateEnabled =true;
		public string openingStageName;

		public bool HAS_OPENING_STAGE {
			get {
				return hasOpeningStage;
			}
		}

		public string OPENING_STAGE {
			get {
				return openingStageName;
			}
		}

		public bool isPortrait;
		public bool IS_PORTRAIT {
			get {
				return isPortrait;
			}
		}
	
		public List<AssetBundleConfiguration> AssetBundles;

		/// <summary>
		/// Filled in Awake from AssetBundles for lookup by name; null until then.
		/// </summary>
		private Dictionary<string, AssetBundleConfiguration> stageConfigurationsDictionary;
		
		public List<AssetBundleConfiguration> ASSET_BUNDLE_CONFIGURATIONS {
			get {
				return AssetBundles;
			}
		}

		public List<StageRequirements> stageRequirements;
		/// <summary>
		/// Filled in Awake from stageRequirements, keyed by stageName; null until then.
		/// </summary>
		private Dictionary<string, StageRequirements> stageRequrementsDictionary;
		
		public List<StageRequirements> STAGES_REQUIREMENTS {
			get {
				return stageRequirements;
			}
		}

		/// <summary>
		/// Non-positive values fall back to 1, so the factor never zeroes or flips the base score.
		/// For example, 0 or -2 give 1, while 1.5 gives 1.5.
		/// </summary>
		public float MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING {
			get {
				if(multiplyBaseScoreNeededForLevelingBy <=0)
				{
					return 1;
				}
				return multiplyBaseScoreNeededForLevelingBy;
			}
		}
		public bool disableAdsToNewPlayer;

		[Tooltip("Starting coins balance given to the player")]
		public int startingBalance = 1000;
		/// <summary>
		/// Awake clamps startingBalance to 1000..10000, so 500 reads back as 1000 and 20000 as
		/// 10000; before Awake the raw value is returned.
		/// </summary>
		public int STARTING_BALANCE {
			get {
				return startingBalance;
			}
		}
		
		[Tooltip("Starting premium balance (gems) given to the player")]
		public int startingPremiumBalance = 0;
		/// <summary>
		/// Unlike startingBalance, this value is never clamped.
		/// </summary>
		public int STARTING_PREMIUM_BALANCE {
			get {
				return startingPremiumBalance;
			}
		}

		public bool DISABLE_ADS_TO_NEW_PLAYER {
			get {
				return disableAdsToNewPlayer;
			}
		}

		public bool INITIAL_ADS_STATE_ENABLED {
			get {
				return initialAdsStateEnabled;
			}
		}

		[SerializeField]
		private bool hasInboxService;
		[SerializeField]
		private bool hasForgotToCollectNotification;

		public int facebookConnectRewardLevelMultiplier = 500;
		public int FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER {
			get {
				return facebookConnectRewardLevelMultiplier;
			}
		}

		////////////////////////////////////
		// coin store screens
		////////////////////////////////////
		[SerializeField]
		private bool hasCoinStoreConnectingScreen;
		[SerializeField]
		private bool hasCoinStorePurchaseSuccessfulScreen;

		/// <summary>
		/// Static caches shared by every instance; null means not fetched yet.
		/// </summary>
		private static string advertisingID;
		private static string vendorID;

		public string app_version {
			get {
				return UNIVERSAL_APP_VERSION;
			}
		}

		[SerializeField]
		private bool _hasStageLoader;
		public bool HAS_STAGE_LOADER {
			get {
				return _hasStageLoader;
			}
		}

		[SerializeField]
		private float multiplyBaseScoreNeededForLevelingBy;

		[SerializeField]
		private bool _useVegasCasinoLevelCalculations = false;

		/////////////////////////////////////
		/// Multiple collect avilable packs configuration
		/////////////////////////////////////

		[SerializeField]
		private int _numberOfPacks = 6;
		/// <summary>
		/// Clamped at read time to 6..30: 3 reads as 6, 12 stays 12 and 40 reads as 30. The
		/// serialized value itself is left unchanged.
		/// </summary>
		public int numberOfPacks {
			get {
				return Mathf.Clamp(_numberOfPacks, 6, 30);
			}
		}

		/////////////////////////////////////
		/// Rate Us configuration
		/////////////////////////////////////
		public List<RateUsEvent> RateUsEventsConfigurations = new List<RateUsEvent>() {
			new RateUsEvent(eRateUsEvents.FIRST_TIME_FREE_COLLECT_OR_FIRST_PURCHASE, 5)
		};

		/// <summary>
		/// Returns null before any GameConfig has woken, and the last one to run Awake wins. The
		/// setter casts, so assigning an IGameConfig that is not a GameConfig throws
		/// InvalidCastException.
		/// </summary>
		static public IGameConfig data
		{
			get { return instance; }
			set { instance = (MelriRia.GameConfig)value; }
		}

		static private GameConfig instance;

		/////////////////////////////////////
		/// Build configuration
		/////////////////////////////////////
		public BuildConfig buildConfig = new BuildConfig();

		/////////////////////////////////////
		/// Billing configuration
		/////////////////////////////////////
		public BillingConfig billingConfig = new BillingConfig();

		/// <summary>
		/// Collects 14 ID and key strings in a fixed order. Null or repeated values are kept, so
		/// the count is always 14.
		/// </summary>
		public List<string> getUniqueIDS() {
			List<string> uniqueIDS = new List<string> ();
			uniqueIDS.Add (app_id);
			uniqueIDS.Add (app_name);
			uniqueIDS.Add (android_public_key);
			uniqueIDS.Add (ios_sku);
			uniqueIDS.Add (facebook_app_id);
			uniqueIDS.Add (amazon_chartboost_app_id);
			uniqueIDS.Add (amazon_chartboost_app_signature);
			uniqueIDS.Add (android_chartboost_app_id);
			uniqueIDS.Add (android_chartboost_app_signature);
			uniqueIDS.Add (ios_chartboost_app_id);
			uniqueIDS.Add (ios_chartboost_app_signature);
			uniqueIDS.Add (android_unity_ads_game_id);
			uniqueIDS.Add (ios_unity_ads_game_id);
			uniqueIDS.Add (google_analytics_id);
			return uniqueIDS;
		}

		/// <summary>
		/// Returns the cached ID if present. Otherwise it asks Google Play services'
		/// AdvertisingIdClient, through JNI, for the ID of the current Unity player activity.
		/// </summary>
		public static string getAdvertisingIdentifier(){
			if (advertisingID != null)
				return advertisingID;
			try {
				AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass advertisementClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
				AndroidJavaObject advertisementInfo = advertisementClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
				advertisingID = advertisementInfo.Call<string>("getId").ToString();
			}
			catch (Exception) {}
			// Any exception above is swallowed, leaving the cache null. Null is then logged and
			// returned, and the next call tries again.
			LogManager.sharedManager.Log ("Id for Advertising is " + advertisingID);
			return advertisingID;
		}

		public static string getVendorIdentifier() {
			if (vendorID != null)
				return vendorID;
			vendorID = string.Empty;
			return vendorID;
		}
	
		/// <summary>
		/// First treats stageName as a bundle name. If that fails, it falls back to the first
		/// bundle listed in the stage's requirements. For example, stage "S" requiring ["A","B"]
		/// resolves to bundle "A", or to null if "A" is not registered; "B" is never tried. A null
		/// stageName makes ContainsKey throw, as does calling before Awake builds the dictionaries.
		/// </summary>
		public AssetBundleConfiguration getStageConfiguration(string stageName) {
			AssetBundleConfiguration results = stageConfigurationsDictionary.ContainsKey(stageName) ? stageConfigurationsDictionary[stageName] : null;
			if(results == null) {
				StageRequirements stageRequirement = getStageRequirements(stageName);
				if(stageRequirement != null && 0 < stageRequirement.requiredAssetBundles.Count) {
					results = stageConfigurationsDictionary.ContainsKey(stageRequirement.requiredAssetBundles[0]) ? stageConfigurationsDictionary[stageRequirement.requiredAssetBundles[0]] : null;
				}
			}
			return results;
		}
	
		/// <summary>
		/// Returns null for unknown names rather than throwing.
		/// </summary>
		public StageRequirements getStageRequirements(string stageName) {
			if(stageRequrementsDictionary.ContainsKey(stageName))
			{
				return stageRequrementsDictionary[stageName];
			}
			return null;
		}
	
		
		public bool HAS_LIFESTREET_INTEGRATION {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.useLifestreetAdIntegration;
			}
		}
		public string LIFESTREET_TAG_KEY {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.lifestreetTagKey;
			}
		}
		public string LIFESTREET_TAG_SLOT {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.lifestreetTagSlot;
			}
		}
	
		/// <summary>
		/// Reads the hidden lifestreetConfiguration field, unlike the neighbouring tag and tracker
		/// getters, which read buildConfig.webGLConfig.
		/// </summary>
		public string LIFESTREET_TAG_SITE {
			get {
				return lifestreetConfiguration.lifestreetTagSite;
			}
		}
	
		public bool HAS_LIFESTREET_TRACKER {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.useLifestreetTracker;
			}
		}
		public string LIFESTREET_TRACKER_URL_APPSTART {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.lifestreetTrackerURL_APPSTART;
			}
		}
		public string LIFESTREET_TRACKER_URL_PURCHASE {
			get {
				return buildConfig.webGLConfig.lifestreetConfigurations.lifestreetTrackerURL_PURCHASE;
			}
		}
	
		/// <summary>
		/// Searches only the Android dictionary whenever it holds any entry; the iOS dictionary is
		/// used only when the Android one is empty. For example, with Android {"menu"} and iOS
		/// {"menu","end"}, "end" returns string.Empty. A missing key also gives string.Empty.
		/// </summary>
		public string getFBAudiencePlacementID(string placement) {
			string placementID = string.Empty;
			if(FBAUDIENCEANDROID_CONFIGURATION.Count > 0)
			{
				if(FBAUDIENCEANDROID_CONFIGURATION.ContainsKey(placement))
				{
					FBAudienceAndroidPlacementConfiguration config = FBAUDIENCEANDROID_CONFIGURATION[placement];
					placementID = config.adPlacementId;
				}
			}
			else if(FBAUDIENCEIOS_CONFIGURATION.ContainsKey(placement))
			{
				FBAudienceIOSPlacementConfiguration config = FBAUDIENCEIOS_CONFIGURATION[placement];
				placementID = config.adPlacementId;
			}
	
			return placementID;
		}

		/// <summary>
		/// With Vegas calculations on, the reward is a flat 10000. Otherwise it is the multiplier
		/// times the player's level, for example 500 × level 7 = 3500; Player must be non-null on
		/// that path.
		/// </summary>
		public int getFBConnectRewardForPlayer(Player Player)
		{
			if (useVegasCasinoLevelCalculations)
			{
				return 10000;
			}

			return FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER * Player.getLevel();
		}

		public bool HAS_INBOX_SERVICE {
			get {
				return hasInboxService;
			}
		}
		public bool HAS_FORGOT_TO_COLLECT_NOTIFICATION {
			get {
				return hasForgotToCollectNotification;
			}
		}
		public bool HAS_COIN_STORE_CONNECTING_SCREEN {
			get {
				return hasCoinStoreConnectingScreen;
			}
		}
		public bool HAS_COIN_STORE_PURCHASE_SUCCESSFUL_SCREEN {
			get {
				return hasCoinStorePurchaseSuccessfulScreen;
			}
		}
		public List<RateUsEvent> RATE_US_EVENTS_CONFIGURATIONS {
			get {
				return RateUsEventsConfigurations;
			}
		}

		void Awake(){
			// Registered first, so data points at this instance even if a later step throws.
			instance = this;
			startingBalance = Mathf.Clamp(startingBalance, 1000, 10000);
			// The builder methods only Add into these dictionaries, so they must exist before the
			// builders run.
			FBAUDIENCEANDROID_CONFIGURATION = new Dictionary<string, FBAudienceAndroidPlacementConfiguration>();
			FBAUDIENCEIOS_CONFIGURATION = new Dictionary<string ,FBAudienceIOSPlacementConfiguration>();
			// The Android-prefixed values are copied unconditionally; nothing here picks a value
			// per platform.
			CB_APP_ID = android_chartboost_app_id;
			CB_APP_SIGNATURE = android_chartboost_app_signature;
			APPSFLYER_DEV_KEY = UNIVERSAL_APPSFLYER_SDK_KEY;
			UNITY_ADS_GAME_ID = android_unity_ads_game_id;
			// Both the Android and the iOS placement lists are loaded into their dictionaries.
			BuildFBAudienceAndroidConfiguration(FBAudienceAndroid_Configuration);
			BuildFBAudienceIOSConfiguration(FBAudienceIOS_Configuration);
			AnalyticsManager.sharedManager().reportEvent("App Started Loading", null);

			////////////////////////////////////
			// create stag configurations dictionary for faster perofrmance
			stageConfigurationsDictionary = new Dictionary<string, AssetBundleConfiguration>();
			// Add throws on a duplicate bundle name, and a null list throws too. Either ends Awake
			// before the requirements dictionary is created, leaving it null.
			foreach (AssetBundleConfiguration assetBundleConfiguration in ASSET_BUNDLE_CONFIGURATIONS) {
				stageConfigurationsDictionary.Add(assetBundleConfiguration.name, assetBundleConfiguration);
			}
			
			////////////////////////////////////
			// create stage requirements dictionary for faster performance
			stageRequrementsDictionary = new Dictionary<string, StageRequirements>();
			// Duplicate stageName values throw here in the same way.
			foreach (StageRequirements requirement in stageRequirements) {
				stageRequrementsDictionary.Add(requirement.stageName, requirement);
			}
		}

		/// <summary>
		/// Skips entries with empty placements. A repeated placement throws from Add, and a null
		/// list throws on enumeration; both stop Awake before the stage dictionaries exist.
		/// </summary>
		private void BuildFBAudienceAndroidConfiguration(List<FBAudienceAndroidPlacementConfiguration> fbAudienceConfiguration)
		{
			foreach(FBAudienceAndroidPlacementConfiguration config in fbAudienceConfiguration)
			{
				if(!string.IsNullOrEmpty(config.placement))
				{
					FBAUDIENCEANDROID_CONFIGURATION.Add(config.placement, config);
				}
			}
		}

		private void BuildFBAudienceIOSConfiguration(List<FBAudienceIOSPlacementConfiguration> fbAudienceConfiguration)
		{
			foreach(FBAudienceIOSPlacementConfiguration config in fbAudienceConfiguration)
			{
				if(!string.IsNullOrEmpty(config.placement))
				{
					FBAUDIENCEIOS_CONFIGURATION.Add(config.placement, config);
				}
			}
		}
	}

	[Serializable]
	public class BuildConfig
	{
		#region Platforms Raw Build Configuration

		public BuildConfigWebGL webGLConfig = new BuildConfigWebGL();

		#endregion
	}

	[Serializable]
	public class BillingConfig
	{ 
		public List<string> AndroidSpecificPacks = new List<string>();
		public List<string> iOSSpecificPacks = new List<string>();
		public List<string> WebGLSpecificPacks = new List<string>();
		public List<string> AmazonSpecificPacks = new List<string>();
	}
}
