/*
 * Read-only application configuration covering identifiers and keys for external services, ad
 * placement maps, collect timers and amounts, stage and asset bundle setup, starting balances,
 * feature flags and rate-us events. Besides the properties, four lookups resolve a stage's bundle
 * configuration or requirements by stage name, an ad placement ID by placement string, and the
 * social connect reward for a given player.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IGameConfig
	{
		string APP_ID { get; }
		string APP_VERSION { get; }
		string FB_APP_ID { get; }
		string APPLOVIN_SDK_KEY { get; }
		string CB_APP_ID { get; }
		string CB_APP_SIGNATURE { get; }
		string APPSFLYER_DEV_KEY { get; }
		string APP_NAME { get; }
		string APPSFLYER_iOS_APP_ID { get; }
		string UNITY_ADS_GAME_ID { get; }
		GameConfig.OneSignalConfig ONE_SIGNAL_CONFIG { get; }
		bool HAS_LIFESTREET_INTEGRATION { get; }
		string LIFESTREET_TAG_KEY { get; }
		string LIFESTREET_TAG_SLOT { get; }
		string LIFESTREET_TAG_SITE { get; }
		bool HAS_LIFESTREET_TRACKER { get; }
		string LIFESTREET_TRACKER_URL_APPSTART { get; }
		string LIFESTREET_TRACKER_URL_PURCHASE { get; }
		/// <summary>
		/// Placement configurations are kept in two string-keyed dictionaries, one for Android and
		/// one for iOS.
		/// </summary>
		Dictionary<string, FBAudienceAndroidPlacementConfiguration> FBAUDIENCEANDROID_CONFIGURATION { get; }
		Dictionary<string, FBAudienceIOSPlacementConfiguration> FBAUDIENCEIOS_CONFIGURATION { get; }
		string GOOGLE_ANALYTICS_ID { get; }
		/// <summary>
		/// The regular collect and the coin store collect each have their own float duration; the
		/// hourly collect value and its rise value are ints.
		/// </summary>
		float collectHoursDuration { get; }
		float collectCoinStoreHoursDuration { get; }
		int AppHourlyCollectValue { get; }
		int AppHourlyCollectRiseValue { get; }
		int FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER { get; }
		bool HAS_LOBBY { get; }
		bool HAS_FEATURED_MACHINE_FROM_SERVER { get; }
		bool HAS_MACHINE_FIRST_TIME_EXPERIENCE { get; }
		string FIRST_STAGE { get; }
		bool HAS_OPENING_STAGE { get; }
		string OPENING_STAGE { get; }
		bool IS_PORTRAIT { get; }
		/// <summary>
		/// Stages are described by two lists, bundle configurations and requirements, and
		/// getStageConfiguration and getStageRequirements each pick one entry by stage name.
		/// </summary>
		List<AssetBundleConfiguration> ASSET_BUNDLE_CONFIGURATIONS { get; }
		List<StageRequirements> STAGES_REQUIREMENTS { get; }
		float MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING { get; }
		bool HAS_STAGE_LOADER { get; }
		bool DISABLE_ADS_TO_NEW_PLAYER { get; }
		bool INITIAL_ADS_STATE_ENABLED { get; }
		int STARTING_BALANCE { get; }
		int STARTING_PREMIUM_BALANCE { get; }
		bool HAS_COLLECT_COMPONENT { get; }
		bool HAS_COIN_STORE_COLLECT_COMPONENT { get; }
		/// <summary>
		/// The collect bonus has a flag, a choice of whether it acts as a multiplier, a float
		/// multiplier and an int count of collects required.
		/// </summary>
		bool HAS_COLLECT_COMPONENT_BONUS { get; }
		bool COLLECT_COMPONENT_BONUS_IS_MULTIPLIER { get; }
		float COLLECT_COMPONENT_BONUS_MULTIPLIER { get; }
		int NUM_OF_COLLECT_REQUIRED_FOR_BONUS { get; }
		bool useVegasCasinoLevelCalculations { get; }
		bool HAS_INBOX_SERVICE { get; }
		bool HAS_FORGOT_TO_COLLECT_NOTIFICATION { get; }
		bool HAS_COIN_STORE_CONNECTING_SCREEN { get; }
		bool HAS_COIN_STORE_PURCHASE_SUCCESSFUL_SCREEN { get; }
		int numberOfPacks { get; }
		AssetBundleConfiguration getStageConfiguration(string stageName);
		StageRequirements getStageRequirements(string stageName);
		string getFBAudiencePlacementID(string placement);
		int getFBConnectRewardForPlayer(Player player);
		List<RateUsEvent> RATE_US_EVENTS_CONFIGURATIONS { get; }
		bool HAS_TIER_SYSTEM { get; }
	}
}
