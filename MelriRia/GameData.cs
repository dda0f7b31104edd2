/*
 * Keeps the player's saved state in memory and copies it to and from PlayerPreferencesWriter,
 * under the plain string keys declared at the top of the class. That state covers balances, score,
 * level, bets, collect and play dates, counters, volumes, screen flags and balance tier values.
 * The constructor seeds both balances from GameConfig.data. load() then overwrites a field only
 * when its key exists, and for many settings writes the in-memory default back so later launches
 * find the key. save() writes its fields and flushes once at the end. The next-session tier values
 * have no fields and go straight to and from the store.
 */
using UnityEngine;

using System;

namespace MelriRia
{
	public class GameData
	{	
		// Keys for saving local variables/data to the device (e.g. PlayerPrefs.SetInt)
		public static readonly string BALANCE_ENTRY_TAG = "balance";
		public static readonly string COLLECT_INDIC_SEEN_TAG = "collectIndicSeen";
		public static readonly string PREMIUM_BALANCE_ENTRY_TAG = "premium_balance";
		public static readonly string PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG = "premuim_bet_machine_indication";
		public static readonly string PREMIUM_BET_SPIN_INDICATION_SEEN_TAG = "premium_bet_spin_indication";
		public static readonly string SCORE_ENTRY_TAG	= "score";
		public static readonly string LEVEL_ENTRY_TAG		= "level";
		public static readonly string LAST_BET_ENTRY_TAG	= "lastBet";
		public static readonly string LAST_PREMIUM_BET_ENTRY_TAG	= "lastPremiumBet";
		public static readonly string JACKPOT_ENTRY_TAG	= "jackpot";
		public static readonly string NEXT_COLLECT_ENTRY_TAG = "nextCollectDate";
		public static readonly string NEXT_COIN_STORE_COLLECT_ENTRY_TAG = "nextCoinStoreCollectDate";
		public static readonly string LAST_PLAYED_DATE_ENTRY_TAG = "lastPlayedDate";
		public static readonly string CONCURRENT_DAYS_PLAYED_ENTRY_TAG = "concurrentDaysPlayed";
		public static readonly string NUMBER_OF_FACEBOOK_FRIENDS = "NumOfFBFriends";
		public static readonly string DEVICE_ID_ENTRY_TAG = "deviceId";
		public static readonly string SEEN_BONUS_ENTRY_TAG = "hasSeenBonus";
		public static readonly string TOOK_COIN_STORE_BONUS = "hasTakenCoinStoreBonus";
		public static readonly string EVENT_COUNTER_ENTRY_TAG = "eventCounter";
		public static readonly string LAST_PLAYED_APP_VERSION = "lastPlayedAppVersion";
		public static readonly string LAST_NOTIFICATION_STATE_TAG = "lastNotificationStateTag";
		public static readonly string SOUND_EFFECT_VOLUME_TAG = "soundEffectVolume";
		public static readonly string MUSIC_VOLUME_TAG = "musicVolume";
		public static readonly string SPIN_ID_TAG = "spinId";
		public static readonly string SHOW_MACHIME_PREVIEW_SCREEN_TAG = "showPreviewScreen";
		public static readonly string QUICK_SPIN_SELECTED_TAG = "quickSpinSelected";
		public static readonly string DAILY_BONUS_DATA_TAG = "dailyBonusData";
		public static readonly string MINIMIZE_LEVEL_UP_ENTRY_TAG = "minimizeLevelUp";
		public static readonly string MINIMIZE_STAGE_UNLOCK_ENTRY_TAG = "minimizeStageUnlock";
		public static readonly string IS_CONNECTED_TO_FACEBOOK_ENTRY_TAG = "isConnectedToFB";
		/// <summary>
		/// These four keys hold the tier-system values for the current session; load() reads them
		/// only when present and never writes a default back, so missing ones keep the field
		/// initializers.
		/// </summary>
		public static readonly string BALANCE_TIER_SYSTEM_STATE = "balanceTierSystemState";
		public static readonly string BALANCE_TIER_SYSTEM_TUTORIAL_SEEN = "balanceTierSystemTutorialSeen";
		public static readonly string BALANCE_TIER_SYSTEM_PREMIUM_PERCENTAGE = "balanceTierSystemPremiumPercentage";
		public static readonly string BALANCE_TIER_SYSTEM_ACCUMULATED_PREMIUM_COINS = "balanceTierSystemAccumulatedPremiumCoins";
		/// <summary>
		/// The two next-session keys appear in neither save() nor load(); only the set/get methods
		/// at the end of the class touch them.
		/// </summary>
		public static readonly string BALANCE_TIER_SYSTEM_NEXT_SESSION_STATE = "balanceTierSystemNextSessionState";
		public static readonly string BALANCE_TIER_SYSTEM_NEXT_SESSION_GEM_PERCENTAGE = "balanceTierSystemNextSessionGemPercentage";

