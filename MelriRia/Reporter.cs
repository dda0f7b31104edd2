/*
 * Builds flat string-keyed analytics report dictionaries and server requests that carry a shared
 * snapshot of player balances and level, app identity and device information. makeStandardReport
 * gathers the common fields, and makeSpinReport and makeStandardReportWithParameters start from
 * its result and add spin or caller-supplied entries. getStandardServerRequest fills a
 * ServerRequest with a similar set under partly different field names, and
 * getStandardServerRequestWithParameters appends caller fields to it. The private constants are
 * the keys this class writes, while the public ones are names exposed to other code. Every method
 * is static and keeps no state between calls.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------
//-----------------------------------------------------------------------------------------
namespace MelriRia
{
    //-----------------------------------------------------------------------------------------
    //-----------------------------------------------------------------------------------------
    public class Reporter
    {
        //===============================================
        // Constants
        //===============================================

        private const string BALANCE_PARAMETER = "balance";
        /// <summary>
        /// These keys go into one dictionary through Dictionary.Add, which throws ArgumentException
        /// on a repeated key, so any two of them given the same string value would make
        /// makeStandardReport or makeSpinReport fail on every call.
        /// </summary>
        private const string PREMIUM_BALANCE_PARAMETER = "premium_balance";
        private const string DEVICE_ID_PARAMETER = "device_id";
        private const string PLATFORM_PARAMETER = "platform";
        private const string LEVEL_PARAMETER = "level";
        private const string APP_ID_PARAMETER = "app_id";
        private const string APP_VERSION_PARAMETER = "app_version";
        private const string WIN_AMOUNT_PARAMETER = "win_amount";
        private const string TOTAL_BET_PARAMETER = "total_bet";
        private const string ORIGINAL_BET_PARAMETER = "original_total_bet";
        private const string LINES_PARAMETER = "lines";
        private const string ODDS_ID_PARAMETER = "odds_id";
        /// <summary>
        /// These keys lack the _PARAMETER suffix but serve the same purpose as the ones above, each
        /// naming one entry in the report dictionary.
        /// </summary>
        private const string OS_VERSION = "os_version";
        private const string DEVICE_MODEL = "device_model";
        private const string DEVICE_UNIQUE_ID = "device_unique_id";
        private const string STAGE_NAME = "stage_name";
        private const string ADVERTISING_ID = "advertising_id";
        private const string VENDOR_ID = "vendor_id";
        private const string FB_ID = "fbid";
        private const string SPIN_TAG = "spin_tag";
        private const string TIER = "tier_num";
        private const string TIER_PREMIUM_BALANCE = "tier_premium_balance";
        private const string TIER_ADDED_PREMIUM_BALANCE = "tier_premium_added_balance";

        public const string TAG_SPIN = "spin";
        public const string TAG_GAMBLE = "gamble";
        public const string TAG_RACE = "race";
        public const string TAG_TRAIL_CHEST = "trail_chest";
        public const string TAG_TRAIL_CHALLENGE_COMPLETE = "challenge_complete";

        public const string SPIN_EVENT_TAG = "SPIN";
        public const string NO_MORE_COINS_EVENT_TAG = "NO_MORE_COINS";
        public const string BONUS_EVENT_TAG = "BONUS";
        public const string SCATTER_EVENT_TAG = "SCATTER";
        public const string CHOSEN_SCATTER_EVENT_TAG = "CHOSEN_SCATTER";
        public const string BIG_WIN_EVENT_TAG = "BIG_WIN";
        public const string JACKPOT_EVENT_TAG = "JACKPOT";
        public const string LEVEL_UP_EVENT_TAG = "LEVEL_UP";
        public const string MYSTERY_BOX_EVENT_TAG = "MYSTERY_BOX";
        public const string FLYING_SACK_EVENT_TAG = "FLYING_SACK";
        public const string MORE_GAMES_OPENED_EVENT_TAG = "MORE_GAMES_OPENED";
        public const string MORE_GAMES_EVENT_TAG = "MORE_GAMES";
        public const string SESSION_START_EVENT_TAG = "SESSION_START";
        public const string PURCHASE_EVENT = "PURCHASE";
        public const string MANUAL_STOP_SPIN_EVENT_TAG = "MANUAL_STOP_SPIN";
        public const string SPIN_SPEED_CHANGED_EVENT_TAG = "SPIN_SPEED_CHANGED";
        public const string MAX_BET_PRESSED_EVENT_TAG = "MAX_BET_PRESSED";
        public const string AUTO_SPIN_EVENT_TAG = "AUTO_SPIN";
        public const string DOUBLE_UP_EVENT_TAG = "DOUBLE_UP";
        public const string HOURLY_COLLECT = "HOURLY_COLLECT";
        public const string HOURLY_COIN_STORE_COLLECT = "HOURLY_COIN_STORE_COLLECT";
        public const string GAMBLE_PRESSED = "GAMBLE_PRESSED";
        public const string STAGE_ENTER_FROM_LOBBY_EVENT_TAG = "STAGE_ENTER_FROM_LOBBY";
        public const string POPULAR_TAB_LOADED_EVENT_TAG = "POPULAR_TAB_LOADED";
        public const string NS_LOADED = "NS_LOADED";
        public const string ADMIN_GIFT = "ADMIN_GIFT";

        public const string TIER_PREMIUM_CLAIM = "TIER_PREMIUM_CLAIM";
        public const string TIER_UP_EVENT_TAG = "TIER_UP";
        public const string TIER_TUTORIAL_GIFT_ADDED = "TIER_TUTORIAL_GIFT_ADDED";

        public const string WILD_DRAGON_EVENT_TAG = "WILD_DRAGON";

        public const string PUZZLE_EVENT_TAG = "PUZZLE";

        public const string COIN_RAIN_EVENT_TAG = "COIN_RAIN";

        public const string GENIE_EVENT_TAG = "GENIE_EVENT";

        public const string BAR_COMPLETED_EVENT_TAG = "BAR_COMPLETED";
        public const string BAR_EMPTIED_EVENT_TAG = "BAR_EMPTIED";
        public const string TIMED_CHALLENGE_COMPLETED_EVENT_TAG = "TIMED_CHALLENGE_COMPLETED";

        public const string SCATTER_PICKING_BONUS_EVENT_TAG = "SCATTER_PICKING_BONUS";

        public const string RACCOON_EVENT_TAG = "RACCOON";

        public const string DANCING_WILDS_EVENT_TAG = "DANCING_WILDS";

        public const string DOWNLOAD_FAILED = "DOWNLOAD_FAILED";

        public const string STORE_RELATED_ERROR = "STORE_RELATED_ERROR";

        public const string INTERSTITIAL_CALLED_EVENT_TAG = "INTERSTITIAL_CALLED";
        public const string INTERSTITIAL_SHOWN_EVENT_TAG = "INTERSTITIAL_SHOWN";
        public const string INTERSTITIAL_CLICKED_EVENT_TAG = "INTERSTITIAL_CLICKED";

        public const string SLIDING_OFFER_SHOWN_EVENT_TAG = "SLIDING_OFFER_SHOWN";
        public const string SLIDING_OFFER_CALLED_EVENT_TAG = "SLIDING_OFFER_CALLED";
        public const string SLIDING_OFFER_CLICKED_EVENT_TAG = "SLIDING_OFFER_CLICKED";

		/// <summary>
		/// These are static readonly rather than const, so their values are read at run time
		/// instead of being built into calling code, and they cannot appear in switch case labels
		/// or attribute arguments the way the const tags can.
		/// </summary>
		public static readonly string MACHINE_PROMO_ACTION_SHOWN = "MACHINE_PROMO_ACTION_SHOWN";
		public static readonly string MACHINE_PROMO_ACTION_CLICKED = "MACHINE_PROMO_ACTION_CLICKED";
		public static readonly string MACHINE_PROMO_ACTION_OPEN_STAGE= "MACHINE_PROMO_ACTION_OPEN_STAGE";

		public static readonly string VIDEO_PROMO_ACTION_SHOWN = "VIDEO_PROMO_ACTION_SHOWN";
		public static readonly string VIDEO_PROMO_ACTION_CLICKED = "VIDEO_PROMO_ACTION_CLICKED";

        public const string FACEBOOK_LOGIN_EVENT_TAG = "FACEBOOK_LOGIN";
        public const string FACEBOOK_LOGOUT_EVENT_TAG = "FACEBOOK_LOGOUT";
        public const string FACEBOOK_INVITE_EVENT_TAG = "FACEBOOK_INVITE";
        public const string FACEBOOK_CONNECT_REWARD_SUCCESS_TAG = "FACEBOOK_CONNECT_REWARD_SUCCESS";
        public const string FACEBOOK_SHARE_PROPOSED =  "FACEBOOK_SHARE_PROPOSED";
        public const string FACEBOOK_SHARE_INTERACTION = "FACEBOOK_SHARE_INTERACTION";
        public const string RACE_DISPLAY_INTERACTION = "RACE_DISPLAY_INTERACTION";
        public const string TRAIL_DISPLAY_INTERACTION = "TRAIL_DISPLAY_INTERACTION";
        public const string TRAIL_CHAPTER_COMPLETE_EVENT_TAG = "TRAIL_CHAPTER_COMPLETE";
        public const string TRAIL_CHALLENGE_COMPLETE_EVENT_TAG = "TRAIL_CHALLENGE_COMPLETE";
        public const string SYNC_FROM_SERVER_EVENT_TAG =            "SYNC_FROM_SERVER";
        
        public const string SINGLEPACK_SLIDER_OPENED_EVENT_TAG =     "SINGLEPACK_SLIDER_OPENED";
        public const string SINGLEPACK_SLIDER_CLICKED_EVENT_TAG =    "SINGLEPACK_SLIDER_CLICKED";
        public const string SINGLEPACK_PROMOTION_SHOWN_EVENT_TAG =   "SINGLEPACK_PROMOTION_SHOWN";
        public const string SINGLEPACK_PROMOTION_CLICKED_EVENT_TAG = "SINGLEPACK_PROMOTION_CLICKED";

        public const string URL_PROMOTION_OPENED_EVENT_TAG =         "URL_PROMOTION_OPENED_EVENT_TAG";
        public const string URL_PROMOTION_OPENED_EVENT_CLICKED =     "URL_PROMOTION_OPENED_EVENT_CLICKED";

        public const string INFORMATION_PROMOTION_OPENED_EVENT_TAG =         "INFORMATION_PROMOTION_OPENED_EVENT_TAG";
        public const string INFORMATION_PROMOTION_OPENED_EVENT_CLICKED =     "INFORMATION_PROMOTION_OPENED_EVENT_CLICKED";

        public const string INBOX_PROMOTION_CLICKED_EVENT_TAG =             "INBOX_PROMOTION_CLICKED";
        public const string INBOX_PROMOTION_OPENED_EVENT_TAG =              "INBOX_PROMOTION_OPENED";

        public const string FACEBOOK_CONNECT_REWARD_PROMOTION_DISPLAYED_EVENT_TAG = "FACEBOOK_CONNECT_REWARD_PROMOTION_DISPLAYED";
        public static readonly string REPORT_FACEBOOK_CONNECT_REWARD_PRESSED = "FACEBOOK_CONNECT_REWARD_PRESSED";
        /// <summary>
        /// This value is the same string as FACEBOOK_CONNECT_REWARD_SUCCESS_TAG, so a receiver
        /// cannot tell which of the two names a sender used.
        /// </summary>
        public static readonly string REPORT_FACEBOOK_CONNECT_REWARD_SUCCESS = "FACEBOOK_CONNECT_REWARD_SUCCESS";
        public static readonly string REPORT_FACEBOOK_CONNECT_REWARD_FAILED = "FACEBOOK_CONNECT_REWARD_FAILED";

        public const string EMAIL_PROMOTION_SHOWN_EVENT_TAG = "EMAIL_PROMOTION_SHOWN";
        public const string EMAIL_PROMOTION_ENTERED_EVENT_TAG = "EMAIL_PROMOTION_ENTERED";

        public const string COIN_STORE_OPEN_EVENT_TAG = "COIN_STORE_OPEN";
        public const string COIN_STORE_BUY_PRESS_EVENT_TAG = "COIN_STORE_BUY_PRESS";
        public const string DEVICE_LANGUAGE     = "device_language";
        public const string COIN_STORE_PLACEMENT = "COIN_STORE";

        public const string SOLITAIRE_NEW_GAME_EVENT_TAG = "SOLITAIRE_NEW_GAME";
        public const string POKER_RESULT_EVENT_TAG       = "POKER_RESULT";

		public static readonly string REPORT_FREE_COINS_VIDEO_PRESSED = "FREE_COINS_VIDEO_PRESSED";
		public static readonly string REPORT_FREE_COINS_VIDEO_SEEN = "FREE_COINS_VIDEO_SEEN";
		public static readonly string REPORT_FREE_COINS_VIDEO_FAILED = "FREE_COINS_VIDEO_FAILED";

        public const string UPDATE_CHALLENGE_PROGRESSION = "UPDATE_CHALLENGE_PROGRESSION";
        public const string GET_CHALLENGE_LEADERBOARD = "GET_CHALLENGE_LEADERBOARD";
        public const string GET_FRIENDS_FOR_TRAIL = "GET_FRIENDS_FOR_TRAIL";

        public const string DAILY_BONUS_FB_CONNECT_TAG = "DAILY_BONUS_FB_CONNECT";
        public const string DAILY_BONUS_WIN_TAG = "DAILY_BONUS_WIN";

        public const string INBOX_OPENED = "INBOX_OPENED";
        public const string INBOX_GIFT = "INBOX_GIFT";
        public const string INBOX_DISCOUNT = "INBOX_DISCOUNT";
        public const string SETTINGS_OPENED = "SETTINGS_OPENED";
        public const string RATE_US_INTERACTION = "RATE_US_INTERACTION";
        public const string RATE_US_IMPRESSION = "RATE_US_IMPRESSION";
        public const string CONTACT_US_IMPRESSION = "CONTACT_US_IMPRESSION";
        public const string CONTACT_US_INTERACTION = "CONTACT_US_INTERACTION";

        public const string GIFT_SENT_EVENT_TAG = "GIFT_SENT";
        public const string GIFT_CLAIM_EVENT_TAG = "GIFT_CLAIM";

        //-----------------------------------------------------------------------------------------
        // Construct.
        //-----------------------------------------------------------------------------------------
        public Reporter()
        {
        }

        //-----------------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------------
        public static Dictionary<string, string> makeSpinReport(IPlayer player, long winAmount, int lines, long total_bet, string odds_id, string spin_tag, long original_bet, int tier, float tierAddedPremiumBalance)
        {
            // The standard report comes first, and the spin keys below are added on top of it;
            // none of them match a standard key, so the Add calls do not throw for a repeated key.
            Dictionary<string, string> report = makeStandardReport(player);
            // Concatenating with an empty string gives the same text as winAmount.ToString(), for
            // example 1500 becomes "1500".
            report.Add(WIN_AMOUNT_PARAMETER, "" + winAmount);
            report.Add(TOTAL_BET_PARAMETER, "" + total_bet);
            report.Add(LINES_PARAMETER, "" + lines);
            // odds_id and spin_tag are stored as given, and a Dictionary accepts null values, so a
            // null argument produces an entry whose value is null rather than an exception.
            report.Add(ODDS_ID_PARAMETER, odds_id);
            report.Add(SPIN_TAG, spin_tag);
            report.Add(ORIGINAL_BET_PARAMETER, original_bet.ToString());
            report.Add(TIER, tier.ToString());
            // float.ToString() follows the current culture, so 2.5f is written as "2.5" under a
            // culture with a dot decimal separator and as "2,5" under one that uses a comma.
            report.Add(TIER_ADDED_PREMIUM_BALANCE, tierAddedPremiumBalance.ToString());

            return report;
        }

        //-----------------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------------
        public static Dictionary<string, string> makeStandardReport(IPlayer player)
        {
            // A new dictionary is created on each call, so callers can add to or change the
            // returned report without affecting any other report.
            Dictionary<string, string> report = new Dictionary<string, string>();
            report.Add(TIER_PREMIUM_BALANCE, player.getTierPremiumCurrencyAccumulated().ToString());
            report.Add(BALANCE_PARAMETER, player.getBalance().ToString());
            report.Add(PREMIUM_BALANCE_PARAMETER, player.getPremiumBalance().ToString());
            report.Add(DEVICE_ID_PARAMETER, player.getDeviceId());
            // The platform name is fetched once and stored under the platform key.
            string platform = Tools.getPlatformName();
            report.Add(PLATFORM_PARAMETER, platform);
            report.Add(LEVEL_PARAMETER, player.getLevel().ToString());
            report.Add(APP_ID_PARAMETER, GameConfig.data.APP_ID);
            report.Add(APP_VERSION_PARAMETER, GameConfig.data.APP_VERSION);
            report.Add(FB_ID, player.getFacebookID());

            // These three values come from Unity's SystemInfo and describe the running device
            // rather than the player.
            report.Add(OS_VERSION, SystemInfo.operatingSystem);
            report.Add(DEVICE_MODEL, SystemInfo.deviceModel);
            report.Add(DEVICE_UNIQUE_ID, SystemInfo.deviceUniqueIdentifier);

            // The stage name is added only when this test on AppEnvironment.instance passes;
            // otherwise the stage_name key is missing from the report entirely, so consumers
            // cannot rely on it being present. For a Unity object the test also fails when the
            // object has been destroyed.
            if (AppEnvironment.instance)
            {
                report.Add(STAGE_NAME, AppEnvironment.instance.getStageName());
            }
            // The advertising and vendor identifiers are the last standard entries; no key added
            // earlier in this method matches either of them.
            report.Add(ADVERTISING_ID, GameConfig.getAdvertisingIdentifier());
            report.Add(VENDOR_ID, GameConfig.getVendorIdentifier());
            return report;
        }

		//-----------------------------------------------------------------------------------------
		//-----------------------------------------------------------------------------------------
		public static Dictionary<string, string> makeStandardReportWithParameters(IPlayer player,  Dictionary<string, string> parameters)
		{
			// The caller's parameters are merged into a fresh standard report, and the standard
			// fields take precedence when a key appears in both.
			var report = makeStandardReport(player);

			// If parameters is null, reading Keys throws NullReferenceException. An empty
			// dictionary leaves the standard report unchanged.
			foreach (var key in parameters.Keys)
			{
				// A caller key that matches a standard key is skipped without any error. For
				// example, with parameters {"level":"99","source":"lobby"} the report keeps the
				// player's real level and gains only source="lobby".
				if (!report.ContainsKey(key))
				{
					report.Add(key, parameters[key]);
				}
			}
			return report;
		}

        //-----------------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------------
        public static ServerRequest getStandardServerRequest(IPlayer player)
        {
            // The request reuses some report constants (platform, fbid, level, balance,
            // premium_balance, stage_name) but writes device id, model, app id, unique device id
            // and app version under its own literal names such as "deviceId" and "appid". It does
            // not carry the os_version, tier premium, advertising or vendor fields that the report
            // has.
            ServerRequest request = ServerRequest.createRequest();
            request.addField("deviceId", player.getDeviceId());
            request.addField(PLATFORM_PARAMETER, Tools.getPlatformName());
            request.addField("model", SystemInfo.deviceModel);
            request.addField("appid", GameConfig.data.APP_ID);
            request.addField("uniquedeviceid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
            request.addField(FB_ID, player.getFacebookID());
            request.addField("appversion", GameConfig.data.APP_VERSION);
            // The level is passed without ToString, unlike the balances below, so this call uses
            // whichever addField overload matches the type returned by getLevel.
            request.addField(LEVEL_PARAMETER, player.getLevel());
            request.addField(BALANCE_PARAMETER, player.getBalance().ToString());
            request.addField(PREMIUM_BALANCE_PARAMETER, player.getPremiumBalance().ToString());
            // As in makeStandardReport, stage_name is included only when AppEnvironment.instance
            // passes the test, so a receiver may get requests with or without it.
            if (AppEnvironment.instance)
            {
                request.addField(STAGE_NAME, AppEnvironment.instance.getStageName());
            }
            return request;
        }

        //-----------------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------------
        public static ServerRequest getStandardServerRequestWithParameters(IPlayer player, Dictionary<string, string> parameters)
        {
            // The request is built by getStandardServerRequest before the extra fields are
            // appended, so the standard fields are always added first.
            ServerRequest request = getStandardServerRequest(player);
            // Unlike makeStandardReportWithParameters, no keys are filtered here, so how a caller
            // key that repeats a standard field such as level is handled depends entirely on
            // addFields.
            request.addFields(parameters);
            return request;
        }
    }
}
