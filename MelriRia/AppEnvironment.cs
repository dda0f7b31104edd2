/*
 * Acts as the app's root MonoBehaviour. In Start it builds the Player, hands it to the singleton
 * managers, opens the first stage and creates the two optional collect components, then keeps
 * running frame, pause and quit hooks. Stages are swapped through ReplaceStage (synchronous
 * prefab), ReplaceStageAsync (prefab or asset-bundle scene) and ReplaceCurrentStageWithStageScene
 * (additive scene load in a coroutine); each consumes the stage's pending data and updates
 * currentStage. The regular and coin-store collect components follow the same flow: collecting
 * adds balance, stores the next collect date on both the player and the component, then
 * reschedules local notifications. Pausing saves player preferences and schedules notifications;
 * resuming clears them and, after five minutes or more away, starts a new analytics session.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

namespace MelriRia
{
    /// <summary>
    /// Most members depend on player, which is created only in Start. collect and coinStoreCollect
    /// exist only when their config flags are set, and currentStage exists only once a stage has
    /// opened.
    /// </summary>
    public class AppEnvironment : MonoBehaviour
    {
        /// <summary>
        /// These strings are passed to the notification helper in Start to report whether the
        /// player has notifications turned on.
        /// </summary>
        private const string ENABLED = "enabled";
        private const string DISABLED = "disabled";

        /// <summary>
        /// DateTime.MinValue means no pause has been seen yet. On resume it makes the five-minute
        /// check skip, so a resume with no earlier pause never starts a new session.
        /// </summary>
        private DateTime lastPauseTime = DateTime.MinValue;

        /// <summary>
        /// Raised through OnCollectChange with the component's label and whether a collect is
        /// available, and only while HAS_COLLECT_COMPONENT is set; the coin-store event below
        /// follows the same rule with its own flag.
        /// </summary>
        public event Action<string, bool> onCollectChange;
        public event Action<string, bool> onCoinStoreCollectChange;
        /// <summary>
        /// Gifts that arrive while nobody is subscribed are parked in pendingSpecialGift and
        /// replayed by subscribeToSpecialGift.
        /// </summary>
        public event Action<SpecialGift> onSpecialGift;
        /// <summary>
        /// Raised only after player preferences load successfully and player.load() has run.
        /// </summary>
        public event Action onSyncedFromServer;

        /// <summary>
        /// Set by the SDK init callback. Resume calls ActivateApp only after this becomes true.
        /// </summary>
        private bool wasFacebookInitialized;
        private Player player;
        /// <summary>
        /// Set in OnApplicationQuit so code running during teardown can check isClosing.
        /// </summary>
        private bool m_IsAppClosing = false;
        public bool isClosing { get { return m_IsAppClosing; } }

        private SpecialGiftService specialGiftService;

        /// <summary>
        /// Invoked with the target name at the start of ReplaceStage and ReplaceStageAsync, before
        /// any loading. The scene-based replace does not raise it itself.
        /// </summary>
        public Action<string> onStageReplace;

        /// <summary>
        /// Created in Start only when their config flags are set, and parented under this object;
        /// otherwise they stay null.
        /// </summary>
        private CollectComponent collect;
        private CollectComponent coinStoreCollect;
        public FeaturedMachineManager featuredMachineManager { get; private set; }

        /// <summary>
        /// Holds at most one gift. A later gift that arrives with no subscribers replaces it.
        /// </summary>
        SpecialGift pendingSpecialGift;



        /// <summary>
        /// The stage now shown. Every swap saves its name in PreviousStageName before destroying it
        /// and putting the new stage here.
        /// </summary>
        private AbstractStage currentStage;
        /// <summary>
        /// Data queued for a stage by name. Each entry is handed to that stage once, the next time
        /// it opens, and is then removed.
        /// </summary>
        private Dictionary<string, IStageData> m_PendingStageData = new Dictionary<string, IStageData>();

        /// <summary>
        /// Null data is ignored, so it never clears an entry already queued. A second call for the
        /// same stage overwrites the first.
        /// </summary>
        public void setPendingStageData(string stage, IStageData data)
        {
            if (data != null)
            {
                if (m_PendingStageData.ContainsKey(stage))
                {
                    m_PendingStageData[stage] = data;
                }
                else
                {
                    m_PendingStageData.Add(stage, data);
                }
            }
        }

        /// <summary>
        /// Read-once: the data is returned and removed together. For example, after
        /// setPendingStageData("lobby", d), the first call returns d and a second call returns null
        /// unless new data was queued.
        /// </summary>
        IStageData getPendingStageData(string stage)
        {
            if (m_PendingStageData.ContainsKey(stage))
            {
                IStageData result = m_PendingStageData[stage];
                m_PendingStageData.Remove(stage);
                return result;
            }
            return null;
        }

        public string PreviousStageName { get; set; }
        /// <summary>
        /// Added to the pool only for the first, non-generic collect notification, so that pool
        /// holds one more entry than the generic one.
        /// </summary>
        private List<string> o_TimeSpecificNotificationMessages =
        new List<string>()
        { 
            "Your BONUS COINS are waiting! Get ‘em while they’re hot."
        };

        /// <summary>
        /// Base pool for every collect notification body. The string picked from it is passed
        /// through the localization lookup before it is sent.
        /// </summary>
        private List<string> o_genericNotificationMessages =
        new List<string>()
        {
            "Your coins are waiting. Come and get them!",
            "Coins are waiting. Collect now!",
            "Your BONUS COINS are waiting! Get ‘em while they’re hot.",
            "Your bonus coins are waiting! Don’t miss out!",
            "Know what time it is? BONUS TIME! Don’t miss out!",
            "Tick tock, don’t have a shock… But you’re ready for another BONUS. Get it now!",
            "Collect your free coins now.", 
            "Collect your bonus coins now!",
            "Your BONUS coins are waiting. Act now!"
        };

        /// <summary>
        /// Headers for regular collect notifications, picked at random per notification and then
        /// localized.
        /// </summary>
        private string[] o_notificationHeaders =
        {
            "Your bonus is ready!",
            "READY FOR A BONUS?",
            "BOOST YOUR BALANCE.",
            "BONUS TIME!",
            "Take a bonus break.",
            "KACHING",
            "Psst…"
        };

        /// <summary>
        /// Header and body pools for the single coin-store notification. Each is picked
        /// independently, so any header can pair with any body.
        /// </summary>
        private string[] o_notificationHeadersCoinStore =
        {
            "IT’S BONUS TIME",
            "CRAZY FOR COINS?",
        };

        private string[] o_notificationBodyCoinStore =
        {
            "PICK UP YOUR DAILY STORE BONUS NOW! GET COINS",
            "COME AND GET YOUR DAILY STORE BONUS. CLAIM COINS",
        };

        /// <summary>
        /// Assigned in Start rather than Awake, so instance returns null until this component's
        /// Start has run.
        /// </summary>
        private static AppEnvironment _instance = null;

        /// <summary>
        /// Maps APP_ID to the header of the forgot-to-collect reminder. The lookup uses the
        /// indexer, so the configured app id needs an entry here.
        /// </summary>
        Dictionary<string, string> appToNotificationHeaderDict = new Dictionary<string, string>()
        { 
           {"vegaswinslots", "Vegas Win"}
        };

        public static AppEnvironment instance
        {
            get
            {
                return AppEnvironment._instance;
            }
        }

        /// <summary>
        /// True whenever no instance is registered, which includes the time before Start has run.
        /// </summary>
        public static bool wasDestroyed
        {
            get
            {
                if (AppEnvironment._instance == null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Unity calls this before objects are destroyed on quit, so isClosing already reads true
        /// during teardown.
        /// </summary>
        void OnApplicationQuit()
        {
            m_IsAppClosing = true;
        }

        /// <summary>
        /// The order matters: player must exist before any manager receives it, the stage opens
        /// before the collect components are built, and analytics gets a session id before
        /// SESSION_START is reported.
        /// </summary>
        void Start()
        {
            AppEnvironment._instance = this;
            // Caps the frame rate at 60 and keeps the screen from sleeping. Update sets the frame
            // rate again every frame.
            Application.targetFrameRate = 60;
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Called only so the shared screen manager exists before any stage opens.
            ScreenManager.sharedManager();
            new AndroidJniPluginHelper().ForceAspectRatioForWiderScreens();

            player = new Player();
            FacebookManager.instance.SetFacebookData(player);
            initCBAndAppsFlyer();

            // Analytics and asset bundle managers receive the same Player object that the stages
            // and collect logic use.
            AnalyticsManager.sharedManager().setPlayer(player);
            AssetBundleManager.instance.SetPlayer(player);
            if (GameConfig.data.HAS_FEATURED_MACHINE_FROM_SERVER)
            {
                featuredMachineManager = new FeaturedMachineManager();
            }                       
            
            // Settings are initialised before modifiers are requested from the server. After that,
            // the saved volume levels are applied as coefficients on the sound manager.
            AppSettingsManager.Init();
            AppSettingsManager.Instance.getModifiersFromServer(player);
            SoundManager.sharedManager().musicValueCoefficient = player.musicVolume;
            SoundManager.sharedManager().effectsValueCoefficient = player.soundEffectVolume;
            if (GameConfig.data.HAS_INBOX_SERVICE)
            {
                InboxService.instance.Setup(player);
            }

            // A stage already placed in the loaded scene as "stage" is adopted as the current
            // stage, with the launch trigger, instead of loading a prefab.
            GameObject currentStageObject = GameObject.Find("stage");
            bool loadStagePrefab = true;
            if (currentStageObject != null)
            {
                AbstractStage currentStageScript = currentStageObject.GetComponent<AbstractStage>() as AbstractStage;
                InitStageScript(currentStageScript, StageOpenTriggerType.OnApplicationLaunch, null);
                currentStage = currentStageScript;
                loadStagePrefab = false;
            }

            // A configured opening stage overrides the first stage.
            string stageToOpen = GameConfig.data.FIRST_STAGE;
            if (GameConfig.data.HAS_OPENING_STAGE)
            {
                stageToOpen = GameConfig.data.OPENING_STAGE;
            }

            // The first-time experience applies only when its flag is on, the player is still at
            // initial score and level, and the saved flag says it was not seen. It picks the first
            // machine bundle with version 0 in configuration order and forces a prefab load, which
            // replaces a stage found in the scene.
            bool isFTESeen = PlayerPreferencesWriter.GetBool(PlayerPreferencesWriter.DID_SEE_FIRST_TIME_EXPERIENCE_KEY);
            if (GameConfig.data.HAS_MACHINE_FIRST_TIME_EXPERIENCE && !isPlayerPerformAnySpin() && !isFTESeen)
            {
                foreach (AssetBundleConfiguration config in GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS)
                {
                    if (config.assetBundleType == AssetBundleType.Machine && config.version == 0)
                    {
                        stageToOpen = config.name;
                        loadStagePrefab = true;
                        break;
                    }
                }
            }

            // The load is synchronous, so currentStage is set by the time Start continues.
            if (loadStagePrefab)
                ReplaceStage(stageToOpen, StageOpenTriggerType.OnApplicationLaunch);
            
            // The component takes its next collect time from the player, so the countdown carries
            // over from earlier sessions.
            if (GameConfig.data.HAS_COLLECT_COMPONENT)
            {
                GameObject collectObj = new GameObject("collectComponent");
                collect = collectObj.AddComponent(typeof(CollectComponent)) as CollectComponent;
                
                collect.setComponentType(eCollectComponentType.REGULAR_COLLECT);
                collect.onCollectChange += OnCollectChange;
                collect.setNextCollectDate(player.getNextCollectDate());

                collect.transform.parent = transform;
            }

            // Same setup as the regular component, but it reads the coin-store date and forwards
            // changes through OnCoinStoreCollectChange.
            if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
            {
                GameObject coinStoreCollectObj = new GameObject("coinStoreCollectComponent");
                coinStoreCollect = coinStoreCollectObj.AddComponent(typeof(CollectComponent)) as CollectComponent;

                coinStoreCollect.setComponentType(eCollectComponentType.COIN_STORE_COLLECT);
                coinStoreCollect.onCollectChange += OnCoinStoreCollectChange;
                coinStoreCollect.setNextCollectDate(player.getNextCoinStoreCollectDate());

                coinStoreCollect.transform.parent = transform;
            }

            // The player is in the app now, so delivered notifications and the pending
            // forgot-to-collect reminder are cleared.
            NotificationManager.ClearRecivedNotifications();
            removeForgotToTakeCollectBonusNotification();

            // These calls are made only to create the singletons.
            GameSettingsManager.sharedManager();
            BillingManager.sharedManager();
            AppStateManager.sharedManager();
            AdManager.instance.setPlayer(player);
            AdManager.instance.LoadAdUrl(player);
            AdManager.instance.LoadShouldDisplayAds(player);
            AdManager.instance.preFetchMoreGames(player);
            
            // The check reports back through manageSpecialGift, which shows any gift found or
            // parks it.
            specialGiftService = new SpecialGiftService(); 
            specialGiftService.checkForSpecialGift(player,new Action(manageSpecialGift));
            
            CoinStoreManager.instance.setPlayer(player);
            // When a daily sale comes back, its image URL is passed to the ad manager and the sale
            // promo opens.
            CoinStoreManager.instance.getDailySale((string saleImageUrl) =>
                {
                    AdManager.instance.setSalePromoImageURL(saleImageUrl);
                    AdManager.instance.openSalePromo();
                });


            // The push helper gets the player's device id and the current on/off notification
            // state from the player.
            GameObject oneSignalObject = new GameObject("OneSignalHelper");
            OneSignalHelper oneSignalHelper = oneSignalObject.AddComponent<OneSignalHelper>();
            oneSignalHelper.setDeviceID(player.getDeviceId());

            if (player.getNotificationState())
            {
                oneSignalHelper.setNotificationState(ENABLED);
            }
            else
            {
                oneSignalHelper.setNotificationState(DISABLED);
            }

            // Attribution SDK options are set only when a dev key is configured.
            // initCBAndAppsFlyer also sets the same customer id earlier in Start.
            if (!string.IsNullOrEmpty(GameConfig.data.APPSFLYER_DEV_KEY))
            {
                AppsFlyer.setCollectIMEI(false);
                AppsFlyer.setCollectAndroidID(false);
                AppsFlyer.setCustomerUserID(player.getDeviceId());
            }

            // Launch shows the same interstitial and promotion as a resume after five minutes or
            // more away.
            AdManager.instance.ShowInterstitial("Application UnPause");
            AdManager.instance.showPromotion("Application UnPause");
           
            // With no app id configured, SDK init is skipped with a warning, so onFBInit never
            // runs and resume never calls ActivateApp.
            if (!string.IsNullOrEmpty(GameConfig.data.FB_APP_ID))
            {
                Debug.Log("Starting Facebook");
                Facebook.Unity.FB.Init(GameConfig.data.FB_APP_ID, null, true, true, true, false, true, null, "en_US", null, onFBInit);
            }else
            {
                Debug.LogWarning("FB APP ID is not configured in this game");
            }
            
            // A fresh GUID per launch becomes the session_id shared by later analytics events. A
            // resume after five minutes or more away replaces it.
            string session_id = generateSessionId();
            AnalyticsManager.sharedManager().setPersistentSharedParameter("session_id", session_id);

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("SESSION_START");
            AnalyticsManager.sharedManager().reportEvent("App finished Loading");            

            SetupUnirate();

            LogManager.sharedManager.Log("AppEnvironment Finished Loading");

            // The load is asynchronous. On success the player reloads and onSyncedFromServer
            // fires, possibly after Start has returned.
            syncPlayerPrefs();

            // Clears the app icon badge on launch.
            ShortCutBadger shortCutBadger = new ShortCutBadger();
            shortCutBadger.resetBadgeNumber();
        }

        /// <summary>
        /// Returns "N/A" when no stage has been opened yet.
        /// </summary>
        public string getStageName()
        {
            if (currentStage != null)
            {
                return currentStage.getStageName();
            }
            return "N/A";
        }

        string generateSessionId()
        {
            return System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Chooses a load path from the stage configuration. Lobby bundles with a version above 0
        /// that are not loaded yet are downloaded first. Lobby stages marked loadFromScene open by
        /// additive scene load. Everything else, including names with no configuration, loads as a
        /// prefab asynchronously. Every prefab path consumes the stage's pending data before
        /// calling the private ReplaceStage.
        /// </summary>
        public void ReplaceStageAsync(string stageName, StageOpenTriggerType openTriggerType, Action OnReplaceStageComplete)
        {
            if (onStageReplace != null)
                onStageReplace(stageName);
            AssetBundleConfiguration stageConfig = GameConfig.data.getStageConfiguration(stageName);
            if (stageConfig != null &&
            stageConfig.assetBundleType == AssetBundleType.Lobby)
            {
                if (stageConfig.getVersion() > 0 &&
                !AssetBundleManager.instance.isAssetBundleLoaded(stageConfig.name))
                {
                    StageRequirements stageRequirements = GameConfig.data.getStageRequirements(stageConfig.name);
                    // If the download fails, the first stage's prefab is loaded instead, while the
                    // requested name and its pending data are still passed on.
                    AssetBundleManager.instance.DownloadAssetBundlesForStage(stageRequirements, (name, info) =>
                        {
                            if (info.result == AssetBundleManager.DownloadCompletionResult.DownloadSucceeded)
                            {
                                // The coroutine consumes pending data for scene loads itself. The
                                // completion callback and endTransition run here only when a
                                // callback was supplied.
                                if (stageConfig.loadFromScene)
                                    ReplaceCurrentStageWithStageScene(stageName, false, () =>
                                        {
                                            if (OnReplaceStageComplete != null)
                                            {
                                                OnReplaceStageComplete();
                                                AdManager.instance.endTransition();
                                            }
                                        });
                                else
                                    ResourceManager.sharedManager.LoadPrefabAsync("stage", stageName, (GameObject stagePrefab) =>
                                        {
                                            IStageData pendingData = getPendingStageData(stageName);
                                            ReplaceStage(stagePrefab, stageName, openTriggerType, OnReplaceStageComplete, pendingData);
                                        });
                            }
                            else
                            {
                                ResourceManager.sharedManager.LoadPrefabAsync("stage", GameConfig.data.FIRST_STAGE, (GameObject stagePrefab) =>
                                    {
                                        IStageData pendingData = getPendingStageData(stageName);
                                        ReplaceStage(stagePrefab, stageName, openTriggerType, OnReplaceStageComplete, pendingData);
                                    });
                            }
                        });
                }
                else
                {
                    if (stageConfig.loadFromScene)
                        ReplaceCurrentStageWithStageScene(stageName, false, () =>
                            {
                                if (OnReplaceStageComplete != null)
                                {
                                    OnReplaceStageComplete();
                                    AdManager.instance.endTransition();
                                }
                            });
                    else
                        ResourceManager.sharedManager.LoadPrefabAsync("stage", stageName, (GameObject stagePrefab) =>
                            {
                                IStageData pendingData = getPendingStageData(stageName);
                                ReplaceStage(stagePrefab, stageName, openTriggerType, OnReplaceStageComplete, pendingData);
                            });
                }
            }
            else
            {
                ResourceManager.sharedManager.LoadPrefabAsync("stage", stageName, (GameObject stagePrefab) =>
                    {
                        IStageData pendingData = getPendingStageData(stageName);
                        ReplaceStage(stagePrefab, stageName, openTriggerType, OnReplaceStageComplete, pendingData);
                    });
            }
        }

        /// <summary>
        /// Synchronous variant used at launch. The prefab loads immediately, so the new stage is
        /// current when this returns.
        /// </summary>
        public void ReplaceStage(string stageName, StageOpenTriggerType openTriggerType)
        {
            if (onStageReplace != null)
                onStageReplace(stageName);
            GameObject stagePrefab = ResourceManager.sharedManager.LoadPrefab("stage", stageName);
            ReplaceStage(stagePrefab, stageName, openTriggerType, null, getPendingStageData(stageName));
        }

        /// <summary>
        /// The ad manager transition starts before the coroutine, and ReplaceCurrentStageAndNotify
        /// ends it.
        /// </summary>
        public void ReplaceCurrentStageWithStageScene(string stageSceneName, bool waitForNewStageToBeReady = true, Action onCompletion = null)
        {
            AdManager.instance.startTransition();
            StartCoroutine(ReplaceCurrentStageWithStageSceneCoroutine(stageSceneName, waitForNewStageToBeReady, onCompletion));
        }

        IEnumerator ReplaceCurrentStageWithStageSceneCoroutine(string stageSceneName, bool waitForNewStageToBeReady, Action onCompletion)
        {
            // An additive load keeps the current stage alive, so both stages exist while the new
            // one initialises.
            AsyncOperation loadLevelAsyncOperation = Application.LoadLevelAdditiveAsync(stageSceneName);
            yield return loadLevelAsyncOperation;

            // Shifts the old stage 20 units along z so it sits apart from the newly loaded one
            // until it is destroyed.
            Vector3 currStagePos = currentStage.transform.position;
            currStagePos.z += 20;
            currentStage.transform.position = currStagePos;

            // Transition buttons stay disabled on both stages until the swap completes, so another
            // transition cannot start mid-swap.
            currentStage.setStageTransitionButtonsEnabledStatus(false);

            // The new stage is the first AbstractStage found that is not the current one, so the
            // loaded scene is expected to add exactly one.
            AbstractStage[] stages = GameObject.FindObjectsOfType<AbstractStage>();
            AbstractStage newStage = null;
            foreach (AbstractStage stage in stages)
            {
                if (stage != currentStage)
                {
                    newStage = stage;
                    break;
                }
            }
            newStage.setStageTransitionButtonsEnabledStatus(false);

            // Shared analytics parameters are cleared before the new stage is initialised, so the
            // old stage's parameters do not carry over.
            AnalyticsManager.sharedManager().ClearSharedParameters();
            InitStageScript(newStage, StageOpenTriggerType.OpenedFromAnotherStage, getPendingStageData(stageSceneName));
            // The old stage is told to close first. With waitForNewStageToBeReady, the swap waits
            // for the new stage's open callback; otherwise it happens at once.
            currentStage.close(null);
            if (waitForNewStageToBeReady)
                newStage.open(() =>
                    {
                        ReplaceCurrentStageAndNotify(newStage, () =>
                            {
                                if (onCompletion != null)
                                    onCompletion();
                                newStage.setStageTransitionButtonsEnabledStatus(true);
                            });
                    });
            else
                ReplaceCurrentStageAndNotify(newStage, () =>
                    {
                        if (onCompletion != null)
                            onCompletion();
                        newStage.setStageTransitionButtonsEnabledStatus(true);
                    });
        }

        /// <summary>
        /// Records the outgoing stage's name, destroys it, makes the new stage current and unloads
        /// unused assets. Only then does it run the callback and end the ad transition.
        /// </summary>
        void ReplaceCurrentStageAndNotify(AbstractStage newStage, Action onCompletion)
        {
            PreviousStageName = currentStage.getStageName();
            Destroy(currentStage.gameObject);
            currentStage = newStage;
            Resources.UnloadUnusedAssets();
            if (onCompletion != null)
                onCompletion();
            AdManager.instance.endTransition();
        }

        /// <summary>
        /// Instantiates the prefab and finds its AbstractStage on the root or a child. When a stage
        /// is already shown, that stage's bundles are unloaded except those the new stage also
        /// needs, and the new stage's streaming bundles are requested.
        /// </summary>
        void ReplaceStage(GameObject stagePrefab, string stageName, StageOpenTriggerType openTriggerType, Action OnReplaceStageComplete, IStageData stageData = null)
        {
            GameObject newStageObject = Instantiate(stagePrefab) as GameObject;
            AbstractStage newStageScript = newStageObject.GetComponentInChildren<AbstractStage>() as AbstractStage;
            if (currentStage != null)
            {
                PreviousStageName = currentStage.getStageName();
                // Destroy takes effect only at the end of the frame, so
                // currentStage.getStageName() below still reads the old stage.
                Destroy(currentStage.gameObject);
                List<StageRequirements> stagesReq = GameConfig.data.STAGES_REQUIREMENTS;
                // List.Find returns null when no requirements entry matches a name. Both results
                // go to the asset bundle manager unchanged.
                StageRequirements oldStageRequierments = stagesReq.Find((StageRequirements stageReq) => { return stageReq.stageName.Equals(currentStage.getStageName()); });
                StageRequirements currentStageReq = stagesReq.Find((StageRequirements stageReq) => { return stageReq.stageName.Equals(stageName); });
                //unload old stage resources:
                AssetBundleManager.instance.unloadOldStageAndKeepNewStage(oldStageRequierments, currentStageReq);
                AssetBundleManager.instance.DownloadRequiredStreamingBundles(currentStageReq);
            }

            AnalyticsManager.sharedManager().ClearSharedParameters();
            InitStageScript(newStageScript, openTriggerType, stageData);
            currentStage = newStageScript;
            // Runs after currentStage switches. The callback is optional and runs last.
            Resources.UnloadUnusedAssets();
            if (OnReplaceStageComplete != null)
                OnReplaceStageComplete();
        }

        /// <summary>
        /// Stage data is applied only when non-null, so a stage opened without queued data keeps
        /// its own defaults. Player and trigger type are always set.
        /// </summary>
        private void InitStageScript(AbstractStage stageScript, StageOpenTriggerType openTriggerType, IStageData data = null)
        {
            if (data != null)
                stageScript.setStageData(data);
            stageScript.setPlayer(player);
            stageScript.setOpenTriggerType(openTriggerType);
        }

        /// <summary>
        /// Forwards only while the config flag is on and someone is subscribed.
        /// </summary>
        void OnCollectChange(string newLabel, bool canCollect)
        {
            if (onCollectChange != null && GameConfig.data.HAS_COLLECT_COMPONENT)
            {
                onCollectChange(newLabel, canCollect);
            }
        }

        /// <summary>
        /// Uses the regular collect component directly. That component exists only when
        /// HAS_COLLECT_COMPONENT is set, unlike the coin-store variant below, which checks for
        /// null.
        /// </summary>
        public void initiateCollectUpdate()
        {
            collect.initiateUpdate();
        }

        void OnCoinStoreCollectChange(string newLabel, bool canCollect)
        {
            if (onCoinStoreCollectChange != null && GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
            {
                onCoinStoreCollectChange(newLabel, canCollect);
            }
        }

        public void initiateCoinStoreCollectUpdate()
        {
            if (coinStoreCollect != null)
            {
                coinStoreCollect.initiateUpdate();
            }
        }

        /// <summary>
        /// Rating prompt settings: the prompt becomes due after five counted events, with no day,
        /// use or weekly-use thresholds. It has a two-day remind period, no prompt at launch, no
        /// version restriction and a custom prompt view. Configured rate-us events are then added
        /// to the library's list.
        /// </summary>
        void SetupUnirate()
        {
            UniRate.Create();
            UniRate.Instance.eventsUntilPrompt = 5;
            UniRate.Instance.daysUntilPrompt = 0;
            UniRate.Instance.usesUntilPrompt = 0;
            UniRate.Instance.usesPerWeekForPrompt = 0;
            UniRate.Instance.remindPeriod = 2;
            UniRate.Instance.autoLocalization = false;
            UniRate.Instance.promptAtLaunch = false;
            UniRate.Instance.onlyPromptIfLatestVersion = false;
            UniRate.Instance.useCustomizedPromptView = true;

            // Rate presses and declines are reported to analytics.
            UniRate.Instance.OnUserAttemptToRate += () =>
            {
                AnalyticsManager.sharedManager().reportEvent("rate was pressed");
            };

            UniRate.Instance.OnUserDeclinedToRate += () =>
            {
                AnalyticsManager.sharedManager().reportEvent("rate was declined");
            };
      
            foreach (RateUsEvent rateUsEvent in GameConfig.data.RATE_US_EVENTS_CONFIGURATIONS)
            {
                UniRate.Instance.RateUsEventsList.Add(rateUsEvent);
            }
        }

        /// <summary>
        /// Runs each frame after all Update calls, so anything changed on the player during the
        /// frame reaches saveDirty in the same frame.
        /// </summary>
        void LateUpdate()
        {
            player.saveDirty();
        }

        /// <summary>
        /// Callback of checkForSpecialGift, which runs at launch and on every resume.
        /// </summary>
        void manageSpecialGift()
        {
            if (specialGiftService.HasSpecialGift())
            {
                SpecialGift specialGift = specialGiftService.GetSpecialGift();
                openSpecialGiftScreen(specialGift);
            }else
            {
                LogManager.sharedManager.Log("no special gift for user");
            }
        }

        /// <summary>
        /// With subscribers the gift goes straight to them; otherwise it waits in
        /// pendingSpecialGift.
        /// </summary>
        void openSpecialGiftScreen(SpecialGift gift)
        {
            if (onSpecialGift != null) onSpecialGift(gift);
            else pendingSpecialGift = gift;
            LogManager.sharedManager.Log(gift.Message);
        }

        /// <summary>
        /// Adds the handler, then replays any parked gift. The replay goes through the event, so
        /// every current handler receives it, and the slot is then cleared so the gift is delivered
        /// once.
        /// </summary>
        public void subscribeToSpecialGift(Action<SpecialGift> onSpecialGift)
        {
            this.onSpecialGift += onSpecialGift;
            if (pendingSpecialGift != null)
            {
                this.onSpecialGift(pendingSpecialGift);
                pendingSpecialGift = null;
            }
        }
        
        /// <summary>
        /// Marks the SDK as ready so resumes can report app activation, then fetches the player's
        /// profile details.
        /// </summary>
        void onFBInit()
        {
            wasFacebookInitialized = true;
            FacebookManager.instance.getFacebookDetails(player);
        }

        /// <summary>
        /// Caches the ad SDK's more-apps content if it is not cached yet. When a dev key is
        /// configured, it also sets the attribution key and the device id as customer id.
        /// </summary>
        void initCBAndAppsFlyer()
        {
            if (!Chartboost.hasMoreApps(CBLocation.Default))
            {
                Chartboost.cacheMoreApps(CBLocation.Default);
            }

            if (!string.IsNullOrEmpty(GameConfig.data.APPSFLYER_DEV_KEY))
            {
                AppsFlyer.setAppsFlyerKey(GameConfig.data.APPSFLYER_DEV_KEY);
                AppsFlyer.setCustomerUserID(player.getDeviceId());
            }
        }

        /// <summary>
        /// Returns the bonus for the given level, as computed by the regular collect component.
        /// </summary>
        public int getCollectAmountForLevel(int level)
        {
            return collect.getCollectBonus(level);
        }

        public bool canCollect()
        {
            return collect.canCollect();
        }

        /// <summary>
        /// Pays out the bonus for the player's current level, then saves the next collect date on
        /// the player and copies the stored value back into the component. It then reschedules all
        /// collect notifications and reports HOURLY_COLLECT with the amount and the progression.
        /// Returns the amount paid. The method does not check canCollect itself, so callers check
        /// it first.
        /// </summary>
        public int Collect()
        {
            int amountToCollect = collect.getCollectBonus(player.getLevel());
            player.addBalance(amountToCollect);
            player.increaseEventCounter();

            DateTime nextCollectTime = collect.makeNextCollectDate();
            player.setNextCollectDate(nextCollectTime);
            collect.setNextCollectDate(player.getNextCollectDate());
            setAllCollectionNotifications();

            string collectProgressionString;
            int collectProgression = collect.getCollectProgression();
            collectProgressionString = collectProgression.ToString();
            Dictionary<string, string> additionalParameters = new Dictionary<string, string>() { { "collectAmount", amountToCollect.ToString() }, { "collectProgression", collectProgressionString } };
            {
                Dictionary<string, string> parameters = Reporter.makeStandardReportWithParameters(player, additionalParameters);
                AnalyticsManager.sharedManager().reportEvent("HOURLY_COLLECT", parameters);
            }

            return amountToCollect;
        }

        public bool canCollectCoinStoreBonus()
        {
            return coinStoreCollect.canCollect();
        }

        /// <summary>
        /// Same flow as Collect for the coin-store component. It also marks that the player has
        /// taken the coin-store bonus, and reports HOURLY_COIN_STORE_COLLECT without progression.
        /// </summary>
        public void CollectCoinStoreBonus()
        {
            int amountToCollect = coinStoreCollect.getCollectBonus(player.getLevel());
            player.addBalance(amountToCollect);
            player.increaseEventCounter();

            if (!player.hasTakenCoinStoreBonus)
            {
                player.hasTakenCoinStoreBonus = true;
            }

            DateTime nextCollectTime = coinStoreCollect.makeNextCollectDate();
            player.setNextCollectCoinStoreDate(nextCollectTime);
            coinStoreCollect.setNextCollectDate(player.getNextCoinStoreCollectDate());
            setCoinStoreCollectNotifications();

            {
                Dictionary<string, string> additionalParameters = new Dictionary<string, string>() { { "collectAmount", amountToCollect.ToString() } };
                Dictionary<string, string> parameters = Reporter.makeStandardReportWithParameters(player, additionalParameters);
                AnalyticsManager.sharedManager().reportEvent("HOURLY_COIN_STORE_COLLECT", parameters);
            }
        }

        public int getCollectCoinStoreAmount()
        {
            return coinStoreCollect.getCollectBonus(player.getLevel()); ;
        }

        /// <summary>
        /// The header and body are random picks passed through localization, then scheduled with
        /// the given delay in seconds and the given id.
        /// </summary>
        void setCollectNotification(int delay, bool isGeneric, int notificationId)
        {
            string notificationHeader = LocalizationManager.sharedManager.GetTextValue(getRandomCollectionNotificationHeader());
            string notificationMessage = LocalizationManager.sharedManager.GetTextValue(getRandomCollectionNotificationBody(isGeneric));
            NotificationManager.SendNotification(player, notificationHeader, notificationMessage, delay, notificationId);
        }

        public void setNewCollectProgression()
        {
            collect.setNewCollectProgression();
        }

        public int getCollectProgression()
        {
            return collect.getCollectProgression();
        }

        /// <summary>
        /// True only when the progression equals the configured count exactly. A value above that
        /// count reads as incomplete.
        /// </summary>
        public bool isProgressiveCollectCompleted()
        {
            return GameConfig.data.NUM_OF_COLLECT_REQUIRED_FOR_BONUS == collect.getCollectProgression();
        }

        public void resetProgressiveCollect()
        {
            collect.resetProgressiveCollect();
        }

        public int getProgressiveCollectWinIndex()
        {
            return collect.getCurrentProgressiveWinIndex;
        }

        /// <summary>
        /// Builds a fresh list on each call. Generic bodies draw from the nine generic messages;
        /// non-generic ones add the time-specific message, giving ten. Next excludes its upper
        /// bound, so the index stays between 0 and count minus 1.
        /// </summary>
        string getRandomCollectionNotificationBody(bool isGeneric)
        {
            List<string> collectionMessages = new List<string>(o_genericNotificationMessages);
                                        
            if (!isGeneric)
            {
                for (int i = 0; i < o_TimeSpecificNotificationMessages.Count; i++)
                {
                    collectionMessages.Add(o_TimeSpecificNotificationMessages[i]);
                }
            }

            int numOfMessages = collectionMessages.Count;
            System.Random rnd = new System.Random();
            int messageIndex = rnd.Next(0, numOfMessages);

            return collectionMessages[messageIndex];
        }

        /// <summary>
        /// With seven headers, Next(0, 7) yields an index from 0 to 6.
        /// </summary>
        string getRandomCollectionNotificationHeader()
        {
            int numOfHeaders = o_notificationHeaders.Length;
            System.Random rnd = new System.Random();
            int messageIndex = rnd.Next(0, numOfHeaders);

            return o_notificationHeaders[messageIndex];
        }

        /// <summary>
        /// UnityEngine.Random.Range with int arguments excludes the upper bound, so with two
        /// entries it returns 0 or 1.
        /// </summary>
        string getRandomCoinStoreCollectionNotificationHeader()
        {
            int index = UnityEngine.Random.Range(0, o_notificationHeadersCoinStore.Length);
            return o_notificationHeadersCoinStore[index];
        }

        string getRandomCoinStoreCollectionNotificationBody()
        {
            int index = UnityEngine.Random.Range(0, o_notificationBodyCoinStore.Length);
            return o_notificationBodyCoinStore[index];
        }

        /// <summary>
        /// Treats the player as having spun when score or level differs from its initial value. A
        /// player still at both initial values counts as never having spun.
        /// </summary>
        private bool isPlayerPerformAnySpin()
        {
            return !(player.getScore() == GameData.INITIAL_SCORE && player.getLevel() == GameData.INITIAL_LEVEL);
        }

        /// <summary>
        /// Unity reports the Android back button as Escape. Back does nothing while an ad
        /// impression is visible. Otherwise an interstitial is shown to players who have not spun,
        /// then the top screen and then the stage get a chance to handle the press. The exit dialog
        /// appears only if neither handles it.
        /// </summary>
        void Update()
        {
            Application.targetFrameRate = 60;
            // Setting this local to true lets the back-button path run on other platforms.
            bool mockAndroid = false;
            if (Application.platform == RuntimePlatform.Android || mockAndroid)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (Chartboost.isImpressionVisible())
                    {
                        return;
                    }
                    if (!isPlayerPerformAnySpin())
                    {
                        AdManager.instance.ShowInterstitial("pressed back with score '0'");
                    }
                    if (!ScreenManager.sharedManager().CloseTopScreenByBackButton() && !currentStage.OnBackButtonPress())
                    {
                        Dialog dialog = DialogManager.sharedManager().displayDialog(DialogManager.EXIT_DIALOG_NAME, "Are you sure you want to exit?", "Yes", "No", GameConfig.data.FIRST_STAGE);
                        if (dialog != null)
                        {
                            // Both buttons release the same "exit" pause key taken here, so pause
                            // and unpause stay paired.
                            PauseManager.sharedManager().Pause("exit");
                            dialog.onButton1Press = () =>
                            {                              
                                LogManager.sharedManager.Log("Exit");
                                PauseManager.sharedManager().UnPause("exit");
                                
                                AnalyticsManager.sharedManager().reportEvent("Application Quit");                                
                                
                                // Before quitting, the same notifications as on pause are
                                // scheduled when a bonus is ready.
                                if (GameConfig.data.HAS_COLLECT_COMPONENT)
                                {
                                    if (collect != null && collect.canCollect())
                                    {
                                        setAllCollectionNotifications();
                                        setForgotToTakeCollectBonusNotification();
                                    }
                                }

                                if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
                                {
                                    if (coinStoreCollect != null && coinStoreCollect.canCollect())
                                    {
                                        setCoinStoreCollectNotifications();
                                    }
                                }

                                Application.Quit();
                            };
                            dialog.onButton2Press = () =>
                            {
                                PauseManager.sharedManager().UnPause("exit");
                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unity calls this with true when the app goes to the background and with false when it
        /// returns.
        /// </summary>
        void OnApplicationPause(bool isApplicationPaused)
        {
            LogManager.sharedManager.Log("Application Paused:" + isApplicationPaused);
            if (player != null)
            {
                if (isApplicationPaused)
                {
                    // save the PlayerPreferences
                    PlayerPreferencesSyncer.savePlayerPrefsToDB(player);
                }
                else
                {
                    AdManager.instance.preFetchMoreGames(player);
                }
            }
            if (isApplicationPaused)
            {
                // Records when the app left, so the resume branch can measure the time away.
                lastPauseTime = System.DateTime.Now;

                // Notifications are scheduled only when a bonus can be collected right now.
                if (GameConfig.data.HAS_COLLECT_COMPONENT)
                {
                    if (collect != null && collect.canCollect())
                    {
                        setAllCollectionNotifications();
                        setForgotToTakeCollectBonusNotification();
                    }
                }

                if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
                {
                    if (coinStoreCollect != null && coinStoreCollect.canCollect())
                    {
                        setCoinStoreCollectNotifications();
                    }
                }
            }
            else
            {
                // Back in the app, so delivered notifications and the forgot-to-collect reminder
                // are cleared.
                NotificationManager.ClearRecivedNotifications();
                removeForgotToTakeCollectBonusNotification();
                
                if (lastPauseTime != System.DateTime.MinValue)
                {
                    System.DateTime now = System.DateTime.Now;
                    System.TimeSpan difference = now.Subtract(lastPauseTime);

                    // Example: a pause at 10:00 and a resume at 10:04 give 4 minutes, and the
                    // session is kept. A resume at 10:05 gives 5, so the app polls the inbox, sets
                    // a new session id and shows an interstitial and promotion.
                    if (difference.TotalMinutes >= 5)
                    {
                        if (GameConfig.data.HAS_INBOX_SERVICE)
                        {
                            InboxService.instance.PollInbox(() => { });
                        }

                        string session_id = generateSessionId();
                        AnalyticsManager.sharedManager().setPersistentSharedParameter("session_id", session_id);
                        LogManager.sharedManager.Log("Application return from background");
                        AdManager.instance.ShowInterstitial("Application UnPause");
                        AdManager.instance.showPromotion("Application UnPause");
                    }
                }

                // Every resume with a player requests the daily sale and reports SESSION_START
                // with the device language, even when the session id was kept.
                if (player != null)
                {
                    CoinStoreManager.instance.setPlayer(player);
                    CoinStoreManager.instance.getDailySale((string saleImageUrl) =>
                        {
                            AdManager.instance.setSalePromoImageURL(saleImageUrl);
                            AdManager.instance.openSalePromo();
                        });
                    Dictionary<string, string> parameters = Reporter.makeStandardReport(player);
                    parameters.Add("device_language", ResourceManager.sharedManager.getDeviceLanguageCode());
                    AnalyticsManager.sharedManager().reportEvent("SESSION_START", parameters);
                }

                // The special gift check runs again on each resume, through the same callback as
                // at launch.
                if(specialGiftService != null)
                    specialGiftService.checkForSpecialGift(player, new Action(manageSpecialGift));

                if (wasFacebookInitialized) {
                    Facebook.Unity.FB.ActivateApp();
                }
            }
        }

        /// <summary>
        /// When notifications are off, existing regular collect notifications are cancelled and
        /// nothing new is scheduled. Otherwise all are cancelled and rescheduled: the first at the
        /// component's initial interval converted to seconds (1.5 hours gives 5400), then at 1, 2,
        /// 4 and 7 days of 86400 seconds each.
        /// </summary>
        public void setAllCollectionNotifications()
        {
            if (!player.getNotificationState())
            {
                NotificationManager.CancelRegularCollectNotifications(player);
                return;
            }

            int[] delayBeforeCollectNotification = {
                (int) (System.Math.Round(collect.getInitialBonusHoursInterval() * 3600f)),
                (int) (1 * 86400),
                (int) (2 * 86400),
                (int) (4 * 86400),
                (int) (7 * 86400)
            };

            NotificationManager.CancelRegularCollectNotifications(player);

            // The first notification uses the initial-collect id and the non-generic body pool.
            // The four follow-ups are generic and take ids 1 to 4 from the loop index.
            int notificationId = (int)eNotificationIds.INITIAL_COLLECT_NOTIFICATION;

            setCollectNotification(delayBeforeCollectNotification[0], false, notificationId);
            for (int i = 1; i < delayBeforeCollectNotification.Length; i++)
            {
                notificationId = i;
                setCollectNotification(delayBeforeCollectNotification[i], true, notificationId);
            }
        }

        /// <summary>
        /// Does nothing unless the config flag is on. With notifications off it cancels the
        /// reminder instead. Otherwise the reminder fires 600 seconds later with a fixed message
        /// and a header looked up by the configured app id.
        /// </summary>
        public void setForgotToTakeCollectBonusNotification()
        {
            if (!GameConfig.data.HAS_FORGOT_TO_COLLECT_NOTIFICATION)
            {
                return;
            }
            
            if (!player.getNotificationState())
            {
                NotificationManager.CancelSpecificNotification((int)eNotificationIds.FORGOT_TO_COLLECT_NOTIFICATION);
                return;
            }

            int delayBeforeCollectNotification = 600; //10 minutes
            int notificationId = (int)eNotificationIds.FORGOT_TO_COLLECT_NOTIFICATION;
            string notificationHeader = appToNotificationHeaderDict[GameConfig.data.APP_ID];
            string notificationMessage = "Oops, you forgot to collect your free coins";
            NotificationManager.SendNotification(player, notificationHeader, notificationMessage, delayBeforeCollectNotification, notificationId);
        }

        public void removeForgotToTakeCollectBonusNotification()
        {
            if (GameConfig.data.HAS_FORGOT_TO_COLLECT_NOTIFICATION)
            {
                NotificationManager.CancelSpecificNotification((int)eNotificationIds.FORGOT_TO_COLLECT_NOTIFICATION);
            }
        }

        /// <summary>
        /// Cancels all earlier coin-store notifications, then schedules one after the component's
        /// initial interval in hours, rounded to whole seconds, with a random header and body. With
        /// notifications off it only cancels.
        /// </summary>
        public void setCoinStoreCollectNotifications()
        {
            int notificationId = (int)eNotificationIds.INITIAL_COIN_STORE_COLLECT_NOTIFICATION;

            if (!player.getNotificationState())
            {
                NotificationManager.CancelCoinStoreCollectNotifications();
                return;
            }

            int delayBeforeCollectNotification = (int)(System.Math.Round((coinStoreCollect.getInitialBonusHoursInterval() * 3600f)));

            NotificationManager.CancelCoinStoreCollectNotifications();

            string notificationHeader = LocalizationManager.sharedManager.GetTextValue(getRandomCoinStoreCollectionNotificationHeader());
            string notificationMessage = LocalizationManager.sharedManager.GetTextValue(getRandomCoinStoreCollectionNotificationBody());
            NotificationManager.SendNotification(player, notificationHeader, notificationMessage, delayBeforeCollectNotification, notificationId);
        }

        /// <summary>
        /// Success and failure are both logged. Only success reloads the player and raises
        /// onSyncedFromServer.
        /// </summary>
        public void syncPlayerPrefs()
        {
            PlayerPreferencesSyncer.instance.loadPlayerPrefsFromDB(
                player,
                () =>
                {
                    LogManager.instance.Log("success synced from DB");
                    player.load();
                    if (onSyncedFromServer != null)
                    {
                        onSyncedFromServer();
                    }
                },
                () =>
                {
                    LogManager.instance.Log("failed to sync from DB");
                }
            );
        }

        /// <summary>
        /// InvokeRepeating finds savePlayerPrefsDB by its name string, so renaming that method
        /// stops the autosave without an error. The first save comes after 30 seconds and repeats
        /// every 30 seconds. Calling this again adds another repeating invoke.
        /// </summary>
        public void StartAutoSavePlayerPrefsDB()
        {
            InvokeRepeating("savePlayerPrefsDB", 30, 30);
        }

        /// <summary>
        /// Public so the repeating invoke above can reach it by name. The pause branch saves
        /// through the same syncer call.
        /// </summary>
        public void savePlayerPrefsDB()
        {
            PlayerPreferencesSyncer.savePlayerPrefsToDB(player);
        }
    }
}
