/*
 * Player state covering regular and premium balances, level, score, collect and play dates, the
 * last bet index, concurrent days, bonus and tier settings, per-machine jackpots, audio volumes
 * and screen preferences. Balances and score change through add methods that take a long.
 */
namespace MelriRia
{
	public interface IPlayer
	{
		void addBalance(long change);
		void addPremiumBalance(long change);
		void addLevel(int level);
		void addScore(long change);
		bool canBet(long bet);
		System.DateTime getNextCollectDate();
		System.DateTime getNextCoinStoreCollectDate();
		void setNextCollectDate(System.DateTime nextCollectDate);
		long getBalance();
		long getPremiumBalance();
		int getLevel();
		int getLastBetIndex();
		System.DateTime getLastPlayedDate();
		void setLastPlayedDate(System.DateTime lastPlayedDate);
		int getConcurrentDaysPlayed();
		void setConcurrentDaysPlayed(int concurrentDaysPlayed);
		void setLastBetIndex(int lastBetIndex);
		long getScore();
		void levelUp();
		string getDeviceId();
		bool hasSeenBonus();
		void setHasSeenBonus(bool hasSeenBonus);
		void increaseEventCounter();
		long getEventCounter();
		string getDailyBonusData();
		/// <summary>
		/// The tier system has current-session state and a premium percentage with getters and
		/// setters, plus separate setters that apply to the next session.
		/// </summary>
		bool getBalanceTierSystemState();
		void setBalanceTierSystemState(bool state);
		float getBalanceTierSystemPremiumPercentage();
		void setBalanceTierSystemPremiumPercentage(float premiumPercentage);
		int getBalanceTier();
		string getFacebookID();
		string getLastPlayedVersion();
		/// <summary>
		/// Bronze, silver and gold jackpots are each set and read by machine tag.
		/// </summary>
		void setBronzeProgressiveJackpot(string machineTag, long newJackpotValue);
		void setSilverProgressiveJackpot(string machineTag, long newJackpotValue);
		void setGoldProgressiveJackpot(string machineTag, long newJackpotValue);
		void setDailyBonusData(string dailyBonusData);
		long getBronzeJackpot(string machineTag);
		long getSilverJackpot(string machineTag);
		long getGoldJackpot(string machineTag);
		bool showMachinePreviewScreen { get; set; }
		bool quickSpinSelected { get; set; }
		float getTierPremiumCurrencyAccumulated();
		void setTierStateForNextSession(bool state);
		void setBalanceTierSystemPremiumPercentageNextSession(float percentage);
		/// <summary>
		/// Quick hit jackpots are set by jackpot type and machine tag but read back through seven
		/// read-only properties, three to nine, that take no tag.
		/// </summary>
		void setQuickHitJackpot(eJackpotType jackpotType, string machineTag, long newJackpotValue);
		long quickHitJackpotThree { get; }
		long quickHitJackpotFour { get; }
		long quickHitJackpotFive { get; }
		long quickHitJackpotSix { get; }
		long quickHitJackpotSeven { get; }
		long quickHitJackpotEight { get; }
		long quickHitJackpotNine { get; }
		float soundEffectVolume { get; set; }
		float musicVolume { get; set; }
		bool minimizeLevelUpScreen { get; set; }
		bool minimizeStageUnlockScreen { get; set; }
		bool seenCollectIndic { get; set; }
		TrailData trailData { get; }
		event System.Action onBalanceChanged;
		long Jackpot { get; }
	}
}
