/*
 * Connects the lobby screen's GUI to the player, inbox, ad, Facebook and balance-tier services,
 * and keeps displayed balances in step with the player's data. Create stores the player and
 * settings and wires the inbox and Facebook-button events. Start then reads that player to set up
 * the tier display, the video-ad offer and the progressive jackpots, so Create has to run first.
 * Most reward callbacks credit the player and then refresh the GUI from the player's new balance.
 * FixedUpdate grows the gold jackpot shown on each jackpot machine button on a timer, and
 * OnDisable and OnDestroy unhook handlers added in Start and Create.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
[RequireComponent(typeof(Lobby))]
public class PandaLobby : MonoBehaviour, ILobbyExtension {
    [SerializeField]
    PandaSlotsLobbyGUI m_GUI;

    Lobby m_BaseLobby;
    Player m_Player;
    /// <summary>
    /// Holds the lobby tag passed to the video promotion screen; only Create sets it.
    /// </summary>
    private LobbyStageSettings m_LobbySettings;

    InboxService inboxService;

    /// <summary>
    /// Set when the ad service says a video may be offered and cleared when a shown video finishes;
    /// onVideoAdReady checks it before showing the promotion.
    /// </summary>
    bool m_ShouldShowVideo;

    [SerializeField]
    PandaNewsStand m_NewsStand;
    PandaBalanceTierComponent balanceTierComponent;
    /// <summary>
    /// Latches that a rise in tier was seen, so the tier-up screen shows once and the flag is
    /// cleared right after.
    /// </summary>
    bool didTierUp = false;

    void Awake () {
        m_BaseLobby = GetComponent<Lobby>();
        // The GUI calls this back on page load so newly shown machine buttons get their jackpots
        // initialized.
        m_GUI.onPageLoad = OnPageLoad;

	      // GetComponent returns null when the component is absent; OnSyncFromServer and OnDestroy
	      // check for null before using it.
	      balanceTierComponent = GetComponent<PandaBalanceTierComponent>();
    }

    private void Start()
    {
        AppEnvironment.instance.onSyncedFromServer += OnSyncFromServer;

        m_GUI.hideVideoPromotion();

        // Reads m_Player, which only Create assigns.
        m_GUI.setTierSystemCollectedPremiumAmount((long)m_Player.getTierPremiumCurrencyAccumulated());

        setInitialProgressiveJackpots(m_GUI.getMachineSettingsForProgressiveJackpotMachines());

        // The answer arrives through onShouldShowVideo, possibly later.
        AdManager.instance.getVideoAdInfoForUser(onShouldShowVideo);

        FacebookManager.instance.OnLogOut += onFBLogOut;
        FacebookManager.instance.OnLogIn += onFBLogIn;

        // If app settings haven't been fetched yet, the settings manager is flagged with
        // setTierForNextSession.
        if (!AppSettingsManager.Instance.wereAppSettingsFetched){
            AppSettingsManager.Instance.setTierForNextSession = true;
        }

        // With the tier system off, the GUI hides it and no tier handlers are hooked. Otherwise
        // the component is seeded with the current balance, and its tier is copied to the player
        // before the GUI is drawn.
        if (!m_Player.getBalanceTierSystemState())
        {
            m_GUI.disableTierSystem();
        }
        else
        {
            balanceTierComponent.setupTierSystem(m_Player.getBalance());
            balanceTierComponent.onTierChange += onBalanceTierChange;
            m_Player.setBalanceTier(balanceTierComponent.getCurrentTier());
            m_GUI.setBalanceTier(m_Player.getBalanceTier(), balanceTierComponent.isMaxTier(), balanceTierComponent.getCurrentProgress(m_Player.getBalance()));
            m_GUI.onBalanceTierClicked += onBalanceTierClick;
            // Each balance change is forwarded to the tier component, which can raise onTierChange
            // and so reach onBalanceTierChange.
            m_Player.onBalanceChanged += () =>
            {
                balanceTierComponent.onplayerBalanceChange(m_Player.getBalance());
            };
        }
    }

    void OnSyncFromServer(){
        // Re-seeds the tiers from the balance after a server sync.
        if(balanceTierComponent!=null)
            balanceTierComponent.setupTierSystem(m_Player.getBalance());
    }

    void OnPageLoad(){
        setInitialProgressiveJackpots(m_GUI.getMachineSettingsForProgressiveJackpotMachines());
    }

    void onShouldShowVideo(bool show, long reward_coins, int reward_gems)
    {
        if (show)
        {
            m_ShouldShowVideo = true;
            // The first callback credits the coin reward, animates it and shows the new balance.
            // The second hides the promotion and asks the ad service again whether another video
            // may be offered.
            AdManager.VideoAdRequest request =
                new AdManager.VideoAdRequest(
                    reward_coins,
                    0,
                    (videoAdRequest) => { 
                        m_Player.addBalance(videoAdRequest.coinReward);
                        m_GUI.shootCoinsAnimationFromPosition(m_GUI.getVideoButtonPosition());
                        m_GUI.setBalance(m_Player.getBalance());
                    },
                    (videoAdRequest) => {
                        m_ShouldShowVideo = false;
                        m_GUI.hideVideoPromotion();
                        AdManager.instance.getVideoAdInfoForUser(onShouldShowVideo);
                    }
                );
            // The promotion appears only after the ad is cached, and then only if
            // m_ShouldShowVideo still holds.
            AdManager.instance.cacheVideoAd(() => { 
                onVideoAdReady();
            });

            
            // Replaces any earlier click handler, so the button opens the promotion for the latest
            // request.
            m_GUI.OnVideoAdBtnClicked = () => {
                PandaVideoPromotionScreen popup = PandaVideoPromotionScreen.Create(request, m_LobbySettings.lobbyTag);
            };
        }
    }

    void onVideoAdReady()
    {
		if (m_ShouldShowVideo) {
			m_GUI.showVideoPromotion();
		}
    }

    public void Create(Player player, LobbyStageSettings settings) {
        m_Player = player;
        m_LobbySettings = settings;

        m_NewsStand.Create(player);

        m_GUI.OnFacebookPress += requestFacebookLogin;
        m_GUI.UpdateFacebookConnectState(FacebookManager.instance.isLoggedIn(), m_Player);

        inboxService = InboxService.instance;
        // The poll's completion callback does nothing; the lobby reacts only through the handlers
        // subscribed below.
        inboxService.PollInbox(() => { });
        inboxService.onMessageCountChange += InboxService_onMessageCountChange;
        inboxService.onBalanceAdd += InboxService_onBalanceAdd;
        inboxService.onPremiumBalanceAdd += InboxService_onPremiumBalanceAdd;

	      inboxService.OnOpenStore += InboxService_OnOpenStore; 
	      inboxService.OnOpenPremiumStore += InboxService_OnOpenPremiumStore;

        inboxService.onStageOpen += InboxService_OnStageOpen;

        m_GUI.onInboxClick += gui_onInboxClick;
        // Shows the count known now; later changes arrive through
        // InboxService_onMessageCountChange.
        m_GUI.setInboxMessagesCount(inboxService.messageCount);
        checkFacebookStageData();
    }

    void checkFacebookStageData(){
        // Only FACEBOOK_REWARD stage data is handled. A positive reward is animated and credited
        // through the base lobby, and the GUI is switched to logged in. Ads are enabled for this
        // stage data whether or not a reward was given.
        if (m_BaseLobby.getStageData() != null && m_BaseLobby.getStageData().getStageDataType() == eStageDataType.FACEBOOK_REWARD){
            FacebookStageData data = (FacebookStageData)m_BaseLobby.getStageData();
            if (data.reward > 0){
                m_GUI.shootCoinsAnimationFromPosition(m_GUI.getFacebookConnectPosition());
                m_BaseLobby.onFacebookConnectDone(data.reward);
                onFBLogIn();
            }
            AdManager.instance.enableAds();
        }
    }

    public void OnInboxClicked()
    {
        // Takes the same path as the GUI's inbox button, with PROMOTION as the open context.
        gui_onInboxClick(InboxServiceUser.INBOX_OPEN_CONTEXT.PROMOTION);
    }

    public void gui_onInboxClick(InboxServiceUser.INBOX_OPEN_CONTEXT openContext)
    {
        GameObject inboxPrefab = ResourceManager.sharedManager.LoadPrefab("Inbox");
        GameObject inboxInstance = GameObject.Instantiate(inboxPrefab) as GameObject;
        // Passing false keeps the prefab's local layout under the lobby's transform.
        inboxInstance.transform.SetParent(this.transform, false);

        InboxServiceUser inboxPopup = inboxInstance.GetComponent<InboxServiceUser>();
        inboxPopup.Setup(inboxService, openContext);
    }


    void InboxService_OnOpenStore()
    {
        m_GUI.OnOpenStore();
    }

	void InboxService_OnOpenPremiumStore() {
		m_GUI.OnOpenPremiumStore();
	}

    void InboxService_OnStageOpen()
    {
        m_GUI.setPersistentData();
    }


    /// <summary>
    /// Animates from the given position, credits the player, then shows the player's resulting
    /// balance.
    /// </summary>
    void InboxService_onBalanceAdd(long balanceAddition, Vector3 position)
    {
        m_GUI.shootCoinsAnimationFromPosition(position);
        m_Player.addBalance(balanceAddition);
        m_GUI.setBalance(m_Player.getBalance());
    }

    /// <summary>
    /// Premium-currency counterpart of InboxService_onBalanceAdd.
    /// </summary>
    void InboxService_onPremiumBalanceAdd(long balanceAddition, Vector3 position)
    {
        m_GUI.shootPremiumCoinsAnimationFromPosition(position);
        m_Player.addPremiumBalance(balanceAddition);
        m_GUI.setPremiumBalance(m_Player.getPremiumBalance());
    }

    void InboxService_onMessageCountChange(int newMessageCount)
    {
        m_GUI.setInboxMessagesCount(newMessageCount);
    }

    void onFBLogOut() {
        m_GUI.UpdateFacebookConnectState(false, m_Player);
    }

    void onFBLogIn() {
        m_GUI.UpdateFacebookConnectState(true, m_Player);
        inboxService.PollInbox(() => { });
    }

    void requestFacebookLogin() {
        // The connect reward is looked up only for a player who has never connected; otherwise 0
        // is passed to onFacebookConnectDone.
        long reward = 0;
        if (!m_Player.didConnectToFB()){
            reward = GameConfig.data.getFBConnectRewardForPlayer(m_Player);
        }
        // On success the base lobby receives the reward and the button shows connected; on failure
        // it shows disconnected.
        FacebookManager.instance.login(m_Player, () => {
            m_BaseLobby.onFacebookConnectDone(reward);
            m_GUI.UpdateFacebookConnectState(true, m_Player);
        }, (result) => {
            m_GUI.UpdateFacebookConnectState(false, m_Player);
        }, true);
    }

    void OnDisable() {
        // The manager's instance is touched only if it hasn't been destroyed.
        if (!FacebookManager.wasDestroyed)
        {
            FacebookManager.instance.OnLogOut -= onFBLogOut;
            FacebookManager.instance.OnLogIn -= onFBLogIn;
        }
        m_GUI.OnFacebookPress -= requestFacebookLogin;
    }

    void FixedUpdate() {
        // Runs each physics step for every jackpot machine button, accumulating elapsed time
        // separately per button.
        foreach (PandaSlotsLobbyMachineButton button in m_GUI.getMachineSettingsForProgressiveJackpotMachines()){
            button.progJackpotTickCounter += Time.deltaTime;
            // Each configured rise interval is split into 4 sub-steps, and each sub-step adds a
            // quarter of the per-tick rise. Example: an interval of 2 s and a rise of 10 give one
            // step every 0.5 s, adding 10/4 = 2 by integer division.
            int ticksPerRiseInterval = 4;
            MachineSettings machineSetting = button.getMachineSettings();
            
            if (machineSetting != null){
                float jackpotRiseIntervalSeconds = machineSetting.JACKPOT_CONFIGURATION.progressiveJackpotConfig.jackpotRiseIntervalSeconds;

                jackpotRiseIntervalSeconds = jackpotRiseIntervalSeconds / ticksPerRiseInterval;

                // At most one step happens per call. Subtracting the interval rather than zeroing
                // the counter keeps the overshoot for the next step.
                if (button.progJackpotTickCounter > jackpotRiseIntervalSeconds) {

                    long jackpotMultiplier;

                    // The shown value is scaled by the multiplier for the max bet at level
                    // Int32.MaxValue, or by 1 when the config has no bet multiplier; the stored
                    // jackpot stays unscaled.
                    if (!machineSetting.JACKPOT_CONFIGURATION.progressiveJackpotConfig.hasBetMultiplier)
                    {
                        jackpotMultiplier = 1;
                    }else{jackpotMultiplier= ProgressiveJackpot.GetJackpotMultiplierByBet(LevelComponent.getMaxBetForLevel(Int32.MaxValue), 
                            machineSetting.JACKPOT_CONFIGURATION.progressiveJackpotConfig);
                    }

                    button.progJackpotTickCounter -= jackpotRiseIntervalSeconds;
                    foreach (ProgressiveJackpotParams progressiveJackpotParams in machineSetting.JACKPOT_CONFIGURATION.progressiveJackpotConfig.progressiveJackpots)
                    {
                        eJackpotType jackpotType = progressiveJackpotParams.jackpotType;

                        // Only GOLD jackpots are advanced; other types fall through the switch
                        // untouched.
                        switch (jackpotType)
                        {
                            case eJackpotType.GOLD:
                                int jackpotRise = progressiveJackpotParams.jackpotRisePerTick;
                                jackpotRise = jackpotRise/ticksPerRiseInterval;
                                m_Player.setGoldProgressiveJackpot(machineSetting.MACHINE_TAG, m_Player.getGoldJackpot(machineSetting.MACHINE_TAG) + jackpotRise);
                                button.onGoldenJackpotChanged( m_Player.getGoldJackpot(machineSetting.MACHINE_TAG) * jackpotMultiplier);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names of machines whose jackpots were already handed to the player. Entries are never
    /// removed, so each machine is initialized at most once per component.
    /// </summary>
    List<String> initializedJackpots = new List<String>();

    void setInitialProgressiveJackpots(List<PandaSlotsLobbyMachineButton> buttonList){
        foreach (PandaSlotsLobbyMachineButton button in buttonList)
        {
            MachineSettings machineSettings = button.getMachineSettings();
            // Buttons met before Create sets m_Player are skipped without being recorded, so a
            // later call retries them.
            if (m_Player != null && !initializedJackpots.Contains(button.machineName))
            {
                m_Player.setInitialProgressiveJackpots(machineSettings);
                initializedJackpots.Add(button.machineName);
            }
        }
    }

    public void setProgressiveJackpotForMachineButton(PandaSlotsLobbyMachineButton button)
    {
        // Makes sure the machine is initialized before its jackpot is read.
        if (!initializedJackpots.Contains(button.machineName))
        {
            List<PandaSlotsLobbyMachineButton> buttonList = new List<PandaSlotsLobbyMachineButton>();
            buttonList.Add(button);
            setInitialProgressiveJackpots(buttonList);
        }

        MachineSettings machineSettings = button.getMachineSettings();
        long jackpotMultiplier;

        if (!machineSettings.JACKPOT_CONFIGURATION.progressiveJackpotConfig.hasBetMultiplier)
        {
            jackpotMultiplier = 1;
        }else{jackpotMultiplier= ProgressiveJackpot.GetJackpotMultiplierByBet(LevelComponent.getMaxBetForLevel(Int32.MaxValue),
                machineSettings.JACKPOT_CONFIGURATION.progressiveJackpotConfig);
            }
        // Uses the same multiplier rule as FixedUpdate.
        button.onGoldenJackpotChanged(m_Player.getGoldJackpot(machineSettings.MACHINE_TAG) * jackpotMultiplier);
    }


    void OnDestroy()
	{
        AppEnvironment.instance.onSyncedFromServer -= OnSyncFromServer;
        inboxService.onMessageCountChange -= InboxService_onMessageCountChange;
        inboxService.onBalanceAdd -= InboxService_onBalanceAdd;
        inboxService.onPremiumBalanceAdd -= InboxService_onPremiumBalanceAdd;
	    inboxService.OnOpenStore -= InboxService_OnOpenStore;
        if (balanceTierComponent != null)
        {
            balanceTierComponent.onTierChange -= onBalanceTierChange;
        }
    }


    /// <summary>
    /// The bet-index arguments are not used here.
    /// </summary>
    private void onBalanceTierChange(int tier, int minBetIndex, int maxBetIndex, bool shouldShowTierUp){
        if (!didTierUp)
        {
            // A player tier of -1 is never compared, so the first tier assigned can't count as a
            // rise. Example: player tier 2, new tier 3 and shouldShowTierUp true set didTierUp.
            if (shouldShowTierUp && m_Player.getBalanceTier() != -1)
            {
                didTierUp = tier > m_Player.getBalanceTier();
            }
        }
        
        m_Player.setBalanceTier(tier);
        m_GUI.setBalanceTier(tier, balanceTierComponent.isMaxTier(), balanceTierComponent.getCurrentProgress(m_Player.getBalance()));
        // The screen shows only when the change asks for it and a rise was latched. Clearing the
        // flag first stops a second screen on the next change.
        if(shouldShowTierUp && didTierUp){
            didTierUp = false;
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
            GameObject instance = GameObject.Instantiate(prefab) as GameObject;
            BalanceTierUpScreen screen = instance.GetComponent<BalanceTierUpScreen>();
            // The displayed balance rises as coins count up on screen; the player is credited only
            // in the animation's final callback.
            screen.onCoinsCount += (coinsValue) =>
            {
                m_GUI.addToDisplayedBalance(coinsValue, 1);
            };
            screen.startAnimation(balanceTierComponent.getCurrentTier(), m_GUI.balanceTierComponentUI.popupButton.transform.position, (coinsToAddToPlayer) =>
            {
                m_Player.addBalance(coinsToAddToPlayer);
            });
        }

    }

    private void onBalanceTierClick(GameObject UIelement){
        GameObject prefab = ResourceManager.sharedManager.LoadPrefab("TierSystemPopupScreen");
        GameObject instance = GameObject.Instantiate(prefab) as GameObject;
        BalanceTierSystemPopup screen = instance.GetComponent<BalanceTierSystemPopup>();
        screen.onClaimAction += () =>
        {
            // Credits the whole accumulated amount, then subtracts exactly what was credited, so
            // the accumulated total drops to 0 unless it changed between the two reads.
            long premiumAmountToClaim = (long) m_Player.getTierPremiumCurrencyAccumulated();
            m_Player.addPremiumBalance(premiumAmountToClaim);
            m_GUI.setPremiumBalance(m_Player.getPremiumBalance(), 1.5f);
            m_Player.setTierPremiumCurrencyAccumulated(m_Player.getTierPremiumCurrencyAccumulated() - premiumAmountToClaim);
            m_GUI.setTierSystemCollectedPremiumAmount((long)m_Player.getTierPremiumCurrencyAccumulated());
        };

        // The clicked element is copied with Instantiate, so the popup gets its own object rather
        // than the GUI's.
        screen.setupScreen(Instantiate(UIelement), 
            balanceTierComponent.getCurrentTier(),
            m_Player.getTierPremiumCurrencyAccumulated(),
            m_GUI.premiumBalanceTextObject.transform.position);
    }
}
}