		public static readonly int INITIAL_LEVEL = 1;
		public static readonly int INITIAL_SCORE = 0;
		/// <summary>
		/// This is the default for the jackpot field; it stays in effect unless load() finds a
		/// stored jackpot value.
		/// </summary>
		public const long INITIAL_DEFAULT_JACKPOT = 1000000;

		/// <summary>
		/// Backing fields for the clamped balance properties; the constructor writes them directly,
		/// so the GameConfig starting values skip the clamp.
		/// </summary>
		private long _balance;
		private long _premiumBalance;

		public long jackpot = INITIAL_DEFAULT_JACKPOT;

		public long score;
		public int level = GameData.INITIAL_LEVEL;

		public int lastBet;
		public int lastPremiumBet;
		
		/// <summary>
		/// DateTime.Now is read when the object is constructed, so these three dates hold the
		/// construction time until load() finds stored values.
		/// </summary>
		public DateTime nextCollectDate = DateTime.Now;
		public DateTime nextCoinStoreCollectDate = DateTime.Now;
		public DateTime lastPlayedDate = DateTime.Now;
		public int concurrentDaysPlayed;
		public int numOfFacebookFriends;
		public string deviceId;
		public bool hasSeenBonus = false;
		public long eventsCounter = 0;
		/// <summary>
		/// After load() this no longer holds the initializer: it is either the stored version or,
		/// on first run, GameConfig.data.APP_VERSION.
		/// </summary>
		public string lastPlayedAppVersion = "0.0.0.0";
		public bool isNotificationOn = true;
		public bool minimizeLevelUpScreen;
		public bool minimizeStageUnlockScreen;
		/// <summary>
		/// These volume defaults are persisted on the first load() that finds no stored value, so
		/// they become the saved values from then on.
		/// </summary>
		public float soundEffectVolume = 0.5f;
		public float musicVolume = 0.75f;
		private string spinId;
		public bool seenCollectIndiciation;
		public bool hasTakenCoinStoreBonus;
		public bool seenPremiumMachineIndication;
		public bool seenPremiumCoinsSpinIndication;
		public bool showMachinePreviewScreen;
		public bool quickSpinSelected;
		public string dailyBonusData;
		public bool isConnectedToFacebook;

		//Tier System Data
		public bool balanceTierSystemState;
		/// <summary>
		/// This percentage is kept if load() finds no stored value under
		/// BALANCE_TIER_SYSTEM_PREMIUM_PERCENTAGE.
		/// </summary>
		public float balanceTierSystemPremiumPercentage = 0.01f;
		public float balanceTierSystemAccumulatedPremiumCoin;
		public bool hasSeenTierSystemTutorial;

		/// <summary>
		/// The setter floors negative values at zero and sets no upper bound. For example,
		/// assigning -50 stores 0, and assigning 2500 stores 2500.
		/// </summary>
		public long balance
		{
			get
			{
				return _balance;
			}

			set
			{
				_balance = value;
				if(_balance < 0)
				{
					_balance = 0;
				}
			}
		}

		/// <summary>
		/// The setter follows the same rule as balance, so a negative premium amount becomes 0.
		/// </summary>
		public long premiumBalance
		{
			get
			{
				return _premiumBalance;
			}

			set
			{
				_premiumBalance = value;

				if(_premiumBalance < 0)
				{
					_premiumBalance = 0;
				}
			}
		}

		/// <summary>
		/// GameConfig.data must already be loaded when a GameData is created, because both starting
		/// balances are read from it here.
		/// </summary>
		public GameData()
		{
			_balance = GameConfig.data.STARTING_BALANCE;
			_premiumBalance = GameConfig.data.STARTING_PREMIUM_BALANCE;
		}

