using System;

namespace MelriRia {
	/// <summary>
	/// Read-only wrapper for child spin services. Writes to balance, premium balance, score and
	/// level are dropped, while reads and all other setters go through to the wrapped player.
	/// </summary>
	public class SealedPlayer : IPlayer {
		public IPlayer player;

		public SealedPlayer( IPlayer playerToSeal ) {
			player = playerToSeal;
		}

		/// <summary>
		/// Declared only to satisfy IPlayer. It is never raised here, so subscribe to the wrapped
		/// player for balance changes.
		/// </summary>
		public event System.Action onBalanceChanged;

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Intentionally empty, so that a child's debits and credits never reach the real balance.
		/// The composite applies the totals itself.
		/// </summary>
		public void addBalance( long change ){ }
        public void addPremiumBalance( long change ) { }
        /// <summary>
        /// Score and levels are also applied only by the owner, which keeps level-up detection in
        /// one place.
        /// </summary>
        public void addScore( long change ) { }
		public void addLevel( int level ){ }
		public void levelUp(){ }
		/// <summary>
		/// Reads pass straight through, so children see the real and current balance and state.
		/// </summary>
		public bool canBet( long bet ){ return player.canBet( bet ); }
		public DateTime getNextCollectDate(){ return player.getNextCollectDate(); }
		public DateTime getNextCoinStoreCollectDate() { return player.getNextCoinStoreCollectDate(); }
		/// <summary>
		/// Non-balance setters are forwarded, so children can still change these values on the real
		/// player.
		/// </summary>
		public void setNextCollectDate( DateTime nextCollectDate ) { player.setNextCollectDate( nextCollectDate ); }

        public bool getBalanceTierSystemState() { return player.getBalanceTierSystemState(); }
        public void setBalanceTierSystemState( bool state ) { player.setBalanceTierSystemState( state ); }
        public float getBalanceTierSystemPremiumPercentage() { return player.getBalanceTierSystemPremiumPercentage(); }
        public void setBalanceTierSystemPremiumPercentage( float premiumPercentage ) { player.setBalanceTierSystemPremiumPercentage( premiumPercentage ); }

