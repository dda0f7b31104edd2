/*
 * Holds one player's saved state behind a single object. Coins, premium coins, score, level,
 * dates, settings and flags live in a GameData instance, and most setters change one GameData
 * field and then call gameData.save(). Jackpot values are handled per machine tag. Quick-hit
 * values sit in one shared QuickHitJackpotPersistentData whose fields hold one machine at a time.
 * Progressive values go to PlayerPreferencesWriter through ProgressiveJackpotPersistentData and
 * are only flushed when saveDirty runs. The constructor loads GameData and applies any tier
 * settings queued for the next session.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class Player : IPlayer, IFacebookData
    {
        /// <summary>
        /// In memory only: setBalanceTier sets it and nothing writes it to GameData, so every new
        /// Player starts at -1 again. getBalanceTier also hides it behind -1 while the tier system
        /// is off.
        /// </summary>
        private int currentTier = -1;

        /// <summary>
        /// Created once in the constructor; the private setter lets callers read these objects but
        /// not replace them.
        /// </summary>
        public TrailData trailData
        {
            get;
            private set;
        }

        public LobbyPlayerPreferencesData lobbyPlayerPrefrenceData
        {
            get;
            private set;
        }

        /// <summary>
        /// Backing store for most getters and setters below; loaded in the constructor and again by
        /// load().
        /// </summary>
        private GameData gameData;
        private FacebookData facebookData;
        /// <summary>
        /// One instance serves every machine, so its seven fields hold whichever machine's values
        /// were last initialised or loaded.
        /// </summary>
        private QuickHitJackpotPersistentData quickHitData;
        private ProgressiveJackpotPersistentData progressiveJackpotData;

        /// <summary>
        /// gameData.load() has to run before the hasKey checks so that next-session entries from a
        /// previous run are visible. When present, they are applied through the normal setters,
        /// which also save them as the current values. No jackpot data is loaded here; that happens
        /// per machine through the jackpot methods.
        /// </summary>
        public Player()
        {
            gameData = new GameData();

            quickHitData = new QuickHitJackpotPersistentData();
            progressiveJackpotData = new ProgressiveJackpotPersistentData();

            gameData.load();
            facebookData = new FacebookData();
            trailData = new TrailData ();
            lobbyPlayerPrefrenceData = new LobbyPlayerPreferencesData ();

            if (gameData.hasKey (GameData.BALANCE_TIER_SYSTEM_NEXT_SESSION_STATE)) {
                this.setBalanceTierSystemState (gameData.getNextSessionTierSystemState ());
            }

            if (gameData.hasKey (GameData.BALANCE_TIER_SYSTEM_NEXT_SESSION_GEM_PERCENTAGE)) {
                this.setBalanceTierSystemPremiumPercentage (gameData.getBalanceTierSystemPremiumPercentageNextSession ());
            }
        }

        /// <summary>
        /// Raised only by addBalance, after the new balance has been saved; premium balance changes
        /// do not raise it.
        /// </summary>
        public event Action onBalanceChanged;

        /// <summary>
        /// Each returns the stored value for the machine tag, or the starting value registered by
        /// setInitialProgressiveJackpots when nothing is stored; with neither, the dictionary
        /// lookup throws KeyNotFoundException.
        /// </summary>
        public long getBronzeJackpot(string machineTag)
        { return progressiveJackpotData.loadBronzeJackpot(machineTag); }
        public long getSilverJackpot(string machineTag)
        { return progressiveJackpotData.loadSilverJackpot(machineTag); }
        public long getGoldJackpot(string machineTag)
        { return progressiveJackpotData.loadGoldJackpot(machineTag); }

        /// <summary>
        /// These read the shared quick-hit fields, so they reflect the machine last passed to
        /// loadQuickHitData or setInitialQuickHitJackpots.
        /// </summary>
        public long quickHitJackpotThree
        { 
            get{ return quickHitData.quickHitJackpotThree; }
        }
        public long quickHitJackpotFour
        {
			get { return quickHitData.quickHitJackpotFour; }
        }
        public long quickHitJackpotFive
        {
			get { return quickHitData.quickHitJackpotFive; }
        }
        public long quickHitJackpotSix
        {
			get { return quickHitData.quickHitJackpotSix; }
        }
        public long quickHitJackpotSeven
        {
            get { return quickHitData.quickHitJackpotSeven; }
        }
        public long quickHitJackpotEight
        {
            get { return quickHitData.quickHitJackpotEight; }
        }
        public long quickHitJackpotNine
        {
			get { return quickHitData.quickHitJackpotNine; }
        }

        /// <summary>
        /// Changes one of the seven in-memory values and leaves them all unchanged for any other
        /// jackpot type. save then writes all seven under machineTag and flushes. Because all seven
        /// are written, the in-memory values must already belong to machineTag, or another
        /// machine's values end up stored under this tag.
        /// </summary>
        public void setQuickHitJackpot(eJackpotType jackpotType, string machineTag, long newJackpotValue)
        {
            switch(jackpotType)
            {
                case eJackpotType.QUICK_HIT_JACKPOT_3:
                    quickHitData.quickHitJackpotThree = newJackpotValue;
                    break;
				case eJackpotType.QUICK_HIT_JACKPOT_4:
					quickHitData.quickHitJackpotFour = newJackpotValue;
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_5:
					quickHitData.quickHitJackpotFive = newJackpotValue;
					break;
				case eJackpotType.QUICK_HIT_JACKPOT_6:
					quickHitData.quickHitJackpotSix = newJackpotValue;
					break;
                case eJackpotType.QUICK_HIT_JACKPOT_7:
                    quickHitData.quickHitJackpotSeven = newJackpotValue;
                    break;
                case eJackpotType.QUICK_HIT_JACKPOT_8:
                    quickHitData.quickHitJackpotEight = newJackpotValue;
                    break;
                case eJackpotType.QUICK_HIT_JACKPOT_9:
					quickHitData.quickHitJackpotNine = newJackpotValue;
					break;
            }
                
            quickHitData.save (machineTag);
        }
        /// <summary>
        /// These only queue the value in PlayerPreferencesWriter and mark the progressive data
        /// dirty; saveDirty does the flush.
        /// </summary>
        public void setBronzeProgressiveJackpot(string machineTag, long newJackpotValue)
        {
            progressiveJackpotData.saveBronzeJackpot(machineTag, newJackpotValue);
        }

        public void setSilverProgressiveJackpot(string machineTag, long newJackpotValue)
        {
            progressiveJackpotData.saveSilverJackpot(machineTag, newJackpotValue);
        }
        
        public void setGoldProgressiveJackpot(string machineTag, long newJackpotValue)
        {
            progressiveJackpotData.saveGoldJackpot(machineTag, newJackpotValue);
        }

        /// <summary>
        /// Merges stored values into the shared fields, keeping the larger value for each jackpot,
        /// so calling setInitialQuickHitJackpots first makes the configured values a floor.
        /// </summary>
        public void loadQuickHitData(string machineTag)
        {
            quickHitData.load (machineTag);
        }

        /// <summary>
        /// change may be negative to take off a bet. The sum is saved before listeners run, so a
        /// handler that calls getBalance sees the new value. The null check covers the case of no
        /// subscribers.
        /// </summary>
        public void addBalance(long change)
        {
            gameData.balance += change;
            gameData.save();
            
            if(onBalanceChanged != null)
                onBalanceChanged();
        }
        
        /// <summary>
        /// Unlike addBalance, no event is raised for premium changes.
        /// </summary>
        public void addPremiumBalance(long change)
        {
            gameData.premiumBalance += change;
            gameData.save();
        }

        public void addScore(long change)
        {
            gameData.score += change;
            gameData.save();
        }

		/// <summary>
		/// A bet equal to the balance is allowed: with a balance of 500, a bet of 500 returns true
		/// and 501 returns false.
		/// </summary>
		public bool canBet(long bet)
		{    
			if(bet <= gameData.balance)
				return true;            
			
			return false;
		}

        /// <summary>
        /// Same rule, checked against the premium balance.
        /// </summary>
        public bool canPremiumBet(long bet)
        {    
            if(bet <= gameData.premiumBalance)
                return true;
                
            return false;
        }

        public bool getBalanceTierSystemState()
        {
            return gameData.balanceTierSystemState;
        }

        public void setBalanceTierSystemState(bool state)
        {
            gameData.balanceTierSystemState = state;
            gameData.save ();
        }

        public float getBalanceTierSystemPremiumPercentage()
        {
            return gameData.balanceTierSystemPremiumPercentage;
        }

        public void setBalanceTierSystemPremiumPercentage(float premiumPercentage)
        {
            gameData.balanceTierSystemPremiumPercentage = premiumPercentage;
            gameData.save ();
        }

        /// <summary>
        /// -1 means no tier, both when the tier system is off and when setBalanceTier has not been
        /// called.
        /// </summary>
        public int getBalanceTier()
        {
            if (this.getBalanceTierSystemState ()) {
                return currentTier;
            }

            return -1;
        }

        /// <summary>
        /// Stored through GameData for a later session; the constructor copies it into the current
        /// state when the matching next-session key exists.
        /// </summary>
        public void setTierStateForNextSession(bool state)
        {
            gameData.setNextSessionTierSystemState (state);
        }

        public void setBalanceTierSystemPremiumPercentageNextSession(float percentage)
        {
            gameData.setBalanceTierSystemPremiumPercentageNextSession (percentage);
        }

        /// <summary>
        /// Not saved and not range-checked; the value lasts only as long as this object.
        /// </summary>
        public void setBalanceTier(int tier)
        {
            currentTier = tier;
        }

        public void setTierPremiumCurrencyAccumulated(float accumulatedValue)
        {
            gameData.balanceTierSystemAccumulatedPremiumCoin = accumulatedValue;
            gameData.save ();
        }

        public float getTierPremiumCurrencyAccumulated()
        {
            return gameData.balanceTierSystemAccumulatedPremiumCoin;
        }

        public DateTime getNextCollectDate()
        {
            return gameData.nextCollectDate;
        }

        public DateTime getNextCoinStoreCollectDate()
        {
            return gameData.nextCoinStoreCollectDate;
        }

        public DateTime getLastPlayedDate()
        {
            return gameData.lastPlayedDate;
        }

        public int getConcurrentDaysPlayed()
        {
            return gameData.concurrentDaysPlayed;
        }

        public int getNumberOfFacebookFriends()
        {
            return gameData.numOfFacebookFriends;
        }

        public string getDailyBonusData()
        {
            return gameData.dailyBonusData;
        }

        /// <summary>
        /// Returns true only when all three progressive keys exist for the machine. The keys follow
        /// the same form as in ProgressiveJackpotPersistentData: entry tag, underscore,
        /// MACHINE_TAG.
        /// </summary>
        public bool hasProgressiveJackpotBeenSet(MachineSettings machineSettings)
        {
            string keySuffix = "_" + machineSettings.MACHINE_TAG;
            if (   PlayerPreferencesWriter.HasKey (ProgressiveJackpotPersistentData.BRONZE_JACKPOT_ENTRY_TAG + keySuffix) 
                && PlayerPreferencesWriter.HasKey (ProgressiveJackpotPersistentData.SILVER_JACKPOT_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (ProgressiveJackpotPersistentData.GOLD_JACKPOT_ENTRY_TAG + keySuffix))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires only the keys for jackpots 4 through 9; the jackpot 3 key is not checked, so a
        /// machine without it still counts as set.
        /// </summary>
        public bool hasQuickJackpotBeenSet (MachineSettings machineSettings)
        {
            string keySuffix = "_" + machineSettings.MACHINE_TAG;
            if (    PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_4_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_5_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_6_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_7_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_8_ENTRY_TAG + keySuffix)
                && PlayerPreferencesWriter.HasKey (QuickHitJackpotPersistentData.QUICK_HIT_JACKPOT_9_ENTRY_TAG + keySuffix))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers the configured starting values for this machine in the shared quick-hit
        /// fields.
        /// </summary>
        public void setInitialQuickHitJackpots(MachineSettings machineSettings)
        {
            quickHitData.initQuickHitJackpots(machineSettings);
        }

        /// <summary>
        /// Registers progressive starting values; this also runs the legacy-key migration first.
        /// </summary>
        public void setInitialProgressiveJackpots(MachineSettings machineSettings)
        {
            progressiveJackpotData.initJackpots(machineSettings);
        }

        /// <summary>
        /// Checks only whether the key exists, not what value it holds.
        /// </summary>
        public bool hasJackpotSet()
        {
            return gameData.hasKey(GameData.JACKPOT_ENTRY_TAG);
        }
        
        /// <summary>
        /// Each date and counter setter from here on writes one GameData field and saves at once.
        /// </summary>
        public void setNextCollectDate(DateTime nextCollectDate)
        {
            gameData.nextCollectDate = nextCollectDate;
            gameData.save();
        }

        public void setNextCollectCoinStoreDate(DateTime nextCollectDate)
        {
            gameData.nextCoinStoreCollectDate = nextCollectDate;
            gameData.save();
        }

        public void setLastPlayedDate(DateTime lastPlayedDate)
        {
            gameData.lastPlayedDate = lastPlayedDate;
            gameData.save();
        }

        public void setConcurrentDaysPlayed(int concurrentDaysPlayed)
        {
            gameData.concurrentDaysPlayed = concurrentDaysPlayed;
            gameData.save();
        }

        public void setNumberOfFacebookFriends(int numOfFBFriends)
        {
            gameData.numOfFacebookFriends = numOfFBFriends;
            gameData.save();
        }
    
        public long getBalance()
        {
            return gameData.balance;
        }
        
        public long getPremiumBalance()
        {
            return gameData.premiumBalance;
        }
        
        public int getLevel()
        {
            return gameData.level;
        }
        
        /// <summary>
        /// levels is added as given, with no upper bound; levelUp calls this with 1.
        /// </summary>
        public void addLevel(int levels)
        {
            gameData.level += levels;
            gameData.save();
        }

        public int getLastBetIndex()
        {
            return gameData.lastBet;
        }

        public int getLastPremiumBetIndex ()
        {
            return gameData.lastPremiumBet;
        }
        
        public void setLastBetIndex(int lastBetIndex)
        {
            gameData.lastBet = lastBetIndex;
            gameData.save();
        }

        public void setLastPremiumBetIndex(int lastBetIndex)
        {
            gameData.lastPremiumBet = lastBetIndex;
            gameData.save();
        }

        public long getScore()
        {
            return gameData.score;
        }
        
        /// <summary>
        /// Read-only here; nothing in Player changes gameData.jackpot.
        /// </summary>
        public long Jackpot
        {
            get { return gameData.jackpot; }
        }

        public bool hasSeenBonus()
        {
            return gameData.hasSeenBonus;
        }

        public void setHasSeenBonus(bool hasSeenBonus)
        {
            gameData.hasSeenBonus = hasSeenBonus;
            gameData.save();
        }

        /// <summary>
        /// Grants at most one level per call, and only once score has reached the needed amount.
        /// Score is reset to 0 and any excess is discarded: with 1000 needed and a score of 1200,
        /// the level rises by one and score becomes 0, not 200. Setting score does not save by
        /// itself; the save inside addLevel persists both changes.
        /// </summary>
        public void levelUp()
        {
            double needed = LevelComponent.getLevelUpNeededScore(getLevel());
            if (needed <= getScore())
            {
                gameData.score = 0;
                this.addLevel(1);
            }
        }

        public string getDeviceId()
        {
            return gameData.deviceId;
        }

        /// <summary>
        /// The Facebook setters only change facebookData; unlike the GameData setters, no save call
        /// follows.
        /// </summary>
        public void setFacebookID(string fbid)
        {
            facebookData.fbid = fbid;
        }

        public string getFacebookID()
        {
            return facebookData.fbid;
        }

        public bool didConnectToFB()
        {
            return facebookData.didConnectToFB;
        }

        public void setDidConnectToFB(bool didConnectToFB)
        {
            facebookData.didConnectToFB = didConnectToFB;
        }

        /// <summary>
        /// Separate from didConnectToFB: this flag lives in GameData and is saved, while the other
        /// lives in FacebookData.
        /// </summary>
        public bool isConnectedToFB ()
        {
            return gameData.isConnectedToFacebook;
        }

        public void setIsConnectedToFB (bool state)
        {
            gameData.isConnectedToFacebook = state;
            gameData.save ();
        }

        /// <summary>
        /// Reloads GameData and FacebookData only; quick-hit, progressive, trail and lobby data are
        /// not reread here.
        /// </summary>
        public void load()
        {
            gameData.load();
            facebookData.Load();
        }

        public void loadFacebookData()
        {
            facebookData.Load();
        }

        /// <summary>
        /// Each call adds one and saves immediately.
        /// </summary>
        public void increaseEventCounter()
        {
            gameData.eventsCounter++;
            gameData.save();
        }

        public long getEventCounter()
        {
            return gameData.eventsCounter;
        }

	    public string getLastPlayedVersion()
	    {
		    return gameData.lastPlayedAppVersion;
	    }

	    /// <summary>
	    /// Records GameConfig.data.APP_VERSION as the last played version and saves it, so
	    /// getLastPlayedVersion returns it afterwards.
	    /// </summary>
	    public void updateLastPlayedVersion()
	    {
		    gameData.lastPlayedAppVersion = GameConfig.data.APP_VERSION;
		    gameData.save();
	    }

        public void setNotificationState(bool notificationState)
        {
            gameData.isNotificationOn = notificationState;
            gameData.save();
        }

        public void setDailyBonusData(string dailyBonusData)
        {
            gameData.dailyBonusData = dailyBonusData;
            gameData.save();
        }

        public bool getNotificationState()
        {
            return gameData.isNotificationOn;
        }

        /// <summary>
        /// Clamped to 0..1 before saving: 1.5 is stored as 1 and -0.2 as 0.
        /// </summary>
        public float musicVolume
        {
            get
            {
                return gameData.musicVolume;
            }

            set
            {
                gameData.musicVolume = Mathf.Clamp01 (value);
                gameData.save();
            }
        }

        /// <summary>
        /// These flag properties read GameData directly and save on every assignment, even when the
        /// value does not change.
        /// </summary>
        public bool minimizeLevelUpScreen
        {
            get
            {
                return gameData.minimizeLevelUpScreen;
            }

            set
            {
                gameData.minimizeLevelUpScreen = value;
                gameData.save();
            }
        }

        public bool minimizeStageUnlockScreen
        {
            get
            {
                return gameData.minimizeStageUnlockScreen;
            }

            set
            {
                gameData.minimizeStageUnlockScreen = value;
                gameData.save();
            }
        }

        public bool seenCollectIndic
        {
            get
            {
                return gameData.seenCollectIndiciation;
            }

            set
            {
                gameData.seenCollectIndiciation = value;
                gameData.save();
            }
        }

        public bool hasTakenCoinStoreBonus
        {
            get
            {
                return gameData.hasTakenCoinStoreBonus;
            }

            set
            {
                gameData.hasTakenCoinStoreBonus = value;
                gameData.save();
            }
        }

        /// <summary>
        /// Clamped to 0..1 in the same way as musicVolume.
        /// </summary>
        public float soundEffectVolume
        {
            get
            {
                return gameData.soundEffectVolume;
            }
            
            set
            {
                gameData.soundEffectVolume = Mathf.Clamp01(value);
                gameData.save();
            }
        }

        public bool seenPremiumCoinsMachineIndication
        {
            get
            {
                return gameData.seenPremiumMachineIndication;
            }
            
            set
            {
                gameData.seenPremiumMachineIndication = value;
                gameData.save();
            }
        }

        public bool seenPremiumCoinsSpinIndication
        {
            get
            {
                return gameData.seenPremiumCoinsSpinIndication;
            }

            set
            {
                gameData.seenPremiumCoinsSpinIndication = value;
                gameData.save();
            }
        }

        public bool showMachinePreviewScreen
        {
            get
            {
                return gameData.showMachinePreviewScreen;
            }

            set
            {
                gameData.showMachinePreviewScreen = value;
                gameData.save();
            }
        }

        public bool quickSpinSelected
        {
            get
            {
                return gameData.quickSpinSelected;
            }

            set 
            {
                gameData.quickSpinSelected = value;
                gameData.save();
            }
        }

        /// <summary>
        /// Checked and cleared by saveDirty together with progressiveJackpotData.isDirty.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Flushes PlayerPreferencesWriter once if either flag is set, then clears both flags
        /// whether or not a flush happened. Progressive jackpot writes, which only set their dirty
        /// flag, reach storage here.
        /// </summary>
        public void saveDirty()
        {
            if (isDirty || progressiveJackpotData.isDirty)
            {
                    PlayerPreferencesWriter.Save();
            }
            isDirty = false;
            progressiveJackpotData.isDirty = false;
        }

        public bool hasSeenTierSystemTutorial()
        {
            return this.gameData.hasSeenTierSystemTutorial;
        }

        /// <summary>
        /// One-way: no method here sets the flag back to false.
        /// </summary>
        public void setSeenTierSystemTutorial()
        {
            this.gameData.hasSeenTierSystemTutorial = true;
            this.gameData.save();
        }
    }
}