		/// <summary>
		/// Only the writes for this object are batched, with one Save() call at the end. Dates are
		/// saved as the string form of DateTime.ToBinary, which keeps the DateTime kind, so load()
		/// can rebuild them with FromBinary. hasSeenBonus is stored as an int 1/0 rather than
		/// through SetBool, and load() reads it back the same way.
		/// </summary>
		public void save()
		{
			PlayerPreferencesWriter.SetLong(BALANCE_ENTRY_TAG, balance);
			PlayerPreferencesWriter.SetLong(PREMIUM_BALANCE_ENTRY_TAG, premiumBalance);
			PlayerPreferencesWriter.SetLong(SCORE_ENTRY_TAG, score);
			PlayerPreferencesWriter.SetInt(LEVEL_ENTRY_TAG, level);
			PlayerPreferencesWriter.SetString(NEXT_COLLECT_ENTRY_TAG, nextCollectDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetString(NEXT_COIN_STORE_COLLECT_ENTRY_TAG, nextCoinStoreCollectDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetString(LAST_PLAYED_DATE_ENTRY_TAG, lastPlayedDate.ToBinary().ToString());
			PlayerPreferencesWriter.SetInt(CONCURRENT_DAYS_PLAYED_ENTRY_TAG, concurrentDaysPlayed);
			PlayerPreferencesWriter.SetInt(NUMBER_OF_FACEBOOK_FRIENDS, numOfFacebookFriends);
			PlayerPreferencesWriter.SetString(DEVICE_ID_ENTRY_TAG, deviceId);
			PlayerPreferencesWriter.SetInt(SEEN_BONUS_ENTRY_TAG, (hasSeenBonus) ? 1 : 0);
			PlayerPreferencesWriter.SetInt(LAST_BET_ENTRY_TAG, lastBet);
			PlayerPreferencesWriter.SetInt(LAST_PREMIUM_BET_ENTRY_TAG, lastPremiumBet);
			PlayerPreferencesWriter.SetLong(EVENT_COUNTER_ENTRY_TAG, eventsCounter);
			PlayerPreferencesWriter.SetString(LAST_PLAYED_APP_VERSION, lastPlayedAppVersion);
			PlayerPreferencesWriter.SetBool(LAST_NOTIFICATION_STATE_TAG, isNotificationOn);
			PlayerPreferencesWriter.SetFloat(SOUND_EFFECT_VOLUME_TAG, soundEffectVolume);
			PlayerPreferencesWriter.SetFloat(MUSIC_VOLUME_TAG, musicVolume);
			PlayerPreferencesWriter.SetBool(COLLECT_INDIC_SEEN_TAG, seenCollectIndiciation);
			PlayerPreferencesWriter.SetBool(TOOK_COIN_STORE_BONUS, hasTakenCoinStoreBonus);
			PlayerPreferencesWriter.SetBool(PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG, seenPremiumMachineIndication);
			PlayerPreferencesWriter.SetBool(PREMIUM_BET_SPIN_INDICATION_SEEN_TAG, seenPremiumCoinsSpinIndication);
			PlayerPreferencesWriter.SetBool(SHOW_MACHIME_PREVIEW_SCREEN_TAG, showMachinePreviewScreen);
			PlayerPreferencesWriter.SetBool(QUICK_SPIN_SELECTED_TAG, quickSpinSelected);
			PlayerPreferencesWriter.SetBool(MINIMIZE_LEVEL_UP_ENTRY_TAG, minimizeLevelUpScreen);
			PlayerPreferencesWriter.SetBool(MINIMIZE_STAGE_UNLOCK_ENTRY_TAG, minimizeStageUnlockScreen);
			PlayerPreferencesWriter.SetBool(IS_CONNECTED_TO_FACEBOOK_ENTRY_TAG, isConnectedToFacebook);
			PlayerPreferencesWriter.SetBool(BALANCE_TIER_SYSTEM_STATE, balanceTierSystemState); 
			PlayerPreferencesWriter.SetBool(BALANCE_TIER_SYSTEM_TUTORIAL_SEEN, hasSeenTierSystemTutorial);
			PlayerPreferencesWriter.SetFloat(BALANCE_TIER_SYSTEM_PREMIUM_PERCENTAGE, balanceTierSystemPremiumPercentage);
			PlayerPreferencesWriter.SetFloat(BALANCE_TIER_SYSTEM_ACCUMULATED_PREMIUM_COINS, balanceTierSystemAccumulatedPremiumCoin);

			// A null dailyBonusData is skipped, not cleared, so whatever string was stored before
			// stays in the store.
			if(dailyBonusData != null)
			{
				PlayerPreferencesWriter.SetString(DAILY_BONUS_DATA_TAG, dailyBonusData);
			}

			PlayerPreferencesWriter.Save();
		}

		/// <summary>
		/// The key passed in is used exactly as given; for this class's fields that means the bare
		/// tag constants.
		/// </summary>
		public bool hasKey(string key)
		{
			return PlayerPreferencesWriter.HasKey(key);
		}

		/// <summary>
		/// Call this after construction: any field whose key is missing keeps its constructor or
		/// initializer value. The balances are assigned through their properties, so a negative
		/// stored value loads as 0.
		/// </summary>
		public void load()
		{
			// With no stored balance, the starting balance from GameConfig.data set in the
			// constructor is kept.
			if (PlayerPreferencesWriter.HasKey(BALANCE_ENTRY_TAG))
			{
				balance = PlayerPreferencesWriter.GetLong(BALANCE_ENTRY_TAG);
			}

			if( PlayerPreferencesWriter.HasKey(PREMIUM_BALANCE_ENTRY_TAG ) )
			{
				premiumBalance = PlayerPreferencesWriter.GetLong( PREMIUM_BALANCE_ENTRY_TAG );
			}

			if (PlayerPreferencesWriter.HasKey(JACKPOT_ENTRY_TAG))
			{
				jackpot = PlayerPreferencesWriter.GetLong(JACKPOT_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey(SCORE_ENTRY_TAG))
			{
				score = PlayerPreferencesWriter.GetLong(SCORE_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey(LEVEL_ENTRY_TAG))
			{
				level = PlayerPreferencesWriter.GetInt(LEVEL_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey(LAST_BET_ENTRY_TAG))
			{
				lastBet = PlayerPreferencesWriter.GetInt(LAST_BET_ENTRY_TAG);
			}

			if(PlayerPreferencesWriter.HasKey(LAST_PREMIUM_BET_ENTRY_TAG))
			{
				lastPremiumBet = PlayerPreferencesWriter.GetInt(LAST_PREMIUM_BET_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey(NEXT_COLLECT_ENTRY_TAG))
			{
				// The string is the decimal text written by save() from ToBinary. Convert.ToInt64
				// throws a FormatException if the stored text is not a valid integer.
				long date = Convert.ToInt64(PlayerPreferencesWriter.GetString(NEXT_COLLECT_ENTRY_TAG));
				nextCollectDate = DateTime.FromBinary(date);
			}

			if (PlayerPreferencesWriter.HasKey(NEXT_COIN_STORE_COLLECT_ENTRY_TAG))
			{
				long date = Convert.ToInt64(PlayerPreferencesWriter.GetString(NEXT_COIN_STORE_COLLECT_ENTRY_TAG));
				nextCoinStoreCollectDate = DateTime.FromBinary(date);
			}

			if (PlayerPreferencesWriter.HasKey(LAST_PLAYED_DATE_ENTRY_TAG))
			{
				long date = Convert.ToInt64(PlayerPreferencesWriter.GetString(LAST_PLAYED_DATE_ENTRY_TAG));
				lastPlayedDate = DateTime.FromBinary(date);
			}

			if (PlayerPreferencesWriter.HasKey(CONCURRENT_DAYS_PLAYED_ENTRY_TAG))
			{
				concurrentDaysPlayed = PlayerPreferencesWriter.GetInt(CONCURRENT_DAYS_PLAYED_ENTRY_TAG);
			}

			if (PlayerPreferencesWriter.HasKey(NUMBER_OF_FACEBOOK_FRIENDS))
			{
				numOfFacebookFriends = PlayerPreferencesWriter.GetInt(NUMBER_OF_FACEBOOK_FRIENDS);
			}

			if (PlayerPreferencesWriter.HasKey(SEEN_BONUS_ENTRY_TAG))
			{
				// Any nonzero stored int counts as true, not just the 1 that save() writes.
				hasSeenBonus = PlayerPreferencesWriter.GetInt(SEEN_BONUS_ENTRY_TAG) == 0 ? false : true;
			}

			if( PlayerPreferencesWriter.HasKey( EVENT_COUNTER_ENTRY_TAG ) ) 
			{
				eventsCounter = PlayerPreferencesWriter.GetLong( EVENT_COUNTER_ENTRY_TAG );
			}
			else
			{
				// On first run the default 0 is written back to the store, but unlike the branches
				// below no Save() follows it here.
				PlayerPreferencesWriter.SetLong( EVENT_COUNTER_ENTRY_TAG, eventsCounter );
			}

			if( PlayerPreferencesWriter.HasKey( DEVICE_ID_ENTRY_TAG ) )
			{
				deviceId = PlayerPreferencesWriter.GetString( DEVICE_ID_ENTRY_TAG );
			}
			else
			{
				// A fresh GUID is created only when no device id is stored. It is saved at once,
				// so every later load() returns the same id for as long as the key exists.
				deviceId = System.Guid.NewGuid().ToString();
				PlayerPreferencesWriter.SetString( DEVICE_ID_ENTRY_TAG, deviceId );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( LAST_PLAYED_APP_VERSION ) )
			{
				lastPlayedAppVersion = PlayerPreferencesWriter.GetString( LAST_PLAYED_APP_VERSION );
			}
			else
			{
				// On first run the current app version is stored and then read back from the
				// store, so the field matches exactly what was persisted.
				PlayerPreferencesWriter.SetString( LAST_PLAYED_APP_VERSION, GameConfig.data.APP_VERSION );
				lastPlayedAppVersion = PlayerPreferencesWriter.GetString( LAST_PLAYED_APP_VERSION );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( LAST_NOTIFICATION_STATE_TAG ) )
			{
				isNotificationOn = PlayerPreferencesWriter.GetBool( LAST_NOTIFICATION_STATE_TAG );
			}
			else
			{
				PlayerPreferencesWriter.SetBool( LAST_NOTIFICATION_STATE_TAG, isNotificationOn );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( SOUND_EFFECT_VOLUME_TAG ) )
			{
				soundEffectVolume = PlayerPreferencesWriter.GetFloat( SOUND_EFFECT_VOLUME_TAG );
			}
			else
			{
				PlayerPreferencesWriter.SetFloat( SOUND_EFFECT_VOLUME_TAG, soundEffectVolume );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( MUSIC_VOLUME_TAG ) )
			{
				musicVolume = PlayerPreferencesWriter.GetFloat( MUSIC_VOLUME_TAG );
			}
			else
			{
				PlayerPreferencesWriter.SetFloat( MUSIC_VOLUME_TAG, musicVolume );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( COLLECT_INDIC_SEEN_TAG ) )
			{
				seenCollectIndiciation = PlayerPreferencesWriter.GetBool( COLLECT_INDIC_SEEN_TAG );
			}
			else
			{
				// This writes a literal false rather than the field, but the field's default is
				// also false, so the two agree.
				PlayerPreferencesWriter.SetBool( COLLECT_INDIC_SEEN_TAG, false );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( TOOK_COIN_STORE_BONUS ) )
			{
				hasTakenCoinStoreBonus = PlayerPreferencesWriter.GetBool( TOOK_COIN_STORE_BONUS );
			}
			else
			{
				PlayerPreferencesWriter.SetBool( TOOK_COIN_STORE_BONUS, false );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG ) )
			{
				seenPremiumMachineIndication = PlayerPreferencesWriter.GetBool( PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG );
			}
			else
			{
				PlayerPreferencesWriter.SetBool( PREMIUM_BET_MACHINE_INDICAITON_SEEN_TAG, seenPremiumMachineIndication );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( PREMIUM_BET_SPIN_INDICATION_SEEN_TAG ) )
			{
				seenPremiumCoinsSpinIndication = PlayerPreferencesWriter.GetBool( PREMIUM_BET_SPIN_INDICATION_SEEN_TAG );
			}
			else
			{
				PlayerPreferencesWriter.SetBool( PREMIUM_BET_SPIN_INDICATION_SEEN_TAG, seenPremiumCoinsSpinIndication );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( SHOW_MACHIME_PREVIEW_SCREEN_TAG ) ) {
				showMachinePreviewScreen = PlayerPreferencesWriter.GetBool( SHOW_MACHIME_PREVIEW_SCREEN_TAG );
			}
			else {
				PlayerPreferencesWriter.SetBool( SHOW_MACHIME_PREVIEW_SCREEN_TAG, showMachinePreviewScreen );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( QUICK_SPIN_SELECTED_TAG ) ) {
				quickSpinSelected = PlayerPreferencesWriter.GetBool( QUICK_SPIN_SELECTED_TAG );
			}
			else {
				PlayerPreferencesWriter.SetBool( QUICK_SPIN_SELECTED_TAG, quickSpinSelected );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( MINIMIZE_LEVEL_UP_ENTRY_TAG ) ) {
				minimizeLevelUpScreen = PlayerPreferencesWriter.GetBool( MINIMIZE_LEVEL_UP_ENTRY_TAG );
			}
			else {
				PlayerPreferencesWriter.SetBool( MINIMIZE_LEVEL_UP_ENTRY_TAG, minimizeLevelUpScreen );
				PlayerPreferencesWriter.Save();
			}

			if( PlayerPreferencesWriter.HasKey( MINIMIZE_STAGE_UNLOCK_ENTRY_TAG ) ) {
				minimizeStageUnlockScreen = PlayerPreferencesWriter.GetBool( MINIMIZE_STAGE_UNLOCK_ENTRY_TAG );
			}
			else {
				PlayerPreferencesWriter.SetBool( MINIMIZE_STAGE_UNLOCK_ENTRY_TAG, minimizeStageUnlockScreen );
				PlayerPreferencesWriter.Save();
			}

			// No default is written back here, so dailyBonusData stays null when the key is
			// absent, and save() then skips it.
			if(PlayerPreferencesWriter.HasKey(DAILY_BONUS_DATA_TAG))
			{
				dailyBonusData = PlayerPreferencesWriter.GetString(DAILY_BONUS_DATA_TAG);
			}

			if(PlayerPreferencesWriter.HasKey(IS_CONNECTED_TO_FACEBOOK_ENTRY_TAG))
			{
				isConnectedToFacebook = PlayerPreferencesWriter.GetBool(IS_CONNECTED_TO_FACEBOOK_ENTRY_TAG);
			}
			else 
			{
				PlayerPreferencesWriter.SetBool(IS_CONNECTED_TO_FACEBOOK_ENTRY_TAG, isConnectedToFacebook);
				PlayerPreferencesWriter.Save();
			}

			// The tier values below are read only when present and are never seeded, so a first
			// run leaves no keys for them in the store.
			if(PlayerPreferencesWriter.HasKey(BALANCE_TIER_SYSTEM_STATE)) {
				balanceTierSystemState = PlayerPreferencesWriter.GetBool(BALANCE_TIER_SYSTEM_STATE);
			}

			if(PlayerPreferencesWriter.HasKey(BALANCE_TIER_SYSTEM_TUTORIAL_SEEN)) {
				hasSeenTierSystemTutorial = PlayerPreferencesWriter.GetBool(BALANCE_TIER_SYSTEM_TUTORIAL_SEEN);
			}

			if(PlayerPreferencesWriter.HasKey(BALANCE_TIER_SYSTEM_PREMIUM_PERCENTAGE))
			{
				balanceTierSystemPremiumPercentage = PlayerPreferencesWriter.GetFloat(BALANCE_TIER_SYSTEM_PREMIUM_PERCENTAGE);
			}

			if(PlayerPreferencesWriter.HasKey(BALANCE_TIER_SYSTEM_ACCUMULATED_PREMIUM_COINS))
			{
				balanceTierSystemAccumulatedPremiumCoin = PlayerPreferencesWriter.GetFloat(BALANCE_TIER_SYSTEM_ACCUMULATED_PREMIUM_COINS);
			}


			// The color tags are Unity rich-text markup, which only affects how the line shows in
			// a console that renders it.
			LogManager.sharedManager.Log( string.Format( "Player <color=blue>{0}</color> data loaded", deviceId ) );
		}
		/// <summary>
		/// save() is what flushes this key to storage. It also rewrites every field that save()
		/// covers, so any unsaved changes in memory are persisted at the same moment.
		/// </summary>
		public void setNextSessionTierSystemState(bool state)
		{
			PlayerPreferencesWriter.SetBool(BALANCE_TIER_SYSTEM_NEXT_SESSION_STATE, state);

			// Always saving. Calls are infrequent
			save();
		}

		/// <summary>
		/// This reads the store directly on each call; nothing is cached in a field.
		/// </summary>
		public bool getNextSessionTierSystemState() {
			return PlayerPreferencesWriter.GetBool(BALANCE_TIER_SYSTEM_NEXT_SESSION_STATE);
		}

		/// <summary>
		/// This behaves like setNextSessionTierSystemState: it writes the key, then a full save()
		/// persists it together with all current fields.
		/// </summary>
		public void setBalanceTierSystemPremiumPercentageNextSession(float percentage) {
			PlayerPreferencesWriter.SetFloat(BALANCE_TIER_SYSTEM_NEXT_SESSION_GEM_PERCENTAGE, percentage);

			// Always saving. Calls are infrequent
			save();
		}

		public float getBalanceTierSystemPremiumPercentageNextSession() {
			return PlayerPreferencesWriter.GetFloat(BALANCE_TIER_SYSTEM_NEXT_SESSION_GEM_PERCENTAGE);
		}
	}
}