        public long getBalance(){ return player.getBalance(); }
        public long getPremiumBalance() { return player.getPremiumBalance(); }
        public int getLevel(){ return player.getLevel(); }
		public int getLastBetIndex(){ return player.getLastBetIndex(); }
		public DateTime getLastPlayedDate(){ return player.getLastPlayedDate(); }
		public void setLastPlayedDate(DateTime lastPlayedDate){ player.setLastPlayedDate(lastPlayedDate); }
		public int getConcurrentDaysPlayed(){ return player.getConcurrentDaysPlayed(); }
		public void setConcurrentDaysPlayed( int concurrentDaysPlayed ) { player.setConcurrentDaysPlayed( concurrentDaysPlayed ); }
		public void setLastBetIndex( int lastBetIndex ){ player.setLastBetIndex( lastBetIndex ); }
		public long getScore(){ return player.getScore(); }
		public string getDeviceId(){ return player.getDeviceId(); }
		public bool hasSeenBonus(){ return player.hasSeenBonus(); }
		public void setHasSeenBonus( bool hasSeenBonus ){ player.setHasSeenBonus( hasSeenBonus ); }
		public void increaseEventCounter(){ player.increaseEventCounter(); }
		public long getEventCounter(){ return player.getEventCounter(); }
		public string getDailyBonusData(){ return player.getDailyBonusData(); }
		public string getFacebookID(){ return player.getFacebookID(); }
		public string getLastPlayedVersion(){ return player.getLastPlayedVersion(); }
		public void setBronzeProgressiveJackpot( string machineTag, long newJackpotValue ){ player.setBronzeProgressiveJackpot( machineTag, newJackpotValue ); }
		public void setSilverProgressiveJackpot( string machineTag, long newJackpotValue ){ player.setSilverProgressiveJackpot( machineTag, newJackpotValue ); }
		public void setGoldProgressiveJackpot( string machineTag, long newJackpotValue ){ player.setGoldProgressiveJackpot( machineTag, newJackpotValue ); }
		public void setDailyBonusData( string dailyBonusData ){ player.setDailyBonusData( dailyBonusData ); }
		public long getBronzeJackpot( string machineTag ){ return player.getBronzeJackpot( machineTag ); }
		public long getSilverJackpot( string machineTag ){ return player.getSilverJackpot( machineTag ); }
		public long getGoldJackpot( string machineTag ){ return player.getGoldJackpot( machineTag ); }
		public void setQuickHitJackpot( eJackpotType jackpotType, string machineTag, long newJackpotValue ) { player.setQuickHitJackpot( jackpotType, machineTag, newJackpotValue ); }
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets a value indicating whether show machine preview screen.
		/// </summary>
		/// <value><c>true</c> if show machine preview screen; otherwise, <c>false</c>.</value>
		public bool showMachinePreviewScreen {
			get { return player.showMachinePreviewScreen; }
			set { player.showMachinePreviewScreen = value; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets a value indicating whether quick spin selected.
		/// </summary>
		/// <value><c>true</c> if quick spin selected; otherwise, <c>false</c>.</value>
		public bool quickSpinSelected {
			get { return player.quickSpinSelected; }
			set { player.quickSpinSelected = value; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot three.
		/// </summary>
		/// <value>The quick hit jackpot three.</value>
		public long quickHitJackpotThree {
			get { return player.quickHitJackpotThree; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot four.
		/// </summary>
		/// <value>The quick hit jackpot four.</value>
		public long quickHitJackpotFour {
			get { return player.quickHitJackpotFour; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot five.
		/// </summary>
		/// <value>The quick hit jackpot five.</value>
		public long quickHitJackpotFive {
			get { return player.quickHitJackpotFive; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot six.
		/// </summary>
		/// <value>The quick hit jackpot six.</value>
		public long quickHitJackpotSix {
			get { return player.quickHitJackpotSix; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot seven.
		/// </summary>
		/// <value>The quick hit jackpot seven.</value>
		public long quickHitJackpotSeven {
			get { return player.quickHitJackpotSeven; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot eight.
		/// </summary>
		/// <value>The quick hit jackpot eight.</value>
		public long quickHitJackpotEight {
			get { return player.quickHitJackpotEight; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the quick hit jackpot nine.
		/// </summary>
		/// <value>The quick hit jackpot nine.</value>
		public long quickHitJackpotNine {
			get { return player.quickHitJackpotNine; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets the sound effect volume.
		/// </summary>
		/// <value>The sound effect volume.</value>
		public float soundEffectVolume {
			get { return player.soundEffectVolume; }
			set { player.soundEffectVolume = value; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets the music volume.
		/// </summary>
		/// <value>The music volume.</value>
		public float musicVolume {
			get { return player.musicVolume; }
			set { player.musicVolume = value; }
		}
		#endregion

        #region implemented abstract members of IPlayer
        /// <summary>
        /// Gets or sets a value indicating whether seen Collect alert.
        /// </summary>
        /// <value><c>true</c> if seen Collect alert; otherwise, <c>false</c>.</value>
        public bool seenCollectIndic {
		  get { return player.seenCollectIndic; }
		  set { player.seenCollectIndic = value; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets the trail data.
		/// </summary>
		/// <value>The trail data.</value>
		public TrailData trailData {
			get { return player.trailData; }
		}
		#endregion

        public long Jackpot
        {
            get { return player.Jackpot; }
        }

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets a value indicating whether minimize level up screen.
		/// </summary>
		/// <value><c>true</c> if minimize level up screen; otherwise, <c>false</c>.</value>
		public bool minimizeLevelUpScreen {
			get { return player.minimizeLevelUpScreen; }
			set { player.minimizeLevelUpScreen = value; }
		}
		#endregion

		#region implemented abstract members of IPlayer
		/// <summary>
		/// Gets or sets a value indicating whether minimize stage unlock screen.
		/// </summary>
		/// <value><c>true</c> if minimize stage unlock screen; otherwise, <c>false</c>.</value>
		public bool minimizeStageUnlockScreen {
			get { return player.minimizeStageUnlockScreen; }
			set { player.minimizeStageUnlockScreen = value; }
		}
		#endregion

        #region implemented abstract members of IPlayer
        public int getBalanceTier() { return player.getBalanceTier(); }
        public float getTierPremiumCurrencyAccumulated() { return player.getTierPremiumCurrencyAccumulated(); }

        public void setTierStateForNextSession( bool state ) { player.setTierStateForNextSession( state ); }
        public void setBalanceTierSystemPremiumPercentageNextSession( float percentage ) { player.setBalanceTierSystemPremiumPercentageNextSession( percentage ); }
        #endregion
    }
}
