/*
 * Runs the lobby stage. It wires lobby GUI events to handlers that open stores, promotions,
 * settings, contact and preview screens, credit rewards to the player and refresh the balance
 * display. Machines start through a StageOpener built in Awake, which downloads their bundles and
 * calls back into openStage. Awake must run before setPlayer, which must run before Start, because
 * each step reads what the previous one set. Overlapping modal screens wait in a queue and are
 * shown one at a time, while openWindows tracks open windows so that a finished download only
 * enters a stage when none are open. Each machine's lock state is recomputed from race machines,
 * featured lists, stored unlock flags and the player's balance and level.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace MelriRia
{

    /// <summary>
    /// Awake fetches LobbyStageSettings with GetComponent and dereferences it right away, so the
    /// attribute makes Unity add that component wherever this one is attached.
    /// </summary>
    [RequireComponent(typeof(LobbyStageSettings))]
    public class Lobby : AbstractStage
    {
        /// <summary>
        /// Set only by setPlayer. Start, setupTrail, setupRace and almost every reward handler
        /// dereference it, so setPlayer has to be called before Start runs.
        /// </summary>
        protected Player player;

        /// <summary>
        /// Prefix of the player-preference key that isStageLocked checks. For a stage named X the
        /// key is "UnlockedStage" + "X", and a stored value of "yes" counts as unlocked.
        /// </summary>
        public static readonly string STAGE_UNLOCKED_STRING = "UnlockedStage";
        public static readonly string FEATURED_MACHINE_STRING = "FeaturedMachine";
        /// <summary>
        /// Built in Awake with five callbacks from this class, in order: download completed,
        /// download started, progress, open stage, and the should-open predicate. OnDisable and
        /// OnDestroy both call its Unsubscribe.
        /// </summary>
        protected StageOpener m_stageOpener;
        public AbstractLobbyGUI lobbyGUI;
        /// <summary>
        /// Raised when LoadingManager reports that its loading animation has finished. setupTrail
        /// also chains the trail manager's handler onto it.
        /// </summary>
        public System.Action onLoadingAnimationComplete;
        protected LobbyStageSettings lobbyStageSettings;
        /// <summary>
        /// Becomes true once startStage has handed a stage to the opener. After that, further
        /// machine taps or preview confirmations on this lobby instance start nothing.
        /// </summary>
        private bool enteredStage = false;
        /// <summary>
        /// Only matters for downloads that are not local: shouldOpenStageAfterDownload requires it
        /// to be true, together with no open windows and the GUI's approval.
        /// </summary>
        public bool shouldEnterStageAfterDownload = true;

        public AudioClip LobbyMusic;

        /// <summary>
        /// Keys stored in openWindows while the matching window is up. Each is added when its
        /// screen shows and removed by that screen's close callback.
        /// </summary>
        public const string INTERSTITIAL_WINDOW_OPEN_STRING = "InterstitialWindowOpen";
        public const string SETTINGS_WINDOW_OPEN_STRING = "SettingsWindowOpen";
        public const string SALE_PROMO_OPEN_STRING = "SalePromoOpen";
        public const string COIN_STORE_OPEN_STRING = "CoinStoreOpen";
        public const string MORE_GAMES_WINDOW_OPEN_STRING = "MoreGamesOpen";
        public const string PROMOTION_OPEN_STRING = "PromotionOpen";

        private float jackpotTickCounter = 0.0F;

        /// <summary>
        /// A plain list, not a set, so a key can appear more than once, and Remove drops only one
        /// occurrence. Its Count being zero is one condition for entering a stage automatically
        /// after a download.
        /// </summary>
        List<string> openWindows = new List<string>();

        /// <summary>
        /// Text placed in the competition timer label when there is no active race value to show.
        /// </summary>
        private const string RACE_NO_ACTIVE_RACE = "No Active Race";
        private const string RACE_NO_CONNECTION = "No Connection";
        private const string RACE_CONNECTING = "Connecting";
        /// <summary>
        /// Created in setupRace when the lobby has a race. startStage stores it as pending data for
        /// the stage being entered, and it is also handed to the inbox service.
        /// </summary>
        private RaceStageData raceStageData;
        private RaceManager raceManager;

        /// <summary>
        /// Base address for the fan page. onFanPagePress appends the device id and app id as query
        /// parameters.
        /// </summary>
        private const string LANVIREL_URL_ADDRESS = "https://fanpage-service.example/getfanpage.php";

        /// <summary>
        /// FIFO of modal screens. The head is the screen currently shown, or the one about to be
        /// shown, and it stays in the queue until its Launch completion runs. That completion
        /// dequeues it and shows the next one.
        /// </summary>
        Queue<ScreenLauncher> pauseScreenLaunchers = new Queue<ScreenLauncher>();

        public enum eFavoriteMachineAction
        {
            AddedMachineToFavorites,
            RemovedMachineFromFavorites,
        }

        /// <summary>
        /// Stage name recorded by startStage. onDownloadCompleted passes it on so that bundles of
        /// the stage being entered are not unloaded when another download finishes.
        /// </summary>
        private string m_CurrentLoadingStage;

        private Timer raceTime;
        /// <summary>
        /// Snapshot of the race machine names last pushed to the GUI. onRaceInfoPollingSuccess
        /// compares against it to tell whether the set changed.
        /// </summary>
        private string[] activeLobbyRaceMachines;
        /// <summary>
        /// Leaderboard object created on the first competition info press. OnApplicationPause
        /// destroys it, and Unity's null comparison then treats the field as null, so the next
        /// press builds a new one.
        /// </summary>
        private GameObject raceLeaderboard;
        /// <summary>
        /// Set when the app resumes and a manual race poll is sent. While it is true, competition
        /// info presses and timer ticks are ignored. It is cleared by the next successful poll or
        /// by a no-race response.
        /// </summary>
        private bool shouldRegenerateBoardOnNextPoll = false;

        /// <summary>
        /// World position of the coin store's collect button, captured in tryOpenCoinStore so the
        /// coin animation can start from it after a store collect.
        /// </summary>
        private Vector3 coinStoreCollectButtonPosition;
        /// <summary>
        /// Object carrying the open coin store's CoinStoreCollectComponent. It is kept so that
        /// collect-state changes can be pushed into a store that is already showing.
        /// </summary>
        private GameObject coinStoreCollectComponentObject;
        /// <summary>
        /// Holder key used with HoldLoadedBundle and ReleaseLoadedBundle, so the preview screen can
        /// keep the machine's bundle held until it is dismissed or played.
        /// </summary>
        private static readonly string PREVIEW_SCREEN_HOLDER_KEY = "previewscreen";
        private ITrailManager m_trailManager = null;
        private ILobbyExtension m_LobbyExtension;
        private ITabProvider tabProvider;

        /// <summary>
        /// Runs before setPlayer and Start. It resolves the settings component and the optional
        /// lobby extension, both of which setPlayer then reads.
        /// </summary>
        protected void Awake()
        {
            lobbyStageSettings = this.GetComponent<LobbyStageSettings>();
            // Removed in OnDestroy. The handler only forwards to onLoadingAnimationComplete, so
            // anything added to that field later still gets called.
            LoadingManager.sharedManager().onLoadingAnimationComplete += onLobbyLoadingAnimationComplete;
            // Null when no component on this object implements ILobbyExtension. setPlayer checks
            // for that; the inbox promotion callback reads it directly.
            m_LobbyExtension = this.GetComponent(typeof(ILobbyExtension)) as ILobbyExtension;

            lobbyGUI.LobbyTag = lobbyStageSettings.lobbyTag;

            // The opener calls back through these delegates, so download progress, completion and
            // the final open all come back into this class's handlers.
            m_stageOpener = new StageOpener(onDownloadCompleted, onStageDownloadStarted, onDownloadProgressChange, openStage, shouldOpenStageAfterDownload);
        }

        /// <summary>
        /// Inbox purchases reuse the single-pack crediting path with placement "INBOX". Afterwards
        /// only the currencies the pack actually contains get a fly-out animation from the tapped
        /// position.
        /// </summary>
        void onInboxPurchase(CoinPackData pack, string reciept, string saleId, Vector3 shootAnimationStartPosition)
        {
            onPurchaseSinglePackScreen(pack, reciept, "INBOX", saleId);

            if (pack.totalDiamonds > 0)
            {
                lobbyGUI.shootPremiumCoinsAnimationFromPosition(shootAnimationStartPosition);
            }

            if (pack.totalCoins > 0)
            {
                lobbyGUI.shootCoinsAnimationFromPosition(shootAnimationStartPosition);
            }
        }

        // Use this for initialization
        protected void Start()
        {
            // The order matters. setupTrail uses the player and the opener, and setupRace creates
            // the raceManager that the tab provider receives a few lines below.
            setupTrail();
            setupRace();
            SetupUnirate();
            // Subscribed only when the inbox service is configured. OnDestroy unsubscribes only if
            // the service is still alive.
            if (GameConfig.data.HAS_INBOX_SERVICE)
            {
                InboxService.instance.onPurchase += onInboxPurchase;
            }

            // The Panda lobby lists its machines by tab, through its tab provider.
            if (lobbyGUI is PandaSlotsLobbyGUI && GetComponent(typeof(ITabProvider)) == null) gameObject.AddComponent<PandaSlotsTabProvider>();
            // Null means the lobby has no tabs. Favorites, recent machines and tab analytics are
            // then skipped throughout the class.
            tabProvider = GetComponent(typeof(ITabProvider)) as ITabProvider;
            if (tabProvider != null)
            {
                tabProvider.setupTabProvider(raceManager, player.lobbyPlayerPrefrenceData);

                // This version check runs before updateLastPlayedVersion further down in Start, so
                // the tab provider and the what's-new check both see the same version change.
                if (!player.getLastPlayedVersion().Equals(GameConfig.data.APP_VERSION))
                {
                    tabProvider.overridePrefsPopularMachines();
                }

                // POPULAR_TAB_LOADED is reported right away with the current lists, and again when
                // the fetch succeeds or fails. A successful fetch also refreshes the tab GUI
                // before reporting.
                tabProvider.fetchPopularMachines(player, () =>
                {
                    lobbyGUI.onTabFetchingRequestComplete();
                    ReportPopularTab();
                }, () => {
                    ReportPopularTab();
                });
                ReportPopularTab();
                lobbyGUI.initializeTabGui(tabProvider, raceManager);
            }

            // Enabled here and switched off again in OnDisable.
            AppSettingsManager.Instance.ShouldUpdate = true;
            AppSettingsManager.Instance.getModifiersFromServer(player);

            lobbyGUI.OnMachinePress += this.onMachinePress;
            lobbyGUI.OnMachineFavoritePress += onMachineFavoritePress;

            lobbyGUI.OnOpenStore += this.onOpenCoinStore;
            lobbyGUI.OnOpenPremiumStore += this.OnOpenPremiumStore;
            if (lobbyStageSettings.hasFacebookConnect)
            {
                lobbyGUI.OnFacebookPress += this.OnFacebookInsenativePress;
            }
            lobbyGUI.OnCompetitionInfoPress += onCompetitionInfoPressed;
            // Any balance change recomputes every machine's lock, because requiredBalance is one
            // of the unlock conditions.
            player.onBalanceChanged += updateLocksState;

            // A player who has already connected gets no connect incentive button.
            if (player.didConnectToFB() == true)
            {
                lobbyGUI.SetActiveFacebookConnectIncenative(false);
            }

            // The collect events are subscribed only for configurations that have a lobby.
            // OnDestroy removes them under the same condition.
            if (GameConfig.data.HAS_LOBBY == true)
            {
                AppEnvironment.instance.onCollectChange += collectChange;
                AppEnvironment.instance.onCoinStoreCollectChange += onCoinStoreCollectChange;
            }
            // Subscriptions for interstitials, sale promos and promotions. They are removed in
            // both OnDisable and OnDestroy.
            AdManager.instance.onInterstitialShow += OnInterstitalShwon;
            AdManager.instance.onInterstitialClosed += OnInterstitialClosed;
            AdManager.instance.onShowNetworkInterstital += onShowNetworkInterstital;
            AdManager.instance.onSalePromoDisplay += onSalePromoDisplay;
            AdManager.instance.onShowPromotion += onShowPromotion;

            if (lobbyStageSettings.loadsBannersFromServer)
            {
                LobbyBannersHandler.getBannersPath(player);
            }

            // showDailyBonus decides from the stored play-streak data whether a bonus screen is
            // queued on this entry.
            if (lobbyStageSettings.hasDailyBonus)
            {
                showDailyBonus();
            }

            lobbyGUI.OnCollectPress += collectPressed;
            lobbyGUI.OnSettingsPress += onSettingsPress;
            lobbyGUI.OnContactUsPress += onContactUsPress;
            lobbyGUI.OnFanPageClick += onFanPagePress;
            lobbyGUI.OnMoreGamesPress += moreGamesPressed;
            lobbyGUI.OnChapterReplace += onChapterReplace;
            AppEnvironment.instance.subscribeToSpecialGift(onSpecialGift);
            AppEnvironment.instance.onSyncedFromServer += OnSyncFromServer;

            LoadingManager.sharedManager().setResourceRequestTag(lobbyStageSettings.lobbyTag);

            // If a stage's bundles are still downloading when the lobby is rebuilt, its machine
            // tile is marked as loading again.
            foreach (StageRequirements requirement in GameConfig.data.STAGES_REQUIREMENTS)
            {
                string stageName = requirement.stageName;
                bool loading = AssetBundleManager.instance.isStageCurrentlyLoading(getRequirementsForStage(stageName));
                lobbyGUI.setStageDownloadStatus(stageName, loading);
            }

            if (LobbyMusic != null)
            {
                SoundManager.sharedManager().crossInBackgroundMusic(LobbyMusic);
            }

            AppEnvironment.instance.initiateCollectUpdate();
            AppEnvironment.instance.onStageReplace += onStageReplace;
            // The what's-new screen appears once per app version. Storing the version afterwards
            // means the next launch on the same version skips it.
            if(!player.getLastPlayedVersion().Equals(GameConfig.data.APP_VERSION))
            {
                if(lobbyStageSettings.hasWhatsNewScreen)
                {
                    displayWhatsNewScreen();
                }
                player.updateLastPlayedVersion();
            }
            // setupRaceGui already recomputes locks on every path. The following updateLocksState
            // runs the full lock pass once more.
            setupRaceGui(RACE_CONNECTING);
            updateLocksState();

            if(lobbyStageSettings.hasBonusCollectIndication)
            {
                // The collect hint is shown only until the player first collects (collectPressed
                // sets seenCollectIndic) and only while a collect is available.
                if(!player.seenCollectIndic && AppEnvironment.instance.canCollect())
                {
                    lobbyGUI.showBonusCollectIndiciation(lobbyStageSettings.lobbyTag);
                }
            }
            // Ends the ad transition started when a stage was entered, then asks for the promotion
            // tied to the lobby-opened placement.
            AdManager.instance.endTransition();  
            AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);

            if (stageData != null)
            {
                if (stageData.getStageDataType() == eStageDataType.USER_GIFT)
                {
                    UserGift userGift = (UserGift)stageData;
                }
            }

            // Updates for featured machines arrive through the success event. A timeout recomputes
            // every lock, and if unlocked lists are already cached they are applied right away
            // instead of waiting for the server.
            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                AppEnvironment.instance.featuredMachineManager.onGetFeaturedMachinesSuccess += onFeaturedMachineUpdated;
                AppEnvironment.instance.featuredMachineManager.onMachineTimeOut += updateLocksState;
                AppEnvironment.instance.featuredMachineManager.getFeaturedMachineFromServer(player);
                if (AppEnvironment.instance.featuredMachineManager.unlockedMachines != null) {
                    onFeaturedMachineUpdated();
                }
            }
        }

        /// <summary>
        /// Builds one analytics parameter per tab, holding that tab's machine names joined by
        /// commas; for example, a favorites list of A and B becomes "A,B". It dereferences
        /// tabProvider, and it is only called inside Start's tabProvider branch.
        /// </summary>
        private void ReportPopularTab()
        {
            Dictionary<string, string> parametersDic = new Dictionary<string, string>();
            parametersDic.Add("all_tab", string.Join(",",tabProvider.getMachinesListForTab(eTabType.ALL).ToArray()));
            parametersDic.Add("favorites_tab", string.Join(",", tabProvider.getMachinesListForTab(eTabType.FAVORITES).ToArray()));
            parametersDic.Add("popular_tab", string.Join(",", tabProvider.getMachinesListForTab(eTabType.POPULAR).ToArray()));
            parametersDic.Add("race_tab", string.Join(",", tabProvider.getMachinesListForTab(eTabType.RACE).ToArray()));
            parametersDic.Add("recent_tab", string.Join(",", tabProvider.getMachinesListForTab(eTabType.RECENT).ToArray()));
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("POPULAR_TAB_LOADED", parametersDic);
        }

        /// <summary>
        /// Enqueues the launcher and starts it only when the queue goes from empty to one entry.
        /// Otherwise it waits: with a daily bonus already queued, a what's-new screen sits at count
        /// two until the bonus screen's completion dequeues it and calls onPauseSpot.
        /// </summary>
        private void addPauseLauncherWithPrefab(GameObject prefab, Action<Screen> launchAction)
        {
            ScreenLauncher launcher = new ScreenLauncher(prefab, launchAction);
            pauseScreenLaunchers.Enqueue(launcher);
            if (1 == pauseScreenLaunchers.Count)
            {
                onPauseSpot();
            }
        }

        /// <summary>
        /// Same queuing as addPauseLauncherWithPrefab, except the launcher loads its prefab by name
        /// under the lobby tag. It returns the launcher so callers can attach
        /// onScreenLauncherClose.
        /// </summary>
        private ScreenLauncher addPauseLauncher(string prefabName, Action<Screen> launchAction)
        {
            ScreenLauncher launcher = new ScreenLauncher(prefabName, lobbyStageSettings.lobbyTag, launchAction);
            pauseScreenLaunchers.Enqueue(launcher);
            if (1 == pauseScreenLaunchers.Count)
            {
                onPauseSpot();
            }
            return launcher;
        }

        /// <summary>
        /// Shows the queue head unless it has already been launched, which keeps a re-entrant call
        /// from opening the same screen twice. When the app is closing nothing launches, and the
        /// queue stays as it is.
        /// </summary>
        void onPauseSpot()
        {
            if (!AppEnvironment.instance.isClosing && 0 < pauseScreenLaunchers.Count)
            {
                ScreenLauncher screenLauncher = pauseScreenLaunchers.Peek();
                if (!screenLauncher.wasLaunched)
                {
                    // The completion dequeues the finished screen and then calls this method
                    // again, which is how each queued screen gets its turn.
                    screenLauncher.Launch(() =>
                    {
                        pauseScreenLaunchers.Dequeue();
                        onPauseSpot();
                    });
                }
            }
        }

        /// <summary>
        /// Forwards LoadingManager's completion to the public delegate. It is null-checked because
        /// nothing may have subscribed.
        /// </summary>
        private void onLobbyLoadingAnimationComplete()
        {
            if (onLoadingAnimationComplete != null)
            {
                onLoadingAnimationComplete();
            }
        }

        /// <summary>
        /// Keeps a day streak and queues the bonus screen. With a count of zero the streak starts
        /// at 1. If the last play was yesterday it goes up by one, for example 3 becomes 4. If the
        /// last play was before yesterday it resets to 1. If the last play was today, nothing is
        /// queued, so the bonus appears once per calendar day.
        /// </summary>
        private void showDailyBonus()
        {
            bool playedYesterday;
            DateTime lastPlayedDate = player.getLastPlayedDate();

            // Only the Date parts are compared, so the time of day does not matter: a play at
            // 23:59 yesterday counts the same as one at 00:01 yesterday.
            playedYesterday = lastPlayedDate.Date == DateTime.Now.AddDays(-1).Date;
            if (player.getConcurrentDaysPlayed() == 0)
            {
                player.setConcurrentDaysPlayed(1);
                player.setLastPlayedDate(DateTime.Now);
                ShowDailyBonus();
            }
            else if (playedYesterday)
            {
                player.setConcurrentDaysPlayed(player.getConcurrentDaysPlayed() + 1);
                player.setLastPlayedDate(DateTime.Now);
                ShowDailyBonus();
            }
            else
            {
                DateTime lastPlayedDateCopy = player.getLastPlayedDate();
                // Reached when the streak is non-zero and the last play was not yesterday. A
                // last-played date of today, or later, fails this test, and no bonus or date
                // update happens.
                if (lastPlayedDateCopy.Date < DateTime.Now.AddDays(-1).Date)
                {
                    player.setConcurrentDaysPlayed(1);
                    player.setLastPlayedDate(DateTime.Now);
                    ShowDailyBonus();
                }
            }

        }

        /// <summary>
        /// Loads the bonus prefab and queues it. Once the wheel reports a win, coins fly from the
        /// button position and then onDailyBonusWin credits them. onFacebookConnectDone is handed
        /// to the wheel as its connect handler.
        /// </summary>
        private void ShowDailyBonus()
        {

            GameObject dailyBonus = ResourceManager.sharedManager.LoadPrefab("DailyBonusScreen", lobbyStageSettings.lobbyTag);
            addPauseLauncherWithPrefab(dailyBonus, (Screen screen) => {
                PandaDailyBonusWheel pandaDailyBonusWheel = screen.GetComponent<PandaDailyBonusWheel>();
                pandaDailyBonusWheel.SetupBonus(player, onFacebookConnectDone, (coins, buttonPosition) =>
                {
                    lobbyGUI.shootCoinsAnimationFromPosition(buttonPosition);
                    onDailyBonusWin(coins);
                });
            });
        }

        /// <summary>
        /// Credits the won coins and refreshes the balance display.
        /// </summary>
        private void onDailyBonusWin(long coins)
        {
            player.addBalance(coins);
            lobbyGUI.setBalance(player.getBalance());
        }

        /// <summary>
        /// Marks each unlocked or claimed featured machine as unlocked in the GUI, skipping names
        /// that are not configured in STAGES_REQUIREMENTS. Nothing is relocked here; relocking
        /// happens through updateLocksState, for example on onMachineTimeOut. Both arrays' Length
        /// is read, so both must be non-null when it runs.
        /// </summary>
        public void onFeaturedMachineUpdated() {
            string[] unlockedMachines = AppEnvironment.instance.featuredMachineManager.unlockedMachines;
            for(int i=0; i< unlockedMachines.Length; i++) {
                string machine = unlockedMachines[i];
                if ( GameConfig.data.STAGES_REQUIREMENTS.Exists( (x) => x.stageName == machine) ) {
                    updateLockStateMachine(machine, false);
                }
            }

            string[] unlockedClaimedMachines = AppEnvironment.instance.featuredMachineManager.unlockedClaimedMachines;
            for (int i = 0; i < unlockedClaimedMachines.Length; i++)
            {
                string machine = unlockedClaimedMachines[i];
                if (GameConfig.data.STAGES_REQUIREMENTS.Exists((x) => x.stageName == machine))
                {
                    updateLockStateMachine(machine, false);
                }
            }
        }

        /// <summary>
        /// The reward is computed once, before the screen opens. A successful connect credits that
        /// same amount. A failed one shows the incentive button again so the player can retry.
        /// </summary>
        void OnFacebookInsenativePress()
        {
            int coinsCalculation = GameConfig.data.getFBConnectRewardForPlayer(player);
            FacebookConnectRewardScreen screen = FacebookConnectRewardScreen.Create(this.player, coinsCalculation);
            screen.onFacebookConnectDone = () =>
            {
                onFacebookConnectDone(coinsCalculation);
            };

            screen.onFacebookConnectFail = () =>
            {
                lobbyGUI.SetActiveFacebookConnectIncenative(true);
            };
        }

        /// <summary>
        /// Called with 0 when no coins are due, for example from the trail when the player is
        /// already connected. It then skips the sound and credit but still syncs prefs, reports the
        /// login and fetches account details. The analytics event always records a premium reward
        /// of "0".
        /// </summary>
        public void onFacebookConnectDone(long coinsCalculation)
        {
            AppEnvironment.instance.syncPlayerPrefs();
            if (coinsCalculation > 0)
            {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);
                player.addBalance(coinsCalculation);
                lobbyGUI.setBalance(player.getBalance());
                
            }
            FacebookManager.instance.reportFBLogin(player, "lobby");
            lobbyGUI.SetActiveFacebookConnectIncenative(false);
            FacebookManager.instance.getFacebookDetails(player);

            Dictionary<string, string> parametersDic = new Dictionary<string, string>() {
                { "coin_reward", coinsCalculation.ToString() },
                { "premium_coins_reward", "0" } 
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_CONNECT_REWARD_SUCCESS", parametersDic);
        }

        /// <summary>
        /// The stage transition framework calls open and close. The GUI runs the enter or exit
        /// animation and invokes onCompletion when it finishes.
        /// </summary>
        public override void open(Action onCompletion)
        {
            lobbyGUI.runStageEnterAnimationSequence(onCompletion);
        }

        public override void close(Action onCompletion)
        {
            lobbyGUI.runStageExitAnimationSequence(onCompletion);
        }

        public override void setStageTransitionButtonsEnabledStatus(bool isEnabled)
        {
            lobbyGUI.setStagesButtonEnabledStatus(isEnabled);
        }       

        /// <summary>
        /// While an interstitial is up, its key in openWindows stops a finished download from
        /// entering a stage automatically.
        /// </summary>
        private void OnInterstitalShwon()
        {
            openWindows.Add(INTERSTITIAL_WINDOW_OPEN_STRING);
        }

        private void OnInterstitialClosed()
        {
            openWindows.Remove(INTERSTITIAL_WINDOW_OPEN_STRING);
        }

        /// <summary>
        /// The gift is granted only after its promotion texture finishes loading. On success it is
        /// granted when the screen's callback runs, with animations only for positive coin or
        /// premium amounts. If the texture fails it is granted directly, with no screen. Both paths
        /// add levels, refresh the displays, recompute locks and report ADMIN_GIFT.
        /// </summary>
        private void onSpecialGift(SpecialGift specialGift)
        {

            GameObject specialGiftScreen = ResourceManager.sharedManager.LoadPrefab("SpecialGiftScreen");
            specialGift.loadPromotionTexture(() =>
            {
                GameObject screenObject = Instantiate(specialGiftScreen) as GameObject;
                SpecialGiftScreen script = screenObject.GetComponent<SpecialGiftScreen>();
                script.Show(specialGift, () =>
                {
                    if (specialGift.Coins > 0)
                    {
                        player.addBalance(specialGift.Coins);
                        lobbyGUI.shootCoinsAnimationFromPosition(lobbyGUI.getCollectButtonPosition());
                    }
                    if (specialGift.PremiumCoins > 0)
                    {
                        player.addPremiumBalance(specialGift.PremiumCoins);
                        lobbyGUI.shootPremiumCoinsAnimationFromPosition(lobbyGUI.getCollectButtonPosition());
                    }

                    // addLevel is called even when Levels is zero. The lock pass that follows
                    // picks up any stage whose level or balance requirement the gift has now met.
                    player.addLevel(specialGift.Levels);
                    lobbyGUI.setLevel(player.getLevel());
                    lobbyGUI.setBalance(player.getBalance());
                    lobbyGUI.setPremiumBalance(player.getPremiumBalance());
                    updateLocksState();

                    Dictionary<string, string> parametersDic = new Dictionary<string, string>()
                {
                    { "gift_coins", specialGift.Coins.ToString() },
                    { "gift_premium", specialGift.PremiumCoins.ToString() }
                };
                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("ADMIN_GIFT", parametersDic);

                });
            }, () =>
            {
                // couldn't load promotion texture.
                player.addBalance(specialGift.Coins);
                player.addPremiumBalance(specialGift.PremiumCoins);
                player.addLevel(specialGift.Levels);
                lobbyGUI.setLevel(player.getLevel());
                lobbyGUI.setBalance(player.getBalance());
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
                updateLocksState();

                Dictionary<string, string> parametersDic = new Dictionary<string, string>()
                {
                    { "gift_coins", specialGift.Coins.ToString() },
                    { "gift_premium", specialGift.PremiumCoins.ToString() }
                };
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("ADMIN_GIFT", parametersDic);
            });

        }

        /// <summary>
        /// Repaints level, balance, premium balance and progress from the values synced from the
        /// server, then recomputes locks. The trail manager gets the sync as well when one exists.
        /// </summary>
        private void OnSyncFromServer()
        {
            if (lobbyGUI != null)
            {
                lobbyGUI.setLevel(player.getLevel());
                lobbyGUI.setBalance(player.getBalance());
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
                lobbyGUI.setLevelProgress(player.getLevel(), player.getScore());
                updateLocksState();
            }

            if (m_trailManager != null){
                m_trailManager.onSyncFromServer();
            }
        }

        

        /// <summary>
        /// The flag chooses between the lobby-specific settings screen and the generic one; both
        /// get the same arguments. The settings key stays in openWindows until the screen's close
        /// action runs, so downloads don't auto-enter a stage meanwhile.
        /// </summary>
        private void onSettingsPress()
        {
            ISettingsScreen screenObject = null;
            if (lobbyStageSettings.hasSpecialLobbySettingsScreen)
            {
                screenObject = SettingsScreen.CreateLobbySettings(lobbyStageSettings.lobbyTag, player.getDeviceId(), this.gameObject, player, lobbyStageSettings.hasWhatsNewScreen);
            } else
            {
                screenObject = SettingsScreen.Create(lobbyStageSettings.lobbyTag, player.getDeviceId(), this.gameObject, player, lobbyStageSettings.hasWhatsNewScreen);
            }

            openWindows.Add(SETTINGS_WINDOW_OPEN_STRING);
            screenObject.OnCloseAction = () =>
            {
                openWindows.Remove(SETTINGS_WINDOW_OPEN_STRING);
            };


            AnalyticsManager.sharedManager().reportEvent("Opened Settings", null);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("SETTINGS_OPENED");
        }

        /// <summary>
        /// The GUI event targets this parameterless overload. The inner call passes the context
        /// explicitly: a call with no arguments would resolve to this overload again, because C#
        /// prefers a candidate with no omitted optional parameters.
        /// </summary>
        private void onContactUsPress()
        {
            onContactUsPress(eContactUsContext.SETTING_SCREEN);
        }

        /// <summary>
        /// Instantiates the contact screen from the lobby's bundle. The resource tag is set before
        /// setSupportFormData fills the form from the player.
        /// </summary>
        private void onContactUsPress(eContactUsContext Context = eContactUsContext.SETTING_SCREEN)
        {
            GameObject contactus = ResourceManager.sharedManager.LoadPrefab("ContactUs", lobbyStageSettings.lobbyTag);

            GameObject screenObject = Instantiate(contactus) as GameObject;
            ContactUsScreen script = screenObject.GetComponent<ContactUsScreen>();

            script.resourceTag = lobbyStageSettings.lobbyTag;

            script.setSupportFormData(player);

            AnalyticsManager.sharedManager().reportEvent("Opened Contact Us", null);
        }

        /// <summary>
        /// Produces base?device_id=&lt;device id&gt;&amp;app_id=&lt;APP_ID&gt;, with the values
        /// appended as they are, and opens it in the browser through Tools.openUrl.
        /// </summary>
        private void onFanPagePress()
        {
            string url = LANVIREL_URL_ADDRESS;
            url += "?";
            url += "device_id=" + player.getDeviceId();
            url += "&";
            url += "app_id=" + GameConfig.data.APP_ID;

            Tools.openUrl(url);
        }

        /// <summary>
        /// Only one promotion can be open at a time, and slider pack promotions are refused. Any
        /// other promotion goes into the modal queue, so it waits behind a daily bonus or
        /// what's-new screen. The promotion key is added when the screen actually launches and
        /// removed when the launcher closes.
        /// </summary>
        private void onShowPromotion(IPromotionData data, string placement)
        {
            if (openWindows.Contains(PROMOTION_OPEN_STRING))
            {
                LogManager.instance.LogWarnning("Lobby: Promotion already open, will not open another one");
            }
            else
            {
                if (data.promotionType == "slider_pack_promotion")
                {
                    LogManager.instance.LogWarnning("Lobby: lobby does not support instantiation of slider pack promotions");
                }
                else
                {
                    ScreenLauncher promotionLauncher = addPauseLauncher(data.prefabName, (Screen screen) =>
                    {
                        openWindows.Add(PROMOTION_OPEN_STRING);
                        IPromotionScreen promotionScreen = screen.gameObject.GetComponent(typeof(IPromotionScreen)) as IPromotionScreen;
                        // If the texture loads, the screen is built with it and the view is
                        // logged. If it fails, the screen is closed right away, which also lets
                        // the modal queue move on.
                        data.loadPromotionTexture((textrue) =>
                        {
                            LogManager.sharedManager.Log("Showing: " + data.promotionName);
                            AnalyticsManager.sharedManager().reportEvent("Shown " + data.promotionName, null);
                            promotionScreen.Construct(textrue, data, placement, player);
                        }, () =>
                        {
                            promotionScreen.Close();
                        });

                        // promotionType decides which callback the screen gets, and each branch
                        // casts the screen to the matching concrete type. Types not listed here
                        // get none. The inbox branch reads m_LobbyExtension, so it needs an
                        // extension component to be present.
                        if (data.promotionType.Equals("single_pack_promotion"))
                        {
                            (promotionScreen as SinglePackScreen).onPurchase = (pack, reciept, saleId) => { onPurchaseSinglePackScreen(pack, reciept, placement, saleId); };
                        }
                        else if (data.promotionType.Equals("url_promotion"))
                        {
                            (promotionScreen as URLPromotionScreen).onPress = (url) =>
                            {
                                Tools.openUrl(url);
                            };
                        }
                        else if (data.promotionType.Equals("fb_connection_promotion"))
                        {
                            (promotionScreen as FacebookPromotionScreen).onFacebookConnectDone = onFacebookConnectFBPromotionScreen;
                        }
                        else if (data.promotionType.Equals("email_promotion"))
                        {
                            (promotionScreen as EmailPromotionScreen).onSubmittedEmail = onEmailPromotionScreen;
                        }
                        else if (data.promotionType.Equals("video_promotion"))
                        {
                            (promotionScreen as VideoPromoScreen).onClick = onVideoPromoAction;
                        }
                        else if (data.promotionType.Equals("inbox_promotion"))
                        {
                            (promotionScreen as InboxPromotionScreen).onInboxClicked = m_LobbyExtension.OnInboxClicked;
                        }
                    });
                    promotionLauncher.onScreenLauncherClose += () =>
                    {
                        openWindows.Remove(PROMOTION_OPEN_STRING);
                    };
                }
            }
        }

        /// <summary>
        /// Reward for a connect made from a promotion. Coins are added even when zero, premium
        /// coins only when positive, and the analytics placement is "promotion" rather than the
        /// lobby incentive's.
        /// </summary>
        private void onFacebookConnectFBPromotionScreen(long coins, long premiumCoins)
        {
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

            player.addBalance(coins);

            lobbyGUI.setBalance(player.getBalance());

            if (premiumCoins > 0)
            {
                player.addPremiumBalance(premiumCoins);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }

            Dictionary<string, string> parametersDic = new Dictionary<string, string>() {
                { "coin_reward", coins.ToString() },
                { "premium_coins_reward", premiumCoins.ToString() },
                { "placement", "promotion" }
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_CONNECT_REWARD_SUCCESS", parametersDic);
        }

        /// <summary>
        /// Shared crediting for single packs from promotions and the inbox. Coins are added and
        /// shown, diamonds only when positive, and the purchase is reported with the single-pack
        /// source and the caller's placement, such as "INBOX".
        /// </summary>
        private void onPurchaseSinglePackScreen(CoinPackData pack, string reciept, string placement, string saleId)
        {
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

            player.addBalance(pack.totalCoins);

            lobbyGUI.setBalance(player.getBalance());
            long diamondsSum = pack.totalDiamonds;
            if (diamondsSum > 0)
            {
                player.addPremiumBalance(diamondsSum);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }

            CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SINGLE_PACK_SOURCE, placement, saleId);
        }

        /// <summary>
        /// Wraps the offered rewards in a VideoAdRequest. When the ad completes, the amounts
        /// carried by the logged request are credited and the screen closes. If the video is
        /// skipped, the screen only closes.
        /// </summary>
        private void onVideoPromoAction(VideoPromoScreen screen, long coinsReward, int gemsReward)
        {

            AdManager.VideoAdRequest request = new AdManager.VideoAdRequest(coinsReward, gemsReward,
                (AdManager.VideoAdRequest loggedRequest) =>
                {
                    SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

                    player.addBalance(loggedRequest.coinReward);
                    player.addPremiumBalance(loggedRequest.gemReward);

                    lobbyGUI.setBalance(player.getBalance());
                    lobbyGUI.setPremiumBalance(player.getPremiumBalance());

                    // The animations follow the amounts originally offered, not the logged
                    // request's fields, and start from the promo screen's position.
                    if (coinsReward > 0)
                    {
                        lobbyGUI.shootCoinsAnimationFromPosition(screen.transform.position);
                    }

                    if (gemsReward > 0)
                    {
                        lobbyGUI.shootPremiumCoinsAnimationFromPosition(screen.transform.position);
                    }

                    screen.Close();
                }, (AdManager.VideoAdRequest skippedVid) =>
                {
                    screen.Close();
                }
                );

            AdManager.instance.showVideoAd(request);
        }

        /// <summary>
        /// Reward for submitting an email: coins are always added and the premium balance only when
        /// positive. Unlike the connect reward, no analytics event is sent here.
        /// </summary>
        private void onEmailPromotionScreen(long coins, long premiumCoins)
        {
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

            player.addBalance(coins);
            lobbyGUI.setBalance(player.getBalance());

            if (premiumCoins > 0)
            {
                player.addPremiumBalance(premiumCoins);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
            }
        }

        /// <summary>
        /// Launched directly, not through the pause queue, so it can show on top of queued screens.
        /// Firing AdManager's show and close events itself reaches OnInterstitalShwon and
        /// OnInterstitialClosed, which keep openWindows in step.
        /// </summary>
        private void onShowNetworkInterstital(Texture2D texture, InterstitialData ad)
        {
            ScreenLauncher interstitialLauncher = new ScreenLauncher("InterstitialScreen", lobbyStageSettings.lobbyTag, (Screen screen) =>
            {
                InterstitialScreen interstitialScreen = screen.GetComponentInParent<InterstitialScreen>();
                interstitialScreen.loadInterstitial(texture, ad, player);

                if (AdManager.instance.onInterstitialShow != null)
                {
                    AdManager.instance.onInterstitialShow();
                }

                interstitialScreen.OnClose = () =>
                {
                    if (AdManager.instance.onInterstitialClosed != null)
                    {
                        AdManager.instance.onInterstitialClosed();
                    }
                };

                // The shown interstitial is reported with its placement and the MELRIRIA source.
                InterstitialManager.sharedManager().reportInterstitialShown(player, ad.placement, InterstitialManager.InterstitialSource.MELRIRIA);
            });

            interstitialLauncher.Launch(() => { });
        }

        /// <summary>
        /// Queued like the other modal screens. The buy button opens the coin store and closes the
        /// promo once the store closes. If a store is already open, the promo closes instead, so
        /// two stores never stack.
        /// </summary>
        private void onSalePromoDisplay(Texture2D texture)
        {
            GameObject salePromoPrefab = ResourceManager.sharedManager.LoadPrefab("SalePromoScreen", lobbyStageSettings.lobbyTag);
            addPauseLauncherWithPrefab(salePromoPrefab, (Screen screen) =>
            {
                LogManager.sharedManager.Log("on Sale Promo Display Lobby");
                SalePromoScreen salePromo = screen.gameObject.GetComponent<SalePromoScreen>();
                salePromo.loadImage(texture);
                openWindows.Add(SALE_PROMO_OPEN_STRING);
                AnalyticsManager.sharedManager().reportEvent("Opened Sale Promo", null);

                salePromo.onSalePromoBuy = delegate (SalePromoScreen salePromoScreen)
                {
                    if (CoinStoreManager.instance.isCoinStoreOpen)
                    {
                        LogManager.sharedManager.LogError("Trying to open coin store from promo: coin store already open");
                        salePromo.onClose();
                    }
                    else
                    {
                        AnalyticsManager.sharedManager().reportEvent("Opened Coin Store from Sale Promo", null);
                        tryOpenCoinStore(StoreCurrencyType.COINS, (ICoinStoreScreen coinStore) =>
                        {
                            coinStore.onCoinStoreClosed += () =>
                            {
                                salePromo.onClose();
                            };
                        });
                    }
                };

                salePromo.onSalePromoClosed = delegate ()
                {
                    openWindows.Remove(SALE_PROMO_OPEN_STRING);
                };
            });
        }

        /// <summary>
        /// Relays the collect button's availability and countdown text from AppEnvironment to the
        /// GUI.
        /// </summary>
        private void collectChange(string newCollectString, bool canCollect)
        {
            lobbyGUI.setCollectState(canCollect, newCollectString);
        }

        /// <summary>
        /// Updates the lobby indicator and, if a coin store with a collect component has been
        /// opened, that component too. Unity's overloaded null comparison also treats a store
        /// object destroyed since then as null.
        /// </summary>
        private void onCoinStoreCollectChange(string newCollectString, bool canCollect)
        {
            lobbyGUI.setCoinStoreCollectState(canCollect, newCollectString, player.hasTakenCoinStoreBonus);
            if (coinStoreCollectComponentObject != null)
            {
                CoinStoreCollectComponent coinstoreCollect = coinStoreCollectComponentObject.GetComponent<CoinStoreCollectComponent>();
                if (coinstoreCollect != null)
                {
                    coinstoreCollect.onStateChange(canCollect);
                }
            }
        }

        /// <summary>
        /// Collect returns the credited amount. In progressive, non-multiplier mode, a completed
        /// progression resets and queues the bonus screen, which refreshes the balance when it
        /// closes; the early return skips the normal animation. Otherwise the balance and coin
        /// animation update right away, and the first collect clears the collect hint for good.
        /// </summary>
        private void collectPressed()
        {
            if (AppEnvironment.instance.canCollect())
            {
                int collectAmount = AppEnvironment.instance.Collect();
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

                if (GameConfig.data.HAS_COLLECT_COMPONENT_BONUS && !GameConfig.data.COLLECT_COMPONENT_BONUS_IS_MULTIPLIER)
                {
                    if (AppEnvironment.instance.isProgressiveCollectCompleted())
                    {
                        int winIndex = AppEnvironment.instance.getProgressiveCollectWinIndex();
                        AppEnvironment.instance.resetProgressiveCollect();

                        GameObject CollectBonus = ResourceManager.sharedManager.LoadPrefab("ProgressiveCollectBonus", lobbyStageSettings.lobbyTag);

                        addPauseLauncherWithPrefab(CollectBonus, (Screen screen) =>
                                                           {
                                                               screen.gameObject.GetComponent<VegasSlotsCollectBonus>().runCollectBonusScreen(collectAmount, player.getLevel());
                                                               screen.gameObject.GetComponent<VegasSlotsCollectBonus>().onScreenClose += () =>
                                                               {
                                                                   lobbyGUI.setBalance(player.getBalance(), 3f);
                                                               };
                                                           });
                        return;
                    }

                }

                lobbyGUI.setBalance(player.getBalance(), 2F);
                lobbyGUI.shootCoinsAnimation();
                if (lobbyStageSettings.hasBonusCollectIndication && !player.seenCollectIndic)
                {
                    lobbyGUI.destroyBonusCollectIndiciation();
                    player.seenCollectIndic = true;
                }
            }
        }

        /// <summary>
        /// Collects the coin-store bonus only if it is available. The indicator is turned off
        /// first, then the balance refreshes and coins fly from the store's collect button position
        /// saved in tryOpenCoinStore.
        /// </summary>
        private void onCoinstoreCollectPress()
        {
            if (AppEnvironment.instance.canCollectCoinStoreBonus())
            {
                lobbyGUI.disableCoinStoreCollectIndication();
                AppEnvironment.instance.CollectCoinStoreBonus();
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", lobbyStageSettings.lobbyTag), null);

                lobbyGUI.setBalance(player.getBalance(), 2F);

                lobbyGUI.shootCoinsAnimationFromPosition(coinStoreCollectButtonPosition);
            }
        }

        /// <summary>
        /// The store arrives asynchronously; a null result does nothing. If the store has a collect
        /// component, it is saved and primed so later changes reach it. A purchase adds coins at
        /// once. When a success screen is configured, the coin animation and balance display wait
        /// for it to finish. onGotCoinStore runs last.
        /// </summary>
        private void tryOpenCoinStore(StoreCurrencyType currencyType, Action<ICoinStoreScreen> onGotCoinStore = null)
        {
            CoinStoreManager.instance.getCoinStore(lobbyStageSettings.lobbyTag, this.gameObject, currencyType, (ICoinStoreScreen coinStore) =>
            {
                if (coinStore != null)
                {
                    CoinStoreCollectComponent coinstoreCollect = coinStore.getCoinstoreScreenObject().GetComponent<CoinStoreCollectComponent>();
                    if (coinstoreCollect != null)
                    {
                        coinStoreCollectComponentObject = coinstoreCollect.gameObject;

                        coinstoreCollect.setCollectState(AppEnvironment.instance.canCollectCoinStoreBonus(), player.hasTakenCoinStoreBonus);
                        coinstoreCollect.setCollectAmount(AppEnvironment.instance.getCollectCoinStoreAmount());
                        coinstoreCollect.onCollect += onCoinstoreCollectPress;
                        coinStoreCollectButtonPosition = coinstoreCollect.collectButton.transform.position;
                    }


                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("COIN_STORE_OPEN");
                    openWindows.Add(COIN_STORE_OPEN_STRING);
                    // Besides crediting, each purchase logs a rating event and is reported with
                    // the store's type and the current sale id.
                    coinStore.onStorePurchase = delegate (CoinPackData pack, string reciept)
                    {
                        UniRate.Instance.LogEvent(true, eRateUsEvents.PURCHASE);
                        player.addBalance(pack.totalCoins);

                        if (0 < pack.totalDiamonds)
                        {
                            lobbyGUI.shootPremiumCoinsAnimationFromPosition(coinStore.PurchasedItemPosition);
                        }

                        if (0 < pack.totalCoins)
                        {
                            if (GameConfig.data.HAS_COIN_STORE_PURCHASE_SUCCESSFUL_SCREEN)
                            {
                                lobbyGUI.displayPurchaseSuccessfulMessage(pack.totalCoins, () =>
                                {
                                    lobbyGUI.shootCoinsAnimationFromPosition(coinStore.PurchasedItemPosition);
                                    lobbyGUI.setBalance(player.getBalance());
                                });
                            }
                            else
                            {
                                lobbyGUI.shootCoinsAnimationFromPosition(coinStore.PurchasedItemPosition);
                                lobbyGUI.setBalance(player.getBalance());
                            }
                        }



                        player.addPremiumBalance(pack.totalDiamonds);
                        lobbyGUI.setPremiumBalance(player.getPremiumBalance());

                        CoinStoreManager.ReportPurchase(player, pack, reciept, coinStore.type.ToString(), "COIN_STORE", CoinStoreManager.instance.coinStoreSaleId);

                    };
                    // Removes the coin store key from openWindows once the store closes. The sale
                    // promo adds its own close hook through onGotCoinStore.
                    coinStore.onCoinStoreClosed += () =>
                    {
                        openWindows.Remove(COIN_STORE_OPEN_STRING);
                    };

                    if (onGotCoinStore != null)
                    {
                        onGotCoinStore(coinStore);
                    }
                }
            });
        }

        private void onOpenCoinStore()
        {
            tryOpenCoinStore(StoreCurrencyType.COINS);
        }

        private void OnOpenPremiumStore()
        {
            tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
        }
        /// <summary>
        /// Stores the player and pushes the first values with the immediate setters, so nothing
        /// animates on entry. It reads lobbyStageSettings and m_LobbyExtension, so Awake must have
        /// run first.
        /// </summary>
        public override void setPlayer(Player player)
        {
            this.player = player;

            lobbyGUI.setStagesRequirements(GameConfig.data.STAGES_REQUIREMENTS);
            lobbyGUI.setBalanceImmediate(player.getBalance());
            lobbyGUI.setPremiumBalanceImmediate(player.getPremiumBalance());
            lobbyGUI.setLevelProgress(player.getLevel(), player.getScore());
            lobbyGUI.setLevel(player.getLevel());


            if (m_LobbyExtension != null)
            {
                m_LobbyExtension.Create(player, lobbyStageSettings);
            }
        }

        /// <summary>
        /// The lobby tag serves as the stage name, and unloadOtherLoadedBundles uses it to keep the
        /// lobby's own bundle loaded.
        /// </summary>
        public override string getStageName()
        {
            return lobbyStageSettings.lobbyTag;
        }

        public override void setOpenTriggerType(StageOpenTriggerType openTriggerType)
        {
            lobbyGUI.setStageOpenTriggerType(openTriggerType);
        }

        public override IStageData getStageData()
        {
            return this.stageData;
        }

        /// <summary>
        /// Linear search that returns the first configured entry with an exactly equal name. If
        /// none matches it logs an error and returns null, which callers pass straight to
        /// AssetBundleManager.
        /// </summary>
        private StageRequirements getRequirementsForStage(string stageName)
        {
            foreach (StageRequirements currentStage in GameConfig.data.STAGES_REQUIREMENTS)
            {
                if (currentStage.stageName.Equals(stageName))
                {
                    return currentStage;
                }
            }

            LogManager.instance.LogError(String.Format("Could not find {0} in transfarableStages", stageName));
            return null;
        }

        /// <summary>
        /// Passes the lobby itself as caller. openStage only acts on requests whose caller is this
        /// lobby.
        /// </summary>
        protected void onMachinePress(string machine)
        {
            m_stageOpener.startOpenStageRequest(machine, player, this);
        }

        /// <summary>
        /// Toggles favorite membership in the player's lobby preferences, and only when the lobby
        /// has tabs.
        /// </summary>
        private void onMachineFavoritePress(string machine)
        {
            if (tabProvider != null)
            {
                List<string> favoriteMachines = player.lobbyPlayerPrefrenceData.getFavoriteMachines();
                
                if(favoriteMachines.Contains(machine))
                {
                    player.lobbyPlayerPrefrenceData.removeMachineFromFavorites(machine);
                } else
                {
                    player.lobbyPlayerPrefrenceData.addMachineToFavorites(machine);
                }
            }
        }

        /// <summary>
        /// AdManager loads the textures for the more-games screen before it opens. The screen is
        /// then launched directly, not through the pause queue, and registers its key in
        /// openWindows until it closes.
        /// </summary>
        private void moreGamesPressed()
        {
            AdManager.instance.showMoreGames((texture, textures) =>
            {
                ScreenLauncher moreGamesLauncher = new ScreenLauncher("MoreGamesScreen", lobbyStageSettings.lobbyTag, (Screen screen) =>
                {
                    MoreGamesScreen moreGamesScreen = screen.GetComponentInParent<MoreGamesScreen>();
                    List<MoreGamesTileData> data = AdManager.instance.getMoreGamesTilesList();
                    moreGamesScreen.loadMoreGames(data, textures, texture);
                    openWindows.Add(MORE_GAMES_WINDOW_OPEN_STRING);

                    moreGamesScreen.OnClose = () =>
                    {
                        openWindows.Remove(MORE_GAMES_WINDOW_OPEN_STRING);
                    };
                });

                moreGamesLauncher.Launch(() => { });
            });
        }

        /// <summary>
        /// Local downloads always open. A remote one opens only if the flag is set, no window is
        /// open and the GUI agrees for that stage. A download that finishes while the settings
        /// screen is up therefore returns false.
        /// </summary>
        bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo)
        {
            return downloadInfo.localDownload ||  (shouldEnterStageAfterDownload && (openWindows.Count==0) && lobbyGUI.ShouldEnterStageAfterDownload(downloadInfo.stageName));
        }

        private void onRaceEnd()
        {

        }

        /// <summary>
        /// Requests from any other caller are ignored. The preview screen is shown only if the
        /// player has it turned on, the lobby supports it and the stage is not on the exclusion
        /// list; otherwise the stage starts straight away.
        /// </summary>
        private void openStage(string stageName, object caller)
        {
            if (caller == this)
            {
                if (player.showMachinePreviewScreen && lobbyStageSettings.hasMachinePreviewScreen && !lobbyStageSettings.excludedPreviewScreenStages.Contains(stageName))
                {
                    openPreviewScreen(stageName);
                }
                else
                {
                    startStage(stageName);
                }
            }
        }

        /// <summary>
        /// Loads the description prefab from the machine's own bundle. The bundle is held under the
        /// preview key while the screen is open and released on both exits: play, which then calls
        /// startStage, or dismiss. Without a description prefab it logs an error and starts the
        /// stage directly.
        /// </summary>
        private void openPreviewScreen(string stageName)
        {
            GameObject previewPrefab = ResourceManager.sharedManager.LoadPrefab("MachineDescription", stageName);

            if (previewPrefab != null)
            {
                AssetBundleManager.instance.HoldLoadedBundle(stageName, PREVIEW_SCREEN_HOLDER_KEY);
                GameObject settingsObject = ResourceManager.sharedManager.LoadPrefab(MachineSettings.PREFAB_NAME, stageName);
                // MachineSettings is loaded from the same stage bundle and must carry the
                // component, because GetComponent is called without a null check.
                MachineSettings settings = settingsObject.GetComponent<MachineSettings>();
                AbstractPreviewScreen screen = AbstractPreviewScreen.Create(this.gameObject, lobbyStageSettings.lobbyTag, player, () =>
                {
                    AssetBundleManager.instance.ReleaseLoadedBundle(stageName, PREVIEW_SCREEN_HOLDER_KEY);
                    this.startStage(stageName);
                }, previewPrefab, settings, () =>
                {
                    AssetBundleManager.instance.ReleaseLoadedBundle(stageName, PREVIEW_SCREEN_HOLDER_KEY);
                });

            }
            else
            {
                LogManager.sharedManager.LogError("Requested to open machine preview screen but didn't find machine preview prefab for stage: " + stageName);
                this.startStage(stageName);
            }
        }

        /// <summary>
        /// Runs once per lobby instance because of enteredStage. The analytics event includes the
        /// current tab and the machine's position in it; IndexOf returns -1 if the machine isn't
        /// listed there. The UI is disabled before the launch animation, and the stage only opens
        /// when the animation finishes.
        /// </summary>
        private void startStage(string stageName)
        {
            if (!enteredStage)
            {
                Dictionary<string, string> parametersDictionary = new Dictionary<string, string>();
                parametersDictionary.Add("stage_entered", stageName);
                if (tabProvider != null)
                {
                    int machineIndex = tabProvider.getMachinesListForTab(lobbyGUI.CurrentTabType).IndexOf(stageName);
                    parametersDictionary.Add("lobby_tab", lobbyGUI.CurrentTabType.ToString());
                    parametersDictionary.Add("stage_position_on_page", machineIndex.ToString());
                }
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("STAGE_ENTER_FROM_LOBBY", parametersDictionary);

                m_CurrentLoadingStage = stageName;
                AdManager.instance.startTransition();
                lobbyGUI.SetUIStatus(false);
                lobbyGUI.runStageLaunchAnimationSequence(stageName,
                () =>
                {
                    // Clearing LobbyMusic after the fade means later code sees no lobby music for
                    // this instance.
                    if (LobbyMusic != null && LobbyMusic != null)
                    {
                        SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
                        LobbyMusic = null;
                    }


                    // Race data goes to AppEnvironment as pending data for the entered stage
                    // before the opener runs, so it is already waiting when the stage opens.
                    if (raceStageData != null)
                    {
                        AppEnvironment.instance.setPendingStageData(stageName, raceStageData);
                    }

                    m_stageOpener.openStage(stageName);
                    enteredStage = true;
                });
            }
        }

        /// <summary>
        /// Stage replacements are added to the recent machines list, but only when tabs exist to
        /// show it.
        /// </summary>
        private void onStageReplace(string stageName)
        {
            if (tabProvider != null)
            {
                player.lobbyPlayerPrefrenceData.addMachineToRecent(stageName);
            }
        }

        /// <summary>
        /// A download start triggers the promotion for the started-download placement and updates
        /// the GUI and trail.
        /// </summary>
        private void onStageDownloadStarted(string stageName)
        {
            AdManager.instance.showPromotion(AdManager.STARTED_DOWNLOADING_MACHINE_PLACEMENT);
            lobbyGUI.onStageDownloadStarted(stageName);
            if (m_trailManager != null)
            {
                m_trailManager.onStageDownloadStarted(stageName);
            }
        }

        /// <summary>
        /// Forwards each progress value to the machine tile and, if one exists, the trail manager.
        /// </summary>
        private void onDownloadProgressChange(string stageName, float progress)
        {
            lobbyGUI.setStageDownloadProgress(stageName, progress);
            if (m_trailManager != null)
            {
                m_trailManager.onDownloadProgressChange(stageName, progress);
            }
        }

        /// <summary>
        /// Bundles are cleaned up first: everything except the lobby and the bundles of the
        /// downloaded and currently loading stages is unloaded. Then the GUI and trail hear the
        /// result.
        /// </summary>
        private void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
        {
            unloadOtherLoadedBundles(stageName, m_CurrentLoadingStage);
            lobbyGUI.onStageDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
            if (m_trailManager != null)
            {
                m_trailManager.onDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
            }
        }

        /// <summary>
        /// Removes the AdManager, balance, AppEnvironment and rating handlers. Singletons already
        /// torn down are skipped through their wasDestroyed flags. OnDestroy removes several of the
        /// same handlers again; removing a handler that is not subscribed does nothing to a C#
        /// delegate.
        /// </summary>
        void OnDisable()
        {
            AppSettingsManager.Instance.ShouldUpdate = false;
            LogManager.sharedManager.Log("On Disable");

            if (!AdManager.wasDestroyed)
            {
                AdManager.instance.onShowNetworkInterstital -= onShowNetworkInterstital;
                AdManager.instance.onSalePromoDisplay -= onSalePromoDisplay;
                AdManager.instance.onInterstitialShow -= OnInterstitalShwon;
                AdManager.instance.onInterstitialClosed -= OnInterstitialClosed;
                AdManager.instance.onShowPromotion -= onShowPromotion;
            }

            if (player != null)
            {
                player.onBalanceChanged -= updateLocksState;
            }

            AppEnvironment.instance.onCollectChange -= collectChange;
            AppEnvironment.instance.onCoinStoreCollectChange -= onCoinStoreCollectChange;
            AppEnvironment.instance.onSpecialGift -= onSpecialGift;
            AppEnvironment.instance.onSyncedFromServer -= this.OnSyncFromServer;

            // The opener's subscriptions are removed here and again in OnDestroy.
            m_stageOpener.Unsubscribe();

            if(!UniRate.wasDestroyed)
            {
                UniRate.Instance.OnPromptedForRating -= ShowRateWindow;
            }
        }

        /// <summary>
        /// If the next chapter's bundles are loaded, the current stage is replaced at once. If not,
        /// the GUI's download indicator appears only when a real download is needed, and then the
        /// bundle download is requested.
        /// </summary>
        private void onChapterReplace(string nextChapterSceneName)
        {
            StageRequirements requirements = getRequirementsForStage(nextChapterSceneName);
            if (AssetBundleManager.instance.isStagesAssetBundleLoaded(requirements))
            {
                AppEnvironment.instance.ReplaceCurrentStageWithStageScene(nextChapterSceneName, true);
            }
            else
            {
                if(AssetBundleManager.instance.needToDownloadStage(requirements))
                {
                    lobbyGUI.onStageDownloadStarted(nextChapterSceneName);
                }
                AssetBundleManager.instance.DownloadAssetBundlesForStage(requirements);
            }
        }

        /// <summary>
        /// Mirrors Start's subscriptions under the same conditions: the inbox service, the lobby
        /// flag and featured machines. Race handlers are removed only when a RaceManager exists.
        /// </summary>
        void OnDestroy()
        {
            LoadingManager.sharedManager().onLoadingAnimationComplete -= onLobbyLoadingAnimationComplete;
            lobbyGUI.OnMachinePress -= onMachinePress;
            lobbyGUI.OnMachineFavoritePress -= onMachineFavoritePress;
            lobbyGUI.OnOpenStore -= this.onOpenCoinStore;
            if (lobbyStageSettings.hasFacebookConnect)
            {
                lobbyGUI.OnFacebookPress -= this.OnFacebookInsenativePress;
            }
            if (GameConfig.data.HAS_INBOX_SERVICE && InboxService.IsAlive)
            {
                InboxService.instance.onPurchase -= onInboxPurchase;
            }

            if (raceManager != null)
            {
                raceManager.onRaceStateChange -= this.onRaceStateChange;
                raceManager.onRaceInfoPollingSuccess -= this.onRaceInfoPollingSuccess;
                raceManager.timeUpdateEvent -= this.updateRaceTimer;
                raceManager.raceTimeOverEvent -= this.onRaceTimeOver;
                raceManager.gotNoRaceResponse -= this.onNoRaceResponse;
            }

            if (player != null)
            {
                player.onBalanceChanged -= updateLocksState;
            }


            if (GameConfig.data.HAS_LOBBY == true)
            {
                AppEnvironment.instance.onCollectChange -= collectChange;
                AppEnvironment.instance.onCoinStoreCollectChange -= onCoinStoreCollectChange;
            }
            if (!AdManager.wasDestroyed)
            {
                AdManager.instance.onInterstitialShow -= OnInterstitalShwon;
                AdManager.instance.onInterstitialClosed -= OnInterstitialClosed;
                AdManager.instance.onShowNetworkInterstital -= onShowNetworkInterstital;
                AdManager.instance.onSalePromoDisplay -= onSalePromoDisplay;
                AdManager.instance.onShowPromotion -= onShowPromotion;
            }
            lobbyGUI.OnCollectPress -= collectPressed;
            lobbyGUI.OnSettingsPress -= onSettingsPress;
            lobbyGUI.OnMoreGamesPress -= moreGamesPressed;
            lobbyGUI.OnChapterReplace -= onChapterReplace;
            AppEnvironment.instance.onSpecialGift -= onSpecialGift;
            AppEnvironment.instance.onSyncedFromServer -= this.OnSyncFromServer;

            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                AppEnvironment.instance.featuredMachineManager.onGetFeaturedMachinesSuccess -= onFeaturedMachineUpdated;
                AppEnvironment.instance.featuredMachineManager.onMachineTimeOut -= updateLocksState;
            }

            m_stageOpener.Unsubscribe();

            AppEnvironment.instance.onStageReplace -= onStageReplace;
        }

        /// <summary>
        /// Recomputes every configured stage's lock and pushes each result to the GUI.
        /// isStageLocked can also persist an unlock while this runs.
        /// </summary>
        private void updateLocksState()
        {
            List<StageRequirements> requirements = GameConfig.data.STAGES_REQUIREMENTS;

            foreach (StageRequirements singleRequirement in requirements)
            {
                updateLockStateMachine(singleRequirement.stageName, isStageLocked(singleRequirement));
            }
        }

        private void updateLockStateMachine(string machineName, bool isStageLocked)
        {
            lobbyGUI.setStageLockState(machineName, isStageLocked);
        }

        /// <summary>
        /// Checks are tried in order: race machine, featured or claimed machine, stored "yes" flag,
        /// persisted open stage, then requirements met. The first that passes returns unlocked.
        /// Meeting the requirements persists the unlock, so with a required balance of 5000 and
        /// level 10, a player with 6000 at level 12 unlocks it, and it stays open after the balance
        /// drops to 100.
        /// </summary>
        private bool isStageLocked(StageRequirements requirements)
        {
            // check in race
            if (raceManager != null && raceManager.isRaceEnabled && raceManager.isRaceConnected && raceManager.raceMachines != null &&
                raceManager.raceMachines.Contains(requirements.stageName))
            {
                return false;
            }

            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                // Both featured arrays are read without a null check, so the featured-machine
                // manager must have filled them whenever this flag is on.
                for (int i = 0; i < AppEnvironment.instance.featuredMachineManager.unlockedMachines.Length; ++i)
                {
                    if (AppEnvironment.instance.featuredMachineManager.unlockedMachines[i] == requirements.stageName)
                    {
                        return false;
                    }
                }

                for (int i = 0; i < AppEnvironment.instance.featuredMachineManager.unlockedClaimedMachines.Length; ++i)
                {
                    if (AppEnvironment.instance.featuredMachineManager.unlockedClaimedMachines[i] == requirements.stageName)
                    {
                        return false;
                    }
                }
            }

            string unlocked = "yes";
            if (PlayerPreferencesWriter.HasKey(STAGE_UNLOCKED_STRING + requirements.stageName))
            {
                string unlockedStage = PlayerPreferencesWriter.GetString(STAGE_UNLOCKED_STRING + requirements.stageName);
                if (unlockedStage.Equals(unlocked))
                {
                    return false;
                }
            }

            if (LobbyPersistentData.instance.IsStageOpen(requirements.stageName))
            {
                // The preference flag is written only for stages that cost coins. A stage with a
                // required balance of 0 stays unlocked through the persisted set or by meeting its
                // level.
                if (requirements.requiredBalance > 0)
                {
                    StageUnlock.setStageUnlockedToPlayerPreferences(requirements.stageName);
                }
                return false;
            }

            // Both thresholds are inclusive: a balance exactly equal to requiredBalance and a
            // level equal to requiredLevel both pass.
            if (player.getBalance() >= requirements.requiredBalance && player.getLevel() >= requirements.requiredLevel)
            {
                LobbyPersistentData.instance.SetStageUnlocked(requirements.stageName);
                if (requirements.requiredBalance > 0)
                {
                    StageUnlock.setStageUnlockedToPlayerPreferences(requirements.stageName);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Queued with an empty setup action; the prefab shows as it is.
        /// </summary>
        private void displayWhatsNewScreen()
        {
            GameObject whatsNewScreenPrefab = ResourceManager.sharedManager.LoadPrefab("WhatsNewScreen", lobbyStageSettings.lobbyTag);
            addPauseLauncherWithPrefab(whatsNewScreenPrefab, (screen) => { });
        }

        /// <summary>
        /// Built directly, outside the modal queue. All three callbacks refresh the balance
        /// display, and collect also fires coins from the collect button. The reward itself is
        /// credited before this by onRaceRewardResponse.
        /// </summary>
        private void displayCompetitionWinScreen(string title, string text, string reward)
        {
            GameObject competitionWinScreen = ResourceManager.sharedManager.LoadPrefab("CompetitionWinScreen");
            GameObject screenObject = Instantiate(competitionWinScreen) as GameObject;
            ICompetitionWinScreen win_screen = screenObject.GetComponent<ICompetitionWinScreen>();
            win_screen.Create(title, text, reward);
            win_screen.OnClose = () =>
            {
                lobbyGUI.setBalance(player.getBalance());
            };

            win_screen.OnCollect = () =>
            {
                lobbyGUI.shootCoinsAnimationFromPosition(win_screen.CollectButtonPosition);
                lobbyGUI.setBalance(player.getBalance());
            };

            win_screen.OnCollectShare = () =>
            {
                lobbyGUI.setBalance(player.getBalance());
            };
        }

        /// <summary>
        /// Unloads every loaded bundle except the lobby's own and those required by the downloaded
        /// stage or the stage being entered. For example, with lobby, A, shared and B loaded, and
        /// the downloaded stage needing B and shared, only A is unloaded.
        /// </summary>
        private void unloadOtherLoadedBundles(string downloadedStage, string currentLoadingStage)
        {
            StageRequirements downloadedStageRequirements = !String.IsNullOrEmpty(downloadedStage) ? GameConfig.data.getStageRequirements(downloadedStage) : null;
            StageRequirements currentLoadingStageRequirements = !String.IsNullOrEmpty(currentLoadingStage) ? GameConfig.data.getStageRequirements(currentLoadingStage) : null;

            // The keys are copied to a list first, because unloading changes the dictionary and
            // modifying it while enumerating it directly would throw.
            List<string> allLoadedBundlesKeys = new List<string>(AssetBundleManager.instance.loadedAssetBundles.Keys);

            foreach (string bundleKey in allLoadedBundlesKeys)
            {
                if (bundleKey == getStageName())
                {
                    continue;
                }
                bool isDownloadedStageDependant = downloadedStageRequirements != null && downloadedStageRequirements.requiredAssetBundles.Contains(bundleKey);
                bool isLoadingStageDependant = currentLoadingStageRequirements != null && currentLoadingStageRequirements.requiredAssetBundles.Contains(bundleKey);
                bool isBundleNeeded = isDownloadedStageDependant || isLoadingStageDependant;

                if (!isBundleNeeded)
                {
                    // Unloads under the "DEFAULT" holder key, unlike the preview screen's hold.
                    AssetBundleManager.instance.UnloadAssetBundle(bundleKey, "DEFAULT");
                }
            }
        }

        /// <summary>
        /// The trail is optional. When present it gets the lobby GUI, the player, trail data and
        /// settings. Its connect reward is 0 for an already-connected player, and
        /// challenge-response stage data is resolved before the chapters are set. Its open requests
        /// go to the same StageOpener as machine taps.
        /// </summary>
        private void setupTrail()
        {
            m_trailManager = GetComponent(typeof(ITrailManager)) as ITrailManager;
            if (m_trailManager != null)
            {
                onLoadingAnimationComplete += m_trailManager.onLoadingaAnimationComplete;

                m_trailManager.setupTrail(lobbyGUI, this, this.player.trailData, player, lobbyStageSettings);

                //set fb connect
                if (player.didConnectToFB())
                {
                    m_trailManager.onFBConnect = () =>
                    {
                        this.onFacebookConnectDone(0);
                    };
                }
                else
                {
                    m_trailManager.onFBConnect = () =>
                    {
                        this.onFacebookConnectDone(GameConfig.data.getFBConnectRewardForPlayer(player));
                    };
                }

                // handle stage data
                if (stageData != null)
                {
                    if (stageData.getStageDataType().Equals(eStageDataType.CHALLENGE_RESPONSE))
                    {
                        m_trailManager.resolveStageData(stageData);
                    }
                }

                // finally open
                m_trailManager.setTrailChapters();
                ITrailManager trailManager = m_trailManager;
                trailManager.onStageOpen += m_stageOpener.startOpenStageRequest;
            }
        }


        /// <summary>
        /// A RaceManager clone left over from an earlier lobby is reused, with no new polling
        /// started. Otherwise one is created and starts polling. In both cases this lobby
        /// subscribes to its events, wraps it in RaceStageData, shares that with the inbox and
        /// checks for a pending race reward.
        /// </summary>
        private void setupRace()
        {
            bool shouldPollInfo = true;
            if (lobbyStageSettings.hasRace)
            {
                // Unity names instantiated prefabs with a "(Clone)" suffix, and this lookup relies
                // on that name.
                GameObject existingRaceManager = GameObject.Find("RaceManager(Clone)");
                if (existingRaceManager == null)
                {
                    raceManager = RaceManager.createRace(player, lobbyStageSettings.lobbyTag);
                }
                else
                {
                    shouldPollInfo = false;
                    raceManager = existingRaceManager.GetComponent<RaceManager>();
                }

                raceManager.onRaceInfoPollingSuccess += this.onRaceInfoPollingSuccess;
                raceManager.timeUpdateEvent += this.updateRaceTimer;
                raceManager.raceTimeOverEvent += this.onRaceTimeOver;
                raceManager.onRaceStateChange += this.onRaceStateChange;
                raceManager.gotNoRaceResponse += this.onNoRaceResponse;
 
                if (shouldPollInfo)
                {
                    raceManager.StartPollingInfo();
                }

                raceStageData = new RaceStageData(raceManager);

                if (GameConfig.data.HAS_INBOX_SERVICE && InboxService.IsAlive)
                {
                    InboxService.instance.setRaceData(raceStageData);
                }
                raceManager.checkForReward(onRaceRewardResponse);
            }
        }

        /// <summary>
        /// Ignored while a post-resume poll is pending. With an active, connected race it reopens
        /// the leaderboard cached on the race GUI, or instantiates one under the lobby, anchors it
        /// to the main camera and links it to the race manager. Otherwise it shows the not-active
        /// or no-connection message, depending on connection state.
        /// </summary>
        private void onCompetitionInfoPressed()
        {
            if (shouldRegenerateBoardOnNextPoll == true)
            {
                return;
            }

            if (raceManager != null && raceManager.isRaceEnabled && raceManager.isRaceConnected)
            {
                IRaceLobbyGUI raceLobbyGUI = ((MonoBehaviour)lobbyGUI).gameObject.GetComponent(typeof(IRaceLobbyGUI)) as IRaceLobbyGUI;
                if (raceLobbyGUI != null)
                {

                    raceLeaderboard = raceLobbyGUI.raceLeaderboard;
                    if (raceLeaderboard != null)
                    {
                        raceLeaderboard.GetComponent<RaceLeaderboardScript>().setLobbyStateOpen();
                        raceLeaderboard.GetComponent<RaceLeaderboardScript>().onRaceInfoPollingSuccess();
                        return;
                    }

                    GameObject raceLeaderboardPrefab = ResourceManager.sharedManager.LoadPrefab("RaceLeaderboard", lobbyStageSettings.lobbyTag);
                    raceLeaderboard = Instantiate(raceLeaderboardPrefab) as GameObject;
                    raceLeaderboard.GetComponent<tk2dCameraAnchor>().AnchorCamera = Camera.main;
                    raceLeaderboard.transform.parent = this.gameObject.transform;
                    // Offsets the new leaderboard by -2 on local z from its prefab position.
                    raceLeaderboard.transform.localPosition = raceLeaderboard.transform.localPosition + new Vector3(0, 0, -2);

                    RaceLeaderboardScript script = raceLeaderboard.GetComponent<RaceLeaderboardScript>();
                    script.grayOutLeaderboardOnMachineEnter(false);
                    script.setLobbyStateOpen();
                    script.setRaceManager(raceManager);
                    raceLobbyGUI.raceLeaderboard = raceLeaderboard;
                }
                    
            }
            else
            {
                IRaceLobbyGUI raceLobbyGUI = ((MonoBehaviour)lobbyGUI).gameObject.GetComponent(typeof(IRaceLobbyGUI)) as IRaceLobbyGUI;
                if (raceManager != null)
                {
                    if (raceManager.isRaceConnected)
                    {
                        raceLobbyGUI.showRaceNotActive();
                    }
                    else
                    {
                        raceLobbyGUI.showRaceNoConnection();
                    }

                }
            }
        }

        /// <summary>
        /// The set is unchanged only when the lengths match and every previous machine is still
        /// present. For example, A,B then B,A is unchanged, A,B then A,C is changed, and a missing
        /// snapshot counts as changed. A change recomputes locks, takes a new snapshot and updates
        /// the GUI. An open leaderboard refreshes on every poll.
        /// </summary>
        private void onRaceInfoPollingSuccess()
        {
            if (shouldRegenerateBoardOnNextPoll == true)
            {
                shouldRegenerateBoardOnNextPoll = false;
            }

            bool machineChanged = false;
            if (activeLobbyRaceMachines != null && activeLobbyRaceMachines.Length == raceManager.raceMachines.Count)
            {
                foreach (string machine in activeLobbyRaceMachines)
                {
                    if (!raceManager.raceMachines.Contains(machine))
                    {
                        machineChanged = true;
                        break;
                    }
                }
            }
            else
            {
                machineChanged = true;
            }

            if (machineChanged)
            {
                updateLocksState();
                activeLobbyRaceMachines = raceManager.raceMachines.ToArray();
                lobbyGUI.setCompetitionMachinesByName(raceManager.raceMachines.ToArray());
            }

            if (raceLeaderboard != null && raceManager.isRaceEnabled)
            {
                raceLeaderboard.GetComponent<RaceLeaderboardScript>().onRaceInfoPollingSuccess();
            }
        }

        /// <summary>
        /// Skipped while waiting for the post-resume poll. Otherwise it shows the formatted race
        /// time when connected and enabled, and ticks an open leaderboard.
        /// </summary>
        private void updateRaceTimer()
        {
            if (shouldRegenerateBoardOnNextPoll == true)
            {
                return;
            }

            if (raceManager.isRaceConnected && raceManager.isRaceEnabled)
            {
                lobbyGUI.setCompetitionTimeLeft(raceManager.formattedRaceTime);
            }

            if (raceLeaderboard != null && raceManager.isRaceEnabled)
            {
                raceLeaderboard.GetComponent<RaceLeaderboardScript>().updateRaceTimer();
            }
        }

        /// <summary>
        /// Credits the reward first, then shows the win screen with no title, the server's text and
        /// the formatted amount. The screen's callbacks then repaint the balance.
        /// </summary>
        private void onRaceRewardResponse(long reward, string text)
        {
            player.addBalance(reward);

            displayCompetitionWinScreen(null, text, Tools.getNumericFormatString(reward));
        }

        /// <summary>
        /// timerText is used only when there is no enabled race. The raceManager truth test uses
        /// Unity's object conversion, so a destroyed manager also takes that branch. Every path
        /// ends with a lock pass.
        /// </summary>
        private void setupRaceGui(string timerText = RACE_CONNECTING)
        {
            if (raceManager && raceManager.isRaceEnabled)
            {
                activeLobbyRaceMachines = raceManager.raceMachines.ToArray();
                lobbyGUI.setCompetitionMachinesByName(activeLobbyRaceMachines);
                if (raceManager.isRaceConnected)
                {
                    lobbyGUI.setCompetitionTimeLeft(raceManager.formattedRaceTime);
                    lobbyGUI.setCompetitionActive(true);
                    updateLocksState();
                }
                else
                {
                    lobbyGUI.setCompetitionTimeLeft(RACE_NO_CONNECTION);
                    lobbyGUI.setCompetitionActive(false);
                    updateLocksState();
                }
            }
            else
            {
                lobbyGUI.setCompetitionActive(false);
                updateLocksState();
                lobbyGUI.setCompetitionTimeLeft(timerText);
            }
        }

        /// <summary>
        /// The checks are independent, so one transition can trigger several of them. From an
        /// active race to no race, the GUI resets, the race is disabled, and the timer then shows
        /// "No Active Race". From first connection to an active race, setupRaceGui runs twice and
        /// the leaderboard's race starts.
        /// </summary>
        private void onRaceStateChange(e_raceStates previousState, e_raceStates currentState)
        {
            if (previousState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE) && currentState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE))
            {
                this.setupRaceGui(RACE_CONNECTING);
                onRaceDisabled();
            }

            if (currentState.Equals(e_raceStates.CONNECTED_WITH_NO_RACE_STATE))
            {
                lobbyGUI.setCompetitionTimeLeft(RACE_NO_ACTIVE_RACE);
            }

            if (previousState.Equals(e_raceStates.FIRST_CONNECTION_STATE) && currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
            {
                this.setupRaceGui(RACE_CONNECTING);
                updateLocksState();
                if (raceLeaderboard != null)
                {
                    raceLeaderboard.GetComponent<RaceLeaderboardScript>().onRaceStart();
                }

            }

            if (currentState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE))
            {
                lobbyGUI.setCompetitionTimeLeft(RACE_NO_CONNECTION);
                lobbyGUI.setCompetitionNoConnectionState();
                updateLocksState();
            }

            // Only a drop from an active race to no internet tells an open leaderboard about the
            // mid-race disconnect.
            if (previousState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE) &&
                currentState.Equals(e_raceStates.NO_INTERNET_CONNECTION_STATE) &&
                raceLeaderboard != null)
            {
                raceLeaderboard.GetComponent<RaceLeaderboardScript>().handleMidRaceDisconnect();
            }

            if (currentState.Equals(e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE))
            {
                this.setupRaceGui(RACE_CONNECTING);
            }
        }

        /// <summary>
        /// Marks the competition as over, relocks machines that were open only because of the race,
        /// and tells an open leaderboard.
        /// </summary>
        private void onRaceDisabled()
        {
            lobbyGUI.setCompetitionOverState();
            updateLocksState();

            if (raceLeaderboard  != null)
            {
                raceLeaderboard.GetComponent<RaceLeaderboardScript>().onRaceDisabled();
            }
        }

        /// <summary>
        /// The timer shows "No Active Race" and race-only unlocks are withdrawn.
        /// </summary>
        private void onRaceTimeOver()
        {
            setupRaceGui(RACE_NO_ACTIVE_RACE);
            onRaceDisabled();
        }

        /// <summary>
        /// Pausing destroys the leaderboard. Resuming flags a pending regeneration and sends a
        /// manual poll, so taps and timer ticks are ignored until that poll succeeds or comes back
        /// with no race.
        /// </summary>
        void OnApplicationPause(bool isApplicationPaused)
        {
            if (isApplicationPaused)
            {
                if (raceLeaderboard != null)
                {
                    Destroy(raceLeaderboard);
                }
            }
            else
            {
                if (raceManager != null)
                {
                    shouldRegenerateBoardOnNextPoll = true;
                    lobbyGUI.setCompetitionTimeLeft(RACE_CONNECTING);
                    raceManager.pollInfoManualy();
                }
            }
        }

        /// <summary>
        /// Clears the pending-regeneration flag, so taps and timer ticks work again, and shows the
        /// no-race state.
        /// </summary>
        private void onNoRaceResponse()
        {
            shouldRegenerateBoardOnNextPoll = false;
            setupRaceGui(RACE_NO_ACTIVE_RACE);
        }

        /// <summary>
        /// Only lobbies with a trail let the GUI handle back. True means the GUI consumed the
        /// press; false leaves it to the caller.
        /// </summary>
        public override bool OnBackButtonPress()
        {
            if (m_trailManager != null)
            {
                if (this.lobbyGUI.OnBackButtonPress())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Localizes the rating prompt's button labels, title and message, inserting APP_NAME into
        /// the "Rate {0}" and "Rate Message" formats.
        /// </summary>
        private void setupUnirateMessages()
        {
            UniRate.Instance.cancelButtonLabel = LocalizationManager.sharedManager.GetTextValue("No, Thanks");
            UniRate.Instance.remindButtonLabel = LocalizationManager.sharedManager.GetTextValue("Remind me later");
            UniRate.Instance.rateButtonLabel = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate {0}"), GameConfig.data.APP_NAME);
            UniRate.Instance.messageTitle = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate {0}"), GameConfig.data.APP_NAME);
            UniRate.Instance.message = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate Message"), GameConfig.data.APP_NAME);
        }

        /// <summary>
        /// The subscription is removed in OnDisable, but only if the rating singleton has not been
        /// destroyed.
        /// </summary>
        private void SetupUnirate()
        {
            UniRate.Instance.OnPromptedForRating += ShowRateWindow;
            setupUnirateMessages();
        }


        /// <summary>
        /// The rating prompt waits in the modal queue behind other screens. If the window
        /// implements IRateUsWindow, its contact button opens the contact screen with the rate-us
        /// context.
        /// </summary>
        private void ShowRateWindow()
        {
            ScreenLauncher rateWindowLauncher = addPauseLauncher("RateWindow", (Screen screen) =>
            {
                IRateUsWindow rateUsWindow = screen.gameObject.GetComponent(typeof(IRateUsWindow)) as IRateUsWindow;
                if (rateUsWindow != null)
                {
                    rateUsWindow.init(player, lobbyStageSettings.lobbyTag);
                    rateUsWindow.onContactUs += () => { onContactUsPress(eContactUsContext.RATE_US_SCREEN); };
                }
                AnalyticsManager.sharedManager().reportEvent("rate was prompted", null);
                }
            );
        }
    }
}
