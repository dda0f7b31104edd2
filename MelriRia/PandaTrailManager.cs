using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class PandaTrailManager : MonoBehaviour, ITrailManager
    {
        /// <summary>
        /// Stage tag that onHomePress opens, passed both as the stage name and the request tag when
        /// a stage loader is configured.
        /// </summary>
        private const string PANDA_LOBBY_REQUEST_TAG = "pandaslotsnewlobby";

        /// <summary>
        /// Prefix joined to a numeric challenge ID to build the string IDs stored in
        /// trailData.challenges; for example, ID 7 is matched against "challenge_7".
        /// </summary>
        public static readonly string CHALLENGE_PREFIX = "challenge_";

        /// <summary>
        /// Trail definition with its chapters, stages and challenges; loadTrailChallenges and
        /// handlers later in the class write player progress into each challenge's dataPack.
        /// </summary>
        public PandaTrailData trailData;

        /// <summary>
        /// Chapter the view is centred on; loadChapters shifts the previous chapter down and the
        /// next chapter up so their paths meet this one's attachment points.
        /// </summary>
        public GameObject middleChapterObject { get; private set; }

        /// <summary>
        /// Offset added to a node's position wherever the player marker is placed: 57 units down
        /// and 1 unit along z from the node.
        /// </summary>
        private Vector3 markerBufferVector = new Vector3(0.0f, -57.0f, -1.0f);
        /// <summary>
        /// Extra height above the higher endpoint that sets the middle control point of the
        /// marker's jump spline in stageUnlockRoutine.
        /// </summary>
        private float markerJumpAnimationHeightAddition = 100.0f;

        /// <summary>
        /// Chapter loaded below the middle one, or null when the middle chapter is chapter 0.
        /// </summary>
        public GameObject previousChapterObject { get; private set; }

        /// <summary>
        /// Chapter loaded above the middle one, or null when the middle chapter is the last one.
        /// </summary>
        public GameObject nextChapterObject { get; private set; }

        /// <summary>
        /// Parent of every loaded chapter; its position is where each chapter is placed before it
        /// is shifted by the attachment-point gap.
        /// </summary>
        public GameObject ActiveChaptersObject;

        /// <summary>
        /// Raised with a stage tag, the player and the source lobby to ask the host to open a
        /// stage: the trail's own lobby tag to reload the map, or a machine tag from openMachine.
        /// </summary>
        public Action<string, Player, object> onStageOpen { get; set; }

        /// <summary>
        /// Raised just before onStageOpen from the callback that onNodeClick hands to the challenge
        /// screen.
        /// </summary>
        public Action onFBConnect { get; set; }

        /// <summary>
        /// Marker showing the player's place on the trail; its PandaTrailMarkerScript keeps the
        /// node it currently stands on.
        /// </summary>
        public GameObject playerMarker;

        /// <summary>
        /// Shown by Update when the view has scrolled far from the player marker; clicking it
        /// scrolls back towards the highest available node.
        /// </summary>
        public GameObject playerDistanceMarker;

        public GameObject friendMarkerPrefab;

        /// <summary>
        /// ID of the final chapter; generateChapterAbove stops creating a new next chapter once the
        /// middle reaches it, and checkIfLastChapter compares against it.
        /// </summary>
        [SerializeField]
        private int lastChapterID;

        [SerializeField]
        private PandaTrailScrollComponent scrollComponent;

        /// <summary>
        /// Download state per stage tag, so a challenge screen opened during a download can show
        /// the progress so far; entries are added when a download starts and removed when it ends.
        /// </summary>
        private Dictionary<string, StageDownloadInformation> stageDownloadInfoDict = new Dictionary<string, StageDownloadInformation>();

        private PandaTrailGUI lobbyGUI;

        private LobbyStageSettings lobbyStageSettings;

        /// <summary>
        /// Lobby handed back unchanged in every onStageOpen call.
        /// </summary>
        private Lobby sourceLobby;

        /// <summary>
        /// Trail progress passed to setupTrail; node unlock flags, first-time-experience flags and
        /// chest scores are read and written through it, while other reads go through
        /// player.trailData.
        /// </summary>
        private TrailData playerTrailData;

        private Player player;

        /// <summary>
        /// Stage whose unlock was detected by resolveStageData; together with the chapter ID and
        /// flag below it holds that node locked on load so the unlock can be animated.
        /// </summary>
        private PandaStageInChapterData newlyUnlockedStage;

        private int newlyUnlockedStageChapterID;

        private bool wasThereANewStageUnlock;

        /// <summary>
        /// Copy of the persistent machine flag taken in setTrailChapters; it decides whether the
        /// last played node or the highest unlocked node centres the map.
        /// </summary>
        private bool wasPreviousStageMachine;

        /// <summary>
        /// Set by tryRunStagesTransitionAnimation and read once the loading animation ends to
        /// decide whether the marker jump runs.
        /// </summary>
        private bool shouldRunStageOpeningSequence;

        /// <summary>
        /// Start and end nodes of the marker jump in stageUnlockRoutine; the chest flow in
        /// onNodeClick also sets them.
        /// </summary>
        private PandaTrailNode animationEndingNode;

        private PandaTrailNode animationStartingNode;

        /// <summary>
        /// True while stageUnlockRoutine runs; positionMarkerAtHighestNode then returns early, so a
        /// chapter generated by scrolling mid-jump does not move the marker.
        /// </summary>
        private bool isAnimationRunning;

        /// <summary>
        /// Star milestones reached in the last challenge; they hide those stars on the last played
        /// node until onLoadingAnimationCompleteRoutine animates them in.
        /// </summary>
        private bool didObtainFirstStarLastStage;

        private bool didObtainSecondStarLastStage;

        private bool didObtainThirdStarLastStage;

        public AudioClip stageExplosionSound;

        private PandaTrailDebugScript debugMenu;

        /// <summary>
        /// Component on a shared object found by name in Awake; it holds the last played chapter
        /// and node IDs and whether the previous stage was a machine.
        /// </summary>
        private PandaTrailPersistentData _persistentData;

        /// <summary>
        /// Challenge screen currently open, if any; download events are forwarded to it, and its
        /// close and next-challenge callbacks set it back to null.
        /// </summary>
        private PandaTrailMapChallengeScreen currentChallengeScreen;

        /// <summary>
        /// Friends whose picture has loaded; kept so that chapters created later by scrolling can
        /// receive their markers.
        /// </summary>
        private List<TrailFriend> trailFriendsList = new List<TrailFriend>();

        private PandaBalanceTierComponent balanceTierComponent;

        /// <summary>
        /// Set when a tier change lands above the stored tier; it stays set until a tier-up popup
        /// is shown, either directly or after a chest is collected.
        /// </summary>
        private bool didTierUp;

        /// <summary>
        /// True from the moment a chest reward is added until the chest screen is collected, so
        /// that any tier-up popup waits for the chest flow.
        /// </summary>
        private bool hasChestTierUpDelay;

        /// <summary>
        /// Defaults used until getRewardFactorsFromServer replaces them; the stage factor is passed
        /// to ChallengeManager.CalculateReward and into openMachine, and the chest factor scales
        /// chest rewards.
        /// </summary>
        private float regularStageRewardFactor = 0.3f;

        private float treasureChestRewardFactor = 1.0f;

        public void Awake()
        {
            // The distance marker's click is routed to onDistanceMarkerClick, which scrolls
            // towards the highest available node.
            playerDistanceMarker.GetComponent<PandaTrailDistanceMarkerScript>().onDistanceMarkerClick += onDistanceMarkerClick;

            // The persistent data lives on an object found by name, and is created only when none
            // exists, so every trail manager instance reads and writes the same last played node
            // and machine flag.
            GameObject persistentDataObject = GameObject.Find("TrailLobbyPersistentData");
            if (persistentDataObject == null) {
                persistentDataObject = new GameObject("TrailLobbyPersistentData");
                persistentDataObject.AddComponent<PandaTrailPersistentData>();
            }

            _persistentData = persistentDataObject.GetComponent<PandaTrailPersistentData>();
            // The balance tier component must sit on the same GameObject; OnDestroy and Start use
            // it without a null check.
            balanceTierComponent = GetComponent<PandaBalanceTierComponent>();
        }

        private void OnDestroy()
        {
            balanceTierComponent.onTierChange -= onBalanceTierChange;
        }

        public void Start()
        {
            // With the tier system off, no tier handlers are attached. OnDestroy still
            // unsubscribes, which is harmless.
            if (!player.getBalanceTierSystemState()) {
                lobbyGUI.disableTierSystem();
                return;
            }

            // From here on, every tier change reported by the component reaches
            // onBalanceTierChange, including ones raised while the chest flow adds coins.
            balanceTierComponent.onTierChange += onBalanceTierChange;

            lobbyGUI.onBalanceTierClicked += onBalanceTierClick;
            // The tier system is set up from the current balance before any balance change is
            // forwarded to it.
            balanceTierComponent.setupTierSystem(player.getBalance());
            // Each later balance change is passed on to the tier component, which may raise
            // onTierChange and so reach onBalanceTierChange synchronously.
            player.onBalanceChanged += () => {
                balanceTierComponent.onplayerBalanceChange(player.getBalance());
            };
            lobbyGUI.setTierSystemCollectedPremiumAmount(player.getTierPremiumCurrencyAccumulated());
        }

        /// <summary>
        /// Stores the new tier, refreshes the tier display and, when a tier-up should be shown and
        /// no chest is being collected, shows the tier-up popup whose coins are added to the player
        /// at the end of its animation.
        /// </summary>
        void onBalanceTierChange (int tier, int minBetIndex, int maxBetIndex, bool shouldShowTierUp)
        {
            if (!didTierUp) {
                if (shouldShowTierUp) {
                    // The tier-up is flagged only when the new tier is above the stored one. If
                    // the server already raised the stored tier, no popup is shown.
                    didTierUp = tier > player.getBalanceTier(); // the server may update the balanceTier first
                }
            }

            // The tier is stored after the comparison above, because that comparison needs the
            // previously stored tier.
            player.setBalanceTier(tier);
            lobbyGUI.setBalanceTier(tier, balanceTierComponent.isMaxTier(), balanceTierComponent.getCurrentProgress(player.getBalance()));

            // While a treasure chest is being collected, hasChestTierUpDelay holds the popup back.
            // The chest's onCollect handler shows it afterwards and clears both flags.
            if (shouldShowTierUp && didTierUp && !hasChestTierUpDelay) {
                didTierUp = false;

                // didTierUp is cleared before the popup opens so a further tier change during the
                // animation can flag a new tier-up.
                GameObject tierUpScreen = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
                GameObject tierPopoupScreen = UnityEngine.Object.Instantiate(tierUpScreen);

                BalanceTierUpScreen balanceTierUpScreen = tierPopoupScreen.GetComponent<BalanceTierUpScreen>();
                balanceTierUpScreen.onCoinsCount += (long coinsValue) => {
                    lobbyGUI.addToDisplayedBalance(coinsValue, 1.0f);
                };

                // Coins counted in the popup only update the displayed balance; the player's
                // balance changes once, when the animation calls back with the total.
                balanceTierUpScreen.startAnimation(balanceTierComponent.getCurrentTier(), lobbyGUI.balanceTierComponentUI.popupButton.transform.position, (long coinsToAddToPlayer) => {
                    player.addBalance(coinsToAddToPlayer);
                });
            }
        }

        /// <summary>
        /// Opens the tier system popup, whose claim action moves the accumulated premium currency
        /// into the premium balance and updates both GUI values.
        /// </summary>
        void onBalanceTierClick(GameObject UIelement)
        {
            GameObject tierSystemPopup = ResourceManager.sharedManager.LoadPrefab("TierSystemPopupScreen");
            GameObject tierPopoupScreen = UnityEngine.Object.Instantiate(tierSystemPopup);

            BalanceTierSystemPopup balanceTierSystemPopup = tierPopoupScreen.GetComponent<BalanceTierSystemPopup>();
            balanceTierSystemPopup.onClaimAction += ()=>{
                // Any fractional part is dropped by the cast and stays in the accumulated amount
                // after the subtraction; for example, 12.5 credits 12 and leaves 0.5.
                long amountToAdd = (long)player.getTierPremiumCurrencyAccumulated();
                player.addPremiumBalance(amountToAdd);
                lobbyGUI.setPremiumBalance(player.getPremiumBalance());
                player.setTierPremiumCurrencyAccumulated(player.getTierPremiumCurrencyAccumulated() - amountToAdd);
                lobbyGUI.setTierSystemCollectedPremiumAmount(player.getTierPremiumCurrencyAccumulated());
            };
            // A copy of the clicked UI element is made and handed to the popup, while the premium
            // balance text position is passed along as well.
            balanceTierSystemPopup.setupScreen(UnityEngine.Object.Instantiate(UIelement), balanceTierComponent.getCurrentTier(), player.getTierPremiumCurrencyAccumulated(), lobbyGUI.premiumBalanceTextObject.transform.position);
        }

        /// <summary>
        /// Entry point for the host: stores the player, trail data, GUI and settings, requests
        /// friends, merges server progress and starts the reward factor request; must run before
        /// Start and setTrailChapters.
        /// </summary>
        public void setupTrail(AbstractLobbyGUI lobbyGUI, Lobby lobby, TrailData playerTrailData, Player player, LobbyStageSettings lobbyStageSettings)
        {
            this.player = player;
            this.playerTrailData = playerTrailData;
            this.lobbyStageSettings = lobbyStageSettings;
            this.lobbyGUI = (PandaTrailGUI)lobbyGUI;

            // The home button leaves the trail through onHomePress.
            this.lobbyGUI.OnHomeButtonPressed += onHomePress; 

            // The friend request reads player and lobbyStageSettings, so it comes after they are
            // stored; its reply arrives later through a callback.
            tryToFetchFriendsForTrail();
            sourceLobby = lobby;

            // Server-side trail progress saved earlier, if any; when it is null only local
            // progress is used.
            JSONObject jsonObject = PlayerPreferencesSyncer.instance.tryToGetExtraDataForType(PlayerPreferencesSyncer.EXTRA_DATA_TYPE.TRAIL_DATA);

            // Local progress is uploaded before the server copy is merged in handleTrailData.
            syncChallengesProgression();

            if (jsonObject != null)
            {
                handleTrailData(jsonObject);
            }

            // This comes after handleTrailData so the challenge dataPacks get the merged scores
            // rather than the local ones alone.
            loadTrailChallenges();
            // The request is asynchronous, so chest rewards computed before the reply use the
            // default factors.
            getRewardFactorsFromServer();
        }

        /// <summary>
        /// After a server sync the tier system is set up again from the new balance; the null check
        /// covers a call before Awake.
        /// </summary>
        public void onSyncFromServer()
        {
            if (balanceTierComponent != null)
                balanceTierComponent.setupTierSystem(player.getBalance());
        }

        /// <summary>
        /// Debug-menu actions that mark one, five or ten incomplete challenges as complete.
        /// </summary>
        private void completeCurrentClicked()
        {
            updateChallenges(1);
        }

        private void completeFiveClicked()
        {
            updateChallenges(5);
        }

        private void completeTenClicked()
        {
            updateChallenges(10);
        }

        /// <summary>
        /// Sets the first numberOfChallengesToComplete incomplete challenges, in trail order, to
        /// their first target and reloads the trail when any changed; for example, with 5 and
        /// challenges 1 and 2 done, challenges 3 to 7 are completed.
        /// </summary>
        private void updateChallenges(int numberOfChallengesToComplete)
        {
            int counter = 0;
            bool wasChallengeCompleted = false;
            foreach (PandaTrailChallengesData challenge in trailData.challenges)
            {
                PandaChallengeDataPack challengeData = player.trailData.getTrailChallengeData(challenge.id, lobbyStageSettings.lobbyTag);

                // Challenges already at their first target are skipped and do not count towards
                // the requested number.
                if (challenge.dataPack.accumulated >= challenge.rewardPerTarget[0].target)
                {
                    continue;
                }
                else
                {
                    if (counter < numberOfChallengesToComplete)
                    {
                        wasChallengeCompleted = true;
                        // This writes under the fixed "pandatrail" tag rather than
                        // lobbyStageSettings.lobbyTag.
                        player.trailData.setTrailChallengeAccumulatedScore(challenge.id, "pandatrail", challenge.rewardPerTarget[0].target);
                        // counter only counts challenges actually changed; once it reaches the
                        // limit the loop keeps scanning but changes nothing.
                        counter++;
                    }
                }
            }

            // The debug handlers are detached before reopening the stage, so a reloaded map does
            // not receive duplicate callbacks.
            if (wasChallengeCompleted && onStageOpen != null)
            {
                debugMenu.onCompleteCurrentClicked -= completeCurrentClicked;
                debugMenu.onCompleteFiveClicked -= completeFiveClicked;
                debugMenu.onCompleteTenClicked -= completeTenClicked;
                onStageOpen(lobbyStageSettings.lobbyTag, player, sourceLobby);
            }
        }

        /// <summary>
        /// Shows the trail's first-time screen once per lobby tag; its play button opens the node
        /// the marker stands on.
        /// </summary>
        void runFirstTimeExperienceIfNeeded()
        {
            if (playerTrailData.didPlayerSeeFirstTimeExpTrail(lobbyStageSettings.lobbyTag))
                return;

            // A player with progress on the first challenge skips both first-time screens, and
            // both are marked as seen.
            if (player.trailData.getTrailChallengeData(trailData.challenges[0].id, lobbyStageSettings.lobbyTag).accumulated > 0) { // if the player has already played the first chapter
                playerTrailData.setFirstTimeExpTrailSeen(lobbyStageSettings.lobbyTag);
                playerTrailData.setFirstTimeExpMachineSeen(lobbyStageSettings.lobbyTag);
                return;
            }

            // The prefab is loaded for this lobby tag and parented under the manager.
            GameObject firstTimeExperiencePrefab = ResourceManager.sharedManager.LoadPrefab("PandaFirstTimeExperienceScreenTrail", lobbyStageSettings.lobbyTag);
            GameObject firstTimeExp = UnityEngine.Object.Instantiate(firstTimeExperiencePrefab);
            firstTimeExp.gameObject.transform.parent = transform;

            // The marker's node is read now, which is why setTrailChapters calls this only after
            // the marker has been placed.
            PandaTrailNode firstNode = playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode;

            firstTimeExp.GetComponent<PandaTrailFirstTimeExperienceScreen>().onPlayClick = () => { 
                // Play opens that node through the middle chapter as a normal click would, then
                // removes the screen and marks it as seen.
                onNodeClick(middleChapterObject.GetComponent<PandaTrailChapter>(), firstNode);
                UnityEngine.Object.Destroy(firstTimeExp);
                playerTrailData.setFirstTimeExpTrailSeen(lobbyStageSettings.lobbyTag);
            };
        }

        /// <summary>
        /// Returns to the lobby stage, through the loading manager when a stage loader is
        /// configured and by replacing the stage otherwise.
        /// </summary>
        void onHomePress() {

            if (GameConfig.data.HAS_STAGE_LOADER) {
                LoadingManager.instance.LoadStage(PANDA_LOBBY_REQUEST_TAG, PANDA_LOBBY_REQUEST_TAG, StageOpenTriggerType.OpenedFromAnotherStage);
            } else {
                AppEnvironment.instance.ReplaceStage(PANDA_LOBBY_REQUEST_TAG, StageOpenTriggerType.OpenedFromAnotherStage);
            }
        }

        /// <summary>
        /// Copies each challenge's stored score for this lobby into its dataPack, which the unlock,
        /// star and reward logic all read.
        /// </summary>
        void loadTrailChallenges()
        {
            foreach (PandaTrailChallengesData challenge in trailData.challenges)
            {
                PandaChallengeDataPack challengeData = player.trailData.getTrailChallengeData(challenge.id, lobbyStageSettings.lobbyTag);

                challenge.dataPack.accumulated = challengeData.accumulated;
                // COLLECT challenges that already reached their first target are treated as
                // collected, which lets the nodes that require them unlock.
                if (challenge.dataPack.challengeType.Equals(ePandaTrailChallengeType.COLLECT) && challenge.dataPack.accumulated >= challenge.rewardPerTarget[0].target) {
                    challenge.dataPack.wasCollected = true;
                }
            }
        }

        /// <summary>
        /// Reads a challenge response from the stage just left: it records which milestones were
        /// reached and, when the first one was, looks for a stage that this challenge unlocks.
        /// </summary>
        public void resolveStageData(IStageData stageData)
        {
            // Stage data of any other type leaves every field unchanged.
            if (stageData.getStageDataType() == eStageDataType.CHALLENGE_RESPONSE) {
                ChallengeStageResponse challengeResponse = stageData as ChallengeStageResponse;
                this.didObtainFirstStarLastStage = challengeResponse.didCompleteFirstMilestone;
                this.didObtainSecondStarLastStage = challengeResponse.didCompleteSecondMilestone;
                this.didObtainThirdStarLastStage = challengeResponse.didCompleteThirdMilestone;

                string completedChallengeID = challengeResponse.challengeID;

                if (challengeResponse.didCompleteFirstMilestone)
                {
                    foreach (PandaTrailChapterData chapter in trailData.chapters)
                    {
                        foreach (PandaStageInChapterData stage in chapter.chapterStages)
                        {
                            //We will unlock the next stage which has the current completed stage's id as requirement
                            for (int i = 0; i < stage.challengeRequirementID.Length; i++)
                            {
                                // Requirement IDs are numeric, so the prefix is added before
                                // comparing with the response's string challenge ID.
                                if ((CHALLENGE_PREFIX + stage.challengeRequirementID[i]).Equals(completedChallengeID))
                                {
                                    // A stage counts as newly unlocked only when all of its
                                    // requirements are met, not just the one completed; if several
                                    // stages qualify, the last one in chapter order is kept.
                                    if (checkRequirementsMetForNode(stage.challengeRequirementID))
                                    {
                                        newlyUnlockedStage = stage;
                                        newlyUnlockedStageChapterID = chapter.chapterID;
                                        wasThereANewStageUnlock = true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the map: picks the centre chapter, loads it with its neighbours, marks the last
        /// played node, scrolls to the relevant node, places the marker or prepares the unlock
        /// animation, and finally checks the first-time screen.
        /// </summary>
        public void setTrailChapters()
        {
            // The flag is read once and reset right away, so only the first map load after leaving
            // a machine treats the last played node as current.
            wasPreviousStageMachine = _persistentData.previousStageIsMachine;
            _persistentData.previousStageIsMachine = false;

            //Get the last played chapter or the highest available. 
            //This is the center of the new structure so we have to find
            //The previous and next chapters based on it.

            int lastPlayedChapterIndex = getLastPlayedChapterIndex();

            int[] chapterIDsToBeLoaded;

            // An index of 0 loads chapters 0 and 1, and the last index loads the last two. Any
            // other index loads the chapter with one neighbour on each side. A trail with a single
            // chapter would have first equal to last and take the first branch.
            if(lastPlayedChapterIndex == 0) {
                //This means that the chapter is either the first chapter
                chapterIDsToBeLoaded = new int[]{
                    lastPlayedChapterIndex,
                    lastPlayedChapterIndex + 1
                };
            } else if(lastPlayedChapterIndex == trailData.chapters.Length-1) {
                // Or it is the last chapter
                chapterIDsToBeLoaded = new int[]{
                    lastPlayedChapterIndex - 1,
                    lastPlayedChapterIndex
                };
            } else {
                // Or it is a chapter in the middle somewhere
                chapterIDsToBeLoaded = new int[]{
                    lastPlayedChapterIndex - 1,
                    lastPlayedChapterIndex,
                    lastPlayedChapterIndex + 1
                };
            }

            // Chapters must be loaded before anything below, because the node lookups only search
            // the three loaded chapter objects.
            loadChapters(chapterIDsToBeLoaded);

            // Gives the persisted node after a machine, or the highest unlocked node in that
            // chapter otherwise.
            int lastPlayedNodeIndex = getLastPlayedNodeIndex(lastPlayedChapterIndex);

            if (wasPreviousStageMachine) {
                changeLastPlayedNodeColor(lastPlayedNodeIndex, lastPlayedChapterIndex);
            }

            // The view is centred on the chosen node.
            scrollComponent.adjustViewAccordingToLastPlayedNode(lastPlayedNodeIndex);

            // With a pending unlock the marker waits at the previous node for the jump; otherwise
            // it goes straight to the highest available node.
            if (wasThereANewStageUnlock) {
                tryRunStagesTransitionAnimation(newlyUnlockedStage, newlyUnlockedStageChapterID);
            } else {
                positionMarkerAtHighestNode();
            }

            // This runs last because it reads the marker's current node.
            runFirstTimeExperienceIfNeeded();
        }

        /// <summary>
        /// When logged in through FacebookManager, asks the server for friends on this trail and,
        /// for each friend whose picture loads, stores them and places a marker on their highest
        /// stage.
        /// </summary>
        void tryToFetchFriendsForTrail()
        {
            if (FacebookManager.instance.isLoggedIn()) {

                ServerRequest request = Reporter.getStandardServerRequest(player);
                request.addField("action", "GET_FRIENDS_FOR_TRAIL");
                request.addField("accessToken", FacebookManager.instance.getAccessToken());
                request.addField("trail_id", lobbyStageSettings.lobbyTag);

                // The reply is handled asynchronously, so friend markers can appear after the map
                // has been built.
                request.sendRequest("trailplayerinformation.php", (www) => {
                    LogManager.sharedManager.Log ("trailplayerinformation:" + www.text);
                    JSONObject playerDataJson = new JSONObject (www.text);

                    bool success = false;

                    // A reply without a boolean success field is treated as a failure and ignored.
                    if (playerDataJson.hasFieldOfType ("success", JSONObject.Type.BOOL)) {
                        success = playerDataJson.GetField ("success").b;
                    }

                    if (!success) {
                        return;
                    }

                    if (playerDataJson.hasFieldOfType("friends", JSONObject.Type.ARRAY)) {

                        JSONObject friends = playerDataJson.GetField("friends");

                        int counter = 0;

                        // counter numbers every entry in the reply and serves as the sender ID for
                        // the image cache request.
                        foreach (JSONObject friend in friends.list){

                            string image = null;
                            string name = null;
                            string highestChallenge = null;
                            
                            // name and highestChallenge stay null when missing, and the friend is
                            // still created with them.
                            if (friend.hasFieldOfType("name", JSONObject.Type.STRING))
                            {
                                name = friend.GetField("name").str;
                            }

                            if (friend.hasFieldOfType("highestChallenge", JSONObject.Type.STRING))
                            {
                                highestChallenge = friend.GetField("highestChallenge").str;
                            }

                            if (friend.hasFieldOfType("image", JSONObject.Type.STRING))
                            {
                                image = friend.GetField("image").str;
                                // A friend is added only once their image loads; entries without
                                // an image field are not added or placed.
                                getSpriteFromLink(image, counter,(Texture texture)=>{
                                    TrailFriend trailFriend = new TrailFriend(texture, name, highestChallenge);
                                    trailFriendsList.Add(trailFriend);
                                    positionFriendInTrail(trailFriend);
                                });
                            }

                            counter++;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Loads an image through the caching manager and calls onComplete with the texture; a null
        /// texture or a null callback skips the call.
        /// </summary>
        void getSpriteFromLink(string image, int senderIDCounter,Action<Texture> onComplete){
            // The counter is boxed into an object because the cache takes any object as the sender
            // identifier.
            object senderID = senderIDCounter;
            CachingManager.instance.LoadImageFromCacheOrWeb(image, senderID, (Texture2D texture, object sender) => {
                if (texture != null && onComplete != null) {
                    onComplete.Invoke(texture);
                }
            }, null);
        }

        /// <summary>
        /// Places a marker for the friend on the node of their highest stage, when that stage
        /// exists and its chapter is loaded; each node holds up to three friend markers.
        /// </summary>
        void positionFriendInTrail(TrailFriend friend)
        {
            // The stage data is a nullable struct, so the lookup returns null when no stage has
            // that ID.
            PandaStageInChapterData? stageFriend = trailData.getStageByID(friend.highestChallenge);

            if(stageFriend != null) {
                PandaStageInChapterData targetStage = (PandaStageInChapterData) (PandaStageInChapterData?) stageFriend;
                // The chapter is looked up from the stage data and then searched among the loaded
                // chapter objects.
                int targetChapterID = trailData.getChapterForStage(targetStage).chapterID;

                GameObject targetChapterObject = getChapterObjectByID(targetChapterID);

                // If the chapter is not loaded, nothing happens now; tryToAddFriendsForChapter
                // retries when that chapter is created by scrolling.
                if (targetChapterObject != null ){
                    PandaTrailChapter chapterCode = targetChapterObject.GetComponent<PandaTrailChapter>();
                    foreach(PandaTrailNode node in chapterCode.chapterNodes){
                        PandaTrailNode nodeToPositionFriendAt = node;
                        
                        if(node.getNodeID() == targetStage.nodeID){

                            // Friends whose highest stage is a chest are shown on the node before
                            // it.
                            if (node.getNodeType().Equals(ePandaTrailNodeType.TREASURE_CHEST))
                            {
                                nodeToPositionFriendAt = getPreviousNode(node.getNodeID(), node.getChapterID());
                            }

                            // At most three friend markers are placed on one node, and further
                            // friends are dropped.
                            if (nodeToPositionFriendAt.friendsOnNode.Count == 3) {
                                return;
                            }

                            GameObject friendMarker = Instantiate(friendMarkerPrefab);
                            PandaTrailFriendMarkerScript friendMarkerScript = friendMarker.GetComponent<PandaTrailFriendMarkerScript>();

                            // The marker gets the friend's name and picture and is tied to the
                            // node it is shown on.
                            friendMarkerScript.setName(friend.name);
                            friendMarkerScript.setPicture(friend.image);
                            friendMarkerScript.setPandaNodeForFriend(nodeToPositionFriendAt);

                            nodeToPositionFriendAt.setFriendOnNode(friendMarker);

                            // Parenting to the chapter makes the marker move and get destroyed
                            // with it.
                            friendMarker.transform.parent = targetChapterObject.transform;

                            // The offset is applied in the chapter's local space, 60 units right
                            // and 25 units down.
                            friendMarker.transform.localPosition += new Vector3(60f, -25, 0f);
                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tints the node with this ID in the loaded chapter matching the given index; nothing
        /// happens if that chapter is not loaded.
        /// </summary>
        void changeLastPlayedNodeColor(int lastPlayedNodeIndex, int lastPlayedChapterIndex)
        {
            GameObject targetChapterObject = getChapterObjectByID(lastPlayedChapterIndex);

            if (targetChapterObject != null) {

                PandaTrailChapter chapter = targetChapterObject.GetComponent<PandaTrailChapter>();

                foreach (PandaTrailNode node in chapter.chapterNodes) {
                    if (node.getNodeID() == lastPlayedNodeIndex) {
                        node.changeColorToIndicateLastPlayed();
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates the chapters in chaptersToLoad, sets their node states, wires their node
        /// clicks, stacks them vertically around the middle chapter and sets their z order.
        /// </summary>
        void loadChapters(int[] chaptersToLoad)
        {
            // A three-element array means previous, middle and next. With two elements, whether
            // the first is 0 decides if the loaded chapter is the first or the last.
            if(chaptersToLoad.Length == 3) {
                //If there are 3 chapters, we're loading the middle one as the chapter we're in

                middleChapterObject = Instantiate(trailData.chapters[chaptersToLoad[1]].chapterPrefab);
                // The middle chapter is placed first because the neighbours' shifts are measured
                // from its attachment points.
                PandaTrailChapter middleChapter = middleChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(middleChapter.chapterNodes, middleChapter.getChapterID());
                middleChapter.onChapterNodeClick += onNodeClick;
                middleChapterObject.transform.position = ActiveChaptersObject.transform.position;
                middleChapterObject.transform.parent = ActiveChaptersObject.transform;


                previousChapterObject = Instantiate(trailData.chapters[chaptersToLoad[0]].chapterPrefab);
                PandaTrailChapter previousChapter = previousChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(previousChapter.chapterNodes, previousChapter.getChapterID());
                previousChapter.onChapterNodeClick += onNodeClick;
                // For example, with the previous chapter's upper point at 300 and the middle's
                // lower point at -400, the previous chapter moves down by 700.
                previousChapterObject.transform.position = ActiveChaptersObject.transform.position;

                // The previous chapter is shifted down by the gap between its upper attachment
                // point and the middle chapter's lower one, so the two paths join.
                float differenceInHeight = Mathf.Abs(previousChapter.getUpperAttachmentPointYValue() - middleChapter.getLowerAttachmentPointYValue());

                previousChapterObject.transform.position -= new Vector3(0, differenceInHeight, 0);

                previousChapterObject.transform.parent = ActiveChaptersObject.transform;


                // The next chapter is shifted up by the gap between its lower attachment point and
                // the middle chapter's upper one.
                nextChapterObject = Instantiate(trailData.chapters[chaptersToLoad[2]].chapterPrefab);
                PandaTrailChapter nextChapter = nextChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(nextChapter.chapterNodes, nextChapter.getChapterID());
                nextChapter.onChapterNodeClick += onNodeClick;
                nextChapterObject.transform.position = ActiveChaptersObject.transform.position;

                differenceInHeight = Mathf.Abs(nextChapter.getLowerAttachmentPointYValue() - middleChapter.getUpperAttachmentPointYValue());

                nextChapterObject.transform.position += new Vector3(0, differenceInHeight, 0);

                nextChapterObject.transform.parent = ActiveChaptersObject.transform;

            } else if(chaptersToLoad[0] == 0) {
                // If there are 2 chapters, there is only one possible situation. That we're in
                //The very first chapter so we have 0 and 1. We load 0 as the chapter we are in

                middleChapterObject = Instantiate(trailData.chapters[chaptersToLoad[0]].chapterPrefab);
                // Chapter 0 becomes the middle chapter with chapter 1 above it and no chapter
                // below.
                PandaTrailChapter middleChapter = middleChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(middleChapter.chapterNodes, middleChapter.getChapterID());
                middleChapter.onChapterNodeClick += onNodeClick;
                middleChapterObject.transform.position = ActiveChaptersObject.transform.position;
                middleChapterObject.transform.parent = ActiveChaptersObject.transform;

                // previousChapterObject is cleared so the lookups and z ordering skip it.
                previousChapterObject = null;


                nextChapterObject = Instantiate(trailData.chapters[chaptersToLoad[1]].chapterPrefab);
                PandaTrailChapter nextChapter = nextChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(nextChapter.chapterNodes, nextChapter.getChapterID());
                nextChapter.onChapterNodeClick += onNodeClick;
                nextChapterObject.transform.position = ActiveChaptersObject.transform.position;

                float differenceInHeight = Mathf.Abs(nextChapter.getLowerAttachmentPointYValue() - middleChapter.getUpperAttachmentPointYValue());

                nextChapterObject.transform.position += new Vector3(0, differenceInHeight, 0);

                nextChapterObject.transform.parent = ActiveChaptersObject.transform;
            } else {
                // If there are 2 chapters, there is only one possible situation. That we're in
                //The very last chapter so we have the last chapter's index - 1 and the last index.
                //We load the last chapter's index as the chapter we are in.

                middleChapterObject = Instantiate(trailData.chapters[chaptersToLoad[1]].chapterPrefab);
                // The last chapter becomes the middle chapter with the one before it below and no
                // chapter above.
                PandaTrailChapter middleChapter = middleChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(middleChapter.chapterNodes, middleChapter.getChapterID());
                middleChapter.onChapterNodeClick += onNodeClick;
                middleChapterObject.transform.position = ActiveChaptersObject.transform.position;
                middleChapterObject.transform.parent = ActiveChaptersObject.transform;


                previousChapterObject = Instantiate(trailData.chapters[chaptersToLoad[0]].chapterPrefab);
                PandaTrailChapter previousChapter = previousChapterObject.GetComponent<PandaTrailChapter>();
                updateChapterNodesStates(previousChapter.chapterNodes, previousChapter.getChapterID());
                previousChapter.onChapterNodeClick += onNodeClick;
                previousChapterObject.transform.position = ActiveChaptersObject.transform.position;

                float differenceInHeight = Mathf.Abs(previousChapter.getUpperAttachmentPointYValue() - middleChapter.getLowerAttachmentPointYValue());

                previousChapterObject.transform.position -= new Vector3(0, differenceInHeight, 0);

                previousChapterObject.transform.parent = ActiveChaptersObject.transform;


                // nextChapterObject is cleared so the lookups and z ordering skip it.
                nextChapterObject = null;

            }

            // z is set after all positions so the vertical shifts above cannot change it.
            adjustZOrderForChapters();
        }

        /// <summary>
        /// Only z is changed; x and y of each chapter are kept.
        /// </summary>
        void adjustZOrderForChapters()
        {
            // The middle chapter sits at z -0.01 and the previous one at -0.02, in front, while
            // the next one sits at 0, behind.
            middleChapterObject.transform.position = new Vector3(middleChapterObject.transform.position.x,
                                                                 middleChapterObject.transform.position.y,
                                                                 -0.01f);
            if (previousChapterObject != null)
            {
                previousChapterObject.transform.position = new Vector3(previousChapterObject.transform.position.x,
                                                                       previousChapterObject.transform.position.y,
                                                                       -0.02f);
                
            }
            if (nextChapterObject != null)
            {
                nextChapterObject.transform.position = new Vector3(nextChapterObject.transform.position.x,
                                                                   nextChapterObject.transform.position.y,
                                                                   0f);
            }
        }

        /// <summary>
        /// After a machine the persisted last played chapter is used. Otherwise the highest chapter
        /// with any unlocked stage is used.
        /// </summary>
        int getLastPlayedChapterIndex()
        {
            // This is read after setTrailChapters has copied the machine flag, and again when a
            // scrolled chapter is updated.
            if (!wasPreviousStageMachine)
            {
                return getHighestAvailableChapter();
            }
            else
            {
                return _persistentData.lastPlayedChapterID;
            }
        }

        /// <summary>
        /// This returns the chapterID of the last chapter with at least one unlocked stage, or 0 if
        /// none is unlocked. The result is later used as an array index, so chapterIDs are expected
        /// to match array positions.
        /// </summary>
        int getHighestAvailableChapter()
        {
            // Starts at 0, so a trail with no unlocked stage centres on chapter 0.
            int highestAvailableChapter = 0;

            // All chapters are scanned, so a later chapter with an unlocked stage overrides an
            // earlier one.
            for (int i = 0; i < trailData.chapters.Length; i++)
            {
                foreach (PandaStageInChapterData stage in trailData.chapters[i].chapterStages)
                {
                    // getNodeUnlockState can persist an unlock as a side effect, so even this
                    // query may write player trail data.
                    if (getNodeUnlockState(stage.nodeID, trailData.chapters[i].chapterID))
                    {
                        highestAvailableChapter = trailData.chapters[i].chapterID;
                        // The break only ends the stage loop of this chapter; the outer loop
                        // continues with the next chapter.
                        break;
                    }
                }
            }

            return highestAvailableChapter;
        }

        /// <summary>
        /// Gives the node the map should centre on in the given chapter: the persisted node after a
        /// machine, or the highest unlocked node otherwise.
        /// </summary>
        int getLastPlayedNodeIndex(int lastPlayedChapterID)
        {
            // If no chapter has this ID, the data stays null and getHighestAvailableNode returns
            // 0.
            PandaTrailChapterData lastPlayedChapterData = null;

            foreach (PandaTrailChapterData chapterData in trailData.chapters)
            {
                if (chapterData.chapterID == lastPlayedChapterID)
                {
                    lastPlayedChapterData = chapterData;
                }
            }

            if (!wasPreviousStageMachine)
            {
                return getHighestAvailableNode(lastPlayedChapterData, lastPlayedChapterID);
            }
            else
            {
                return _persistentData.lastPlayedNodeID;
            }
        }

        /// <summary>
        /// This returns the nodeID of the last unlocked stage in chapter order, or 0 when none is
        /// unlocked or the chapter data is null.
        /// </summary>
        int getHighestAvailableNode(PandaTrailChapterData highestAvailableChapterData, int highestChapterAvailableID)
        {
            int indexOflastPlayedNode = 0;

            if (highestAvailableChapterData != null)
            {
                // The last unlocked stage in list order wins; for example, with nodes 0, 1 and 2
                // where only 0 and 1 are unlocked, the result is 1.
                foreach (PandaStageInChapterData stage in highestAvailableChapterData.chapterStages)
                {
                    if (getNodeUnlockState(stage.nodeID, highestChapterAvailableID))
                    {
                        indexOflastPlayedNode = stage.nodeID;
                    }
                }
            }

            return indexOflastPlayedNode;
        }

        /// <summary>
        /// Returns true only for the chapter with ID 0.
        /// </summary>
        public bool checkIfFirstChapter(GameObject chapterObject)
        {
            PandaTrailChapter chapter = chapterObject.GetComponent<PandaTrailChapter>();

            if (chapter.getChapterID() == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the chapter's ID equals the serialized lastChapterID.
        /// </summary>
        public bool checkIfLastChapter(GameObject chapterObject)
        {
            PandaTrailChapter chapter = chapterObject.GetComponent<PandaTrailChapter>();

            if (chapter.getChapterID() == lastChapterID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts the three-chapter window down: the next chapter is destroyed, the middle becomes
        /// next, the previous becomes middle, and a new previous chapter is made unless the new
        /// middle is chapter 0. It expects a previous chapter to exist.
        /// </summary>
        public void generateChapterUnder()
        {
            GameObject newlyCreatedChapterObject = null;
            // The click handler is removed before destroying, so the destroyed chapter no longer
            // calls onNodeClick.
            if (nextChapterObject != null)
            {
                nextChapterObject.GetComponent<PandaTrailChapter>().onChapterNodeClick -= onNodeClick;
                Destroy(nextChapterObject);
            }

            // Scrolling down shifts the window, and the old middle becomes next. No new previous
            // chapter is made when the new middle is chapter 0.
            if (previousChapterObject.GetComponent<PandaTrailChapter>().getChapterID() == 0)
            {
                GameObject cachedObject = middleChapterObject;
                middleChapterObject = previousChapterObject;
                nextChapterObject = cachedObject;

                previousChapterObject = null;
            }
            else
            {
                GameObject cachedObject = middleChapterObject;
                middleChapterObject = previousChapterObject;
                nextChapterObject = cachedObject;
                PandaTrailChapter middleChapter = middleChapterObject.GetComponent<PandaTrailChapter>();
                
                // The new previous chapter is the one just below the new middle, using chapter IDs
                // as array indexes.
                int previousChapterIndex = middleChapter.getChapterID() - 1;
                previousChapterObject = Instantiate(trailData.chapters[previousChapterIndex].chapterPrefab);

                newlyCreatedChapterObject = previousChapterObject;

                PandaTrailChapter previousChapter = previousChapterObject.GetComponent<PandaTrailChapter>();
                // Passing true forces unlocked nodes to show their full state, including the newly
                // unlocked one, because the opening animation does not run for chapters created by
                // scrolling.
                updateChapterNodesStates(previousChapter.chapterNodes, previousChapter.getChapterID(), true);
                previousChapter.onChapterNodeClick += onNodeClick;
                previousChapterObject.transform.position = ActiveChaptersObject.transform.position;

                // The difference is signed here, unlike in loadChapters, so it can shift in either
                // direction.
                float differenceInHeight = middleChapter.getLowerAttachmentPointYValue() - previousChapter.getUpperAttachmentPointYValue();

                // The new chapter is shifted by the gap between the middle chapter's lower point
                // and its own upper point.
                previousChapterObject.transform.position += new Vector3(0, differenceInHeight, 0);

                previousChapterObject.transform.parent = ActiveChaptersObject.transform;
            }

            // The z order is reapplied because the chapters' roles have changed.
            adjustZOrderForChapters();

            // The highest available node may have just been loaded or unloaded, so the marker is
            // placed or hidden again.
            positionMarkerAtHighestNode();

            // Friend markers are added only to the chapter created here; chapters that were
            // already loaded keep theirs.
            if(newlyCreatedChapterObject != null) {
                tryToAddFriendsForChapter(newlyCreatedChapterObject);
            }
        }

        /// <summary>
        /// Shifts the three-chapter window up: the previous chapter is destroyed, the middle
        /// becomes previous, the next becomes middle, and a new next chapter is made unless the new
        /// middle is lastChapterID. It expects a next chapter to exist.
        /// </summary>
        public void generateChapterAbove()
        {
            GameObject newlyCreatedChapterObject = null;
            if (previousChapterObject != null)
            {
                previousChapterObject.GetComponent<PandaTrailChapter>().onChapterNodeClick -= onNodeClick;
                Destroy(previousChapterObject);
            }

            // Scrolling up mirrors generateChapterUnder and stops creating chapters at
            // lastChapterID.
            if (nextChapterObject.GetComponent<PandaTrailChapter>().getChapterID() == lastChapterID)
            {
                GameObject cachedObject = middleChapterObject;
                middleChapterObject = nextChapterObject;
                previousChapterObject = cachedObject;

                nextChapterObject = null;
            }
            else
            {
                GameObject cachedObject = middleChapterObject;
                middleChapterObject = nextChapterObject;
                previousChapterObject = cachedObject;
                PandaTrailChapter middleChapter = middleChapterObject.GetComponent<PandaTrailChapter>();

                // The new next chapter is the one just above the new middle.
                int nextChapterIndex = middleChapter.getChapterID() + 1;
                nextChapterObject = Instantiate(trailData.chapters[nextChapterIndex].chapterPrefab);

                newlyCreatedChapterObject = nextChapterObject;

                PandaTrailChapter nextChapter = nextChapterObject.GetComponent<PandaTrailChapter>();
                // Passing true shows the node states fully, as in generateChapterUnder.
                updateChapterNodesStates(nextChapter.chapterNodes, nextChapter.getChapterID(), true);
                nextChapter.onChapterNodeClick += onNodeClick;
                nextChapterObject.transform.position = ActiveChaptersObject.transform.position;

                // The new chapter is shifted by the signed gap between the middle's upper point
                // and its own lower point.
                float differenceInHeight = middleChapter.getUpperAttachmentPointYValue() - nextChapter.getLowerAttachmentPointYValue();

                nextChapterObject.transform.position += new Vector3(0, differenceInHeight, 0);

                nextChapterObject.transform.parent = ActiveChaptersObject.transform;
            }

            adjustZOrderForChapters();

            positionMarkerAtHighestNode();

            if (newlyCreatedChapterObject != null) {
                tryToAddFriendsForChapter(newlyCreatedChapterObject);
            }
        }        

        /// <summary>
        /// Places markers for stored friends whose highest stage lies in the chapter just created.
        /// </summary>
        private void tryToAddFriendsForChapter(GameObject newCreatedChapter)
        {
            foreach (TrailFriend friend in trailFriendsList)
            {
                PandaStageInChapterData? stageFriend = trailData.getStageByID(friend.highestChallenge);

                if(stageFriend != null) {
                    PandaStageInChapterData targetStage = (PandaStageInChapterData) (PandaStageInChapterData?) stageFriend;
                    int targetChapterID = trailData.getChapterForStage(targetStage).chapterID;

                    GameObject targetChapterObject = getChapterObjectByID(targetChapterID);

                    // Comparing against the new chapter keeps friends on chapters that were
                    // already loaded from getting a second marker.
                    if (targetChapterObject != null && targetChapterObject == newCreatedChapter){
                        positionFriendInTrail(friend);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the marker jump to a stage unlocked in the last challenge: it sets the start
        /// and end nodes, parks the marker at the start and sets the flag that
        /// onLoadingAnimationCompleteRoutine reads.
        /// </summary>
        void tryRunStagesTransitionAnimation (PandaStageInChapterData newlyUnlockedStage, int newlyUnlockedStageChapterID)
        {
            // The highest available node is computed the same way as in
            // positionMarkerAtHighestNode, starting from -1 when no chapter matches.
            int indexOflastPlayedNode = -1;
            int highestChapterAvailableID = getHighestAvailableChapter();

            foreach (PandaTrailChapterData chapterData in trailData.chapters)
            {
                if (chapterData.chapterID == highestChapterAvailableID)
                {
                    indexOflastPlayedNode = getHighestAvailableNode(chapterData, highestChapterAvailableID);
                }
            }

            // The animation runs only when the newly unlocked stage is exactly the highest
            // available node. Otherwise the marker simply jumps there.
            if (indexOflastPlayedNode != newlyUnlockedStage.nodeID || highestChapterAvailableID != newlyUnlockedStageChapterID) {
                positionMarkerAtHighestNode();
                return;
            }

            // The marker starts on the previous node, which may be the last node of the previous
            // chapter, and the ending node's text is hidden until the explosion.
            animationStartingNode = getPreviousNode(indexOflastPlayedNode, highestChapterAvailableID);
            // Both nodes must be in loaded chapters; if either is missing the marker is not moved,
            // yet the flag is still set.
            animationEndingNode = getAnimationEndNode(indexOflastPlayedNode, highestChapterAvailableID);

            if (animationStartingNode != null && animationEndingNode != null) {
                // The marker waits on the starting node until the jump runs.
                playerMarker.transform.position = animationStartingNode.gameObject.transform.position + markerBufferVector;
                animationEndingNode.disableText();
            }

            // runMarkerRepositionAnimation checks the two nodes again before starting the jump.
            shouldRunStageOpeningSequence = true;
        }

        /// <summary>
        /// Called when the loading animation ends; unused assets are released before the star and
        /// unlock sequence starts.
        /// </summary>
        public void onLoadingaAnimationComplete(){
            Resources.UnloadUnusedAssets ();
            StartCoroutine(onLoadingAnimationCompleteRoutine());
        }

        IEnumerator onLoadingAnimationCompleteRoutine(){
            // The last played node is found only if its chapter is loaded; otherwise the star
            // animations are skipped.
            PandaTrailNode lastPlayedNode = getNodeFromNodeAndChapterIDs(_persistentData.lastPlayedNodeID, _persistentData.lastPlayedChapterID);

            if (lastPlayedNode != null) {
                // Each newly earned star is animated in order, and input stays blocked until the
                // sequence decides whether to run the opening animation.
                if(didObtainFirstStarLastStage) {
                    // Each star animation runs to the end before the next one starts, so stars
                    // appear in order 0, 1, 2.
                    ScreenManager.sharedManager().blockInput();
                    yield return StartCoroutine(lastPlayedNode.runstarsAnimation(0));
                }
                if(didObtainSecondStarLastStage) {
                    ScreenManager.sharedManager().blockInput();
                    yield return StartCoroutine(lastPlayedNode.runstarsAnimation(1));
                }
                if(didObtainThirdStarLastStage) {
                    ScreenManager.sharedManager().blockInput();
                    yield return StartCoroutine(lastPlayedNode.runstarsAnimation(2));
                }
            }

            // When the opening sequence runs, stageUnlockRoutine re-enables input at its end;
            // otherwise input is re-enabled here.
            if (shouldRunStageOpeningSequence) {
                runMarkerRepositionAnimation ();
            } else {
                ScreenManager.sharedManager().enableInput();
            }
        }

        /// <summary>
        /// Blocks input and starts the marker jump when both animation nodes were found; with
        /// either one missing it does nothing.
        /// </summary>
        void runMarkerRepositionAnimation()
        {
            if (animationStartingNode != null && animationEndingNode != null)
            {
                ScreenManager.sharedManager().blockInput();
                StartCoroutine(stageUnlockRoutine());
            } else {
                return;
            }
        }

        /// <summary>
        /// Scrolls the view to the node with input blocked during the scroll.
        /// </summary>
        IEnumerator runFocusOnNodeRoutine(PandaTrailNode trailNodeToFocusOn) {
            ScreenManager.sharedManager().blockInput();
            yield return StartCoroutine(scrollComponent.focusOnNodePositionRoutine(trailNodeToFocusOn.transform.position, trailNodeToFocusOn.getChapterID()));
            ScreenManager.sharedManager().enableInput();
        }

        /// <summary>
        /// With shouldOnlyRunCursor set, only the marker jump runs, with no explosion, unlock or
        /// auto-open. This is used when a chest has no next node.
        /// </summary>
        IEnumerator stageUnlockRoutine(bool shouldOnlyRunCursor = false) {
            // The flag stops positionMarkerAtHighestNode from moving the marker while the jump is
            // running.
            isAnimationRunning = true;

            // The view scrolls to the ending node before anything else, so the explosion and jump
            // happen on screen.
            yield return StartCoroutine(scrollComponent.focusOnNodePositionRoutine(animationEndingNode.transform.position,animationEndingNode.getChapterID()));

            if (!shouldOnlyRunCursor) {
                // The node type comes from the trail data, and the explosion and text fade apply
                // only to regular stages.
                ePandaTrailNodeType endingNodeType = getPandaTrailNodeType(animationEndingNode);

                if(endingNodeType.Equals(ePandaTrailNodeType.REGULAR)) {
                    animationEndingNode.runExplosionAnimation();
                    SoundManager.sharedManager().playEffect(stageExplosionSound);
                }

                // The 1.2 s pause runs for chests as well, even though nothing is animated for
                // them.
                yield return new WaitForSeconds(1.2F);

                if(endingNodeType.Equals(ePandaTrailNodeType.REGULAR)) {
                    animationEndingNode.fadeLevelTextIn();
                }
            }

            // Both endpoints carry the same marker offset, so the marker lands where
            // positionMarkerAtHighestNode would put it.
            Vector3 startingPosition = animationStartingNode.gameObject.transform.position + markerBufferVector;
            Vector3 endingPosition = animationEndingNode.gameObject.transform.position + markerBufferVector;

            float controlPointX;

            // The control point lies midway in x and 100 units above the higher endpoint, so the
            // marker arcs over both nodes.
            if (startingPosition.x > endingPosition.x) {
                // Either branch gives the x midpoint; for example, start x 100 and end x 300 give
                // 200.
                controlPointX = startingPosition.x - (startingPosition.x - endingPosition.x) / 2;
            } else {
                controlPointX = endingPosition.x - (endingPosition.x - startingPosition.x) / 2;
            }

            float controlPointY;

            // For example, start y 500 and end y 700 give a control point y of 800.
            if (startingPosition.y > endingPosition.y) {
                controlPointY = startingPosition.y + markerJumpAnimationHeightAddition;
            } else {
                controlPointY = endingPosition.y + markerJumpAnimationHeightAddition;
            }

            Vector3 controlPoint = new Vector3(controlPointX, controlPointY, -1);

            List<Vector3> splinePoints = new List<Vector3>();
            splinePoints.Add (startingPosition);
            splinePoints.Add (controlPoint);
            splinePoints.Add (endingPosition);

            GoSpline spline = new GoSpline(splinePoints);

            // Each scale tween lasts 0.2 s: a squash to 95% height and a stretch to 105% before
            // the jump, then a squash and a return to normal size after it.
            GoTween scaleDownBeforeSpline = playerMarker.transform.scaleTo(0.2f, new Vector3(1f, 0.95f, 1f));
            GoTween scaleUpBeforeSpline = playerMarker.transform.scaleTo(0.2f, new Vector3(1f, 1.05f, 1f));

            GoTween scaleDownAfterSpline = playerMarker.transform.scaleTo(0.2f, new Vector3(1f, 0.95f, 1f));
            GoTween scaleUpAfterSpline = playerMarker.transform.scaleTo(0.2f, Vector3.one);

            // The marker follows the three-point spline in 0.75 s.
            GoTween splineTween = playerMarker.transform.FollowPath(0.75f, spline);

            // The chain plays the tweens in sequence in the order they are appended.
            GoTweenChain tweenChain = new GoTweenChain();
            tweenChain.append(scaleDownBeforeSpline);
            tweenChain.append(scaleUpBeforeSpline);
            tweenChain.append(splineTween);
            tweenChain.append(scaleDownAfterSpline);
            tweenChain.append(scaleUpAfterSpline);
            
            tweenChain.play();

            // 1.8 s roughly covers the chain: four 0.2 s scale tweens plus the 0.75 s path, which
            // is 1.55 s.
            yield return new WaitForSeconds (1.8f);

            if (!shouldOnlyRunCursor) {
                // Unlocking happens after the marker lands, so the node opens as the marker
                // arrives.
                animationEndingNode.unlockNodeOnTrail ();

                if (animationEndingNode.getNodeType ().Equals (ePandaTrailNodeType.REGULAR)) {
                    // A regular stage that has just unlocked opens its challenge screen at once.
                    if (animationEndingNode.onNodeClick != null) {
                        animationEndingNode.onNodeClick (animationEndingNode);
                    }
                }
            }
            // The marker's current node is updated even in the cursor-only case, so later code
            // sees where it stands.
            playerMarker.GetComponent<PandaTrailMarkerScript> ().currentMarkerNode = animationEndingNode;

            if (!playerMarker.GetComponent<PandaTrailMarkerScript>().isHovering) {
                playerMarker.GetComponent<PandaTrailMarkerScript>().startHoverAnimation();
            }

            // Input is re-enabled and the running flag cleared only at the very end.
            ScreenManager.sharedManager().enableInput();
            isAnimationRunning = false;
        }

        /// <summary>
        /// Finds a node by ID in a loaded chapter, or returns null when the chapter is not loaded
        /// or has no such node.
        /// </summary>
        PandaTrailNode getNodeFromNodeAndChapterIDs(int nodeID, int chapterID)
        {
            GameObject nodeChapterObject = getChapterObjectByID(chapterID);
            PandaTrailChapter nodeChapterCode = null;

            if (nodeChapterObject != null) {
                nodeChapterCode = nodeChapterObject.GetComponent<PandaTrailChapter>();
            }

            if (nodeChapterCode != null) {
                
                foreach (PandaTrailNode chapterNode in nodeChapterCode.chapterNodes) {
                    
                    if (chapterNode.getNodeID() == nodeID) {
                        return chapterNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up the node's type in the trail data and falls back to REGULAR when no entry
        /// matches.
        /// </summary>
        ePandaTrailNodeType getPandaTrailNodeType(PandaTrailNode node)
        {
            foreach (PandaTrailChapterData chapter in trailData.chapters) {
                
                if (chapter.chapterID == node.getChapterID()) {
                    
                    foreach (PandaStageInChapterData stage in chapter.chapterStages) {
                        
                        if (stage.nodeID == node.getNodeID()) {
                            
                            return stage.nodeType;
                        }
                    }
                }
            }

            return ePandaTrailNodeType.REGULAR;
        }

        /// <summary>
        /// For node 0 this returns the highest-ID node of the previous chapter, but only if that
        /// chapter is loaded. It returns null for chapter 0 node 0, or when the neighbour is not in
        /// memory.
        /// </summary>
        PandaTrailNode getPreviousNode(int targetNodeID, int targetChapterID) {
            
            // previousNode stays null when the neighbour chapter is missing or has no nodes.
            PandaTrailNode previousNode = null;
            if (targetNodeID == 0) {
                
                if (targetChapterID == 0) {
                    return null;
                }

                int previousChapterID = targetChapterID - 1;

                GameObject previousChapterObject = getChapterObjectByID(previousChapterID);

                if (previousChapterObject != null) {

                    PandaTrailChapter previousChapterCode = previousChapterObject.GetComponent<PandaTrailChapter>();

                    // The highest node ID in the previous chapter is its last node; for example,
                    // with nodes 0 to 5 the result is node 5.
                    foreach (PandaTrailNode chapterNode in previousChapterCode.chapterNodes) {
                        
                        if (previousNode == null) {
                            
                            previousNode = chapterNode;
                        }
                        else if (previousNode.getNodeID() < chapterNode.getNodeID()){
                            
                            previousNode = chapterNode;
                        }
                    }
                }
            }
            else {
                GameObject nodeChapterObject = getChapterObjectByID(targetChapterID);

                if(nodeChapterObject != null) {
                    PandaTrailChapter nodeChapterCode = nodeChapterObject.GetComponent<PandaTrailChapter>();

                        foreach (PandaTrailNode chapterNode in nodeChapterCode.chapterNodes) {
                        // Inside a chapter the previous node is the one whose ID is one less; for
                        // example, node 4 gives node 3.
                        if (chapterNode.getNodeID() == targetNodeID -1) {
                            previousNode = chapterNode;
                        }
                    }
                }
            }

            return previousNode;
        }

        /// <summary>
        /// Returns the node with this ID in the loaded chapter, or null when the chapter is not
        /// loaded.
        /// </summary>
        PandaTrailNode getAnimationEndNode(int targetNodeID, int targetChapterID) {

            GameObject nodeChapterObject = getChapterObjectByID(targetChapterID);

            if(nodeChapterObject != null) {
                PandaTrailChapter nodeChapterCode = nodeChapterObject.GetComponent<PandaTrailChapter>();

                foreach (PandaTrailNode chapterNode in nodeChapterCode.chapterNodes) {
                    if (chapterNode.getNodeID() == targetNodeID) {
                        return chapterNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Puts the marker on the highest unlocked node, or on the node before it when that node is
        /// a collected chest, and hides the marker when that chapter is not loaded.
        /// </summary>
        void positionMarkerAtHighestNode()
        {
            if (isAnimationRunning) {
                return;
            }

            // It starts at -1 so no node matches when no chapter data has the highest chapter's
            // ID.
            int indexOfhighestAvailableNode = -1;
            int highestChapterAvailableID = getHighestAvailableChapter();

            foreach (PandaTrailChapterData chapterData in trailData.chapters) {
                if (chapterData.chapterID == highestChapterAvailableID) {
                    indexOfhighestAvailableNode = getHighestAvailableNode(chapterData, highestChapterAvailableID);
                }
            }

            GameObject nodeChapterObject = getChapterObjectByID(highestChapterAvailableID);

            if(nodeChapterObject != null) {
                PandaTrailChapter nodeChapterCode = nodeChapterObject.GetComponent<PandaTrailChapter>();
                foreach (PandaTrailNode chapterNode in nodeChapterCode.chapterNodes) {
                    
                    if (chapterNode.getNodeID() == indexOfhighestAvailableNode) {

                        // A collected chest is not a stopping point, so the marker stays on the
                        // node before it. This assumes that node is loaded.
                        if(chapterNode.getNodeType().Equals(ePandaTrailNodeType.TREASURE_CHEST) && wasTreasureCollected(chapterNode, chapterNode.getChapterID())) {
                                
                            PandaTrailNode previousNode = getPreviousNode(chapterNode.getNodeID(), chapterNode.getChapterID());

                            // previousNode is used without a null check here.
                            playerMarker.transform.position = previousNode.transform.position + markerBufferVector;
                            playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode = previousNode;
                        } else {

                            playerMarker.transform.position = chapterNode.gameObject.transform.position + markerBufferVector;
                            playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode = chapterNode;
                        }
                        // The marker is activated for either choice, since it may have been hidden
                        // while its chapter was not loaded.
                        playerMarker.SetActive(true);
                        
                        // The hover animation starts only if it is not already running.
                        if (!playerMarker.GetComponent<PandaTrailMarkerScript>().isHovering) {
                            playerMarker.GetComponent<PandaTrailMarkerScript>().startHoverAnimation();
                        }
                    }
                }
            }
            else {
                // The marker is hidden when the highest available chapter is not among the three
                // loaded ones.
                playerMarker.SetActive (false);
            }
        }

        /// <summary>
        /// Handles a click on any node: a regular node opens its challenge screen, and a treasure
        /// chest pays out, shows the chest screen and then moves the marker onward.
        /// </summary>
        void onNodeClick(PandaTrailChapter pandaChapter, PandaTrailNode pandaNode)
        {
            ePandaTrailNodeType nodeType = getNodeTypeFromChapterAndNode(pandaChapter, pandaNode);

            if (nodeType.Equals(ePandaTrailNodeType.REGULAR))
            {
                // The stage's associated challenge ID is looked up by chapter index and node ID.
                int challengeID = getNodeChallengeFromNodeID(pandaChapter.getChapterID(), pandaNode.getNodeID());

                PandaTrailChallengesData challengeData = getChallangeFromID(challengeID);

                // No screen opens when no challenge matches that ID.
                if (challengeData != null)
                {
                    GameObject currentChallengeScreenPrefab = ResourceManager.sharedManager.LoadPrefab("ChallengeNodeScreen", lobbyStageSettings.lobbyTag);

                    // The challenge screen is parented under the manager and kept in
                    // currentChallengeScreen so download events can reach it.
                    GameObject currentChallengeScreenGo = UnityEngine.Object.Instantiate (currentChallengeScreenPrefab);
                    currentChallengeScreen = currentChallengeScreenGo.GetComponent<PandaTrailMapChallengeScreen> ();
                    currentChallengeScreenGo.transform.parent = transform;

                    // The screen gets the player's level, balance and whether the tier system is
                    // on.
                    currentChallengeScreen.setupPlayerDetails(player.getLevel(), player.getBalance(), player.getBalanceTierSystemState());

                    //To pass the lobby stage settings onto each challenge
                    challengeData.lobbyTag = lobbyStageSettings.lobbyTag;

                    // The "trail" suffix forms the stage tag that download progress is keyed by,
                    // and openMachine uses the same suffix.
                    string machineTargetTag = challengeData.machine + "trail";

                    // A download already in progress for this machine is shown on the new screen
                    // straight away.
                    if (stageDownloadInfoDict.ContainsKey(machineTargetTag)) {
                        currentChallengeScreen.setDownloadLayer(stageDownloadInfoDict[machineTargetTag]);
                    }

                    // The action passed here raises onFBConnect and then reopens the trail through
                    // onStageOpen.
                    currentChallengeScreen.setupScreenFromChallengeDetails(challengeData, player, () => {
                        if (onFBConnect != null) {
                            onFBConnect();
                        }
                        
                        if (onStageOpen != null) {
                            onStageOpen(lobbyStageSettings.lobbyTag, player, sourceLobby);
                        }
                    });

                    // The node is saved before leaving, so that the map reopens centred on it and
                    // shows its stars when the player returns.
                    currentChallengeScreen.onMainButtonClick = () => {
                        // These IDs are read on the next trail load, which finds the node through
                        // getLastPlayedChapterIndex and getLastPlayedNodeIndex.
                        _persistentData.lastPlayedChapterID = pandaChapter.getChapterID();
                        _persistentData.lastPlayedNodeID = pandaNode.getNodeID();

                        openMachine(challengeData);
                    };

                    // Both close and next-challenge clear currentChallengeScreen, so later
                    // download events are no longer forwarded.
                    currentChallengeScreen.onScreenClose = () => {
                        currentChallengeScreen = null;
                    };

                    currentChallengeScreen.onNextChallengeClick = () => {
                        currentChallengeScreen = null;

                        // Next-challenge scrolls to the highest available node, or reloads the
                        // trail if its chapter is not loaded.
                        tryToScrollToNextChallenge();
                    };
                }
            }
            else if (nodeType.Equals(ePandaTrailNodeType.TREASURE_CHEST))
            {
                // The chest node is disabled as soon as it is clicked, before the reward is added.
                pandaNode.disableNode();

                int challengeID = getNodeChallengeFromNodeID(pandaChapter.getChapterID(), pandaNode.getNodeID());

                // The reward is computed from this chapter's ACCUMULATION challenges in
                // calculateTreasureRewardForChapter.
                long treasureChestReward = calculateTreasureRewardForChapter(pandaChapter.getChapterID());
                // The chest's challenge gets score 1, which marks it as opened for the next load.
                playerTrailData.setTrailChallengeAccumulatedScore(CHALLENGE_PREFIX + challengeID, lobbyStageSettings.lobbyTag, 1);

                // This must be set before addBalance. The balance change can fire
                // onBalanceTierChange synchronously, and the chest flow should show the tier-up
                // itself.
                hasChestTierUpDelay = true;
                // The reward is added to the player here, while the GUI balance is only refreshed
                // once the chest screen is collected.
                player.addBalance(treasureChestReward);

                GameObject treasureChestScreenPrefab = ResourceManager.sharedManager.LoadPrefab("TreasureChestScreen", lobbyStageSettings.lobbyTag);

                GameObject treasureChestScreenGo = UnityEngine.Object.Instantiate(treasureChestScreenPrefab);
                PandaTrailTreasureChestScreen treasureChestScreen = treasureChestScreenGo.GetComponent<PandaTrailTreasureChestScreen>();

                // The chest screen's win sequence runs as a coroutine on this manager, with the
                // same reward amount.
                StartCoroutine (treasureChestScreen.runTreasureWinSequence (treasureChestReward));

                // Collecting the chest shows any pending tier-up first, then runs onTierUpComplete
                // to move the marker onward.
                treasureChestScreen.onCollect = () => {
                        Action onTierUpComplete = () => {
                            // The hover animation stops so the marker can jump.
                            playerMarker.GetComponent<PandaTrailMarkerScript>().stopHoverAnimation();

                            // The chest is marked collected in memory so that wasTreasureCollected
                            // and requirement checks see it without a reload.
                            foreach (PandaTrailChallengesData challenge in trailData.challenges)
                            {
                                if (challenge.id.Equals(CHALLENGE_PREFIX + challengeID))
                                {
                                    challenge.dataPack.wasCollected = true;
                                }
                            }

                            lobbyGUI.setBalance(player.getBalance());

                            animationEndingNode = null;
                            animationStartingNode = null;

                            // The marker jumps from the chest to the next node, which may be node
                            // 0 of the following loaded chapter.
                            animationEndingNode = getNextNodeFromNodeAndChapter(pandaNode, pandaChapter);
                            animationStartingNode = pandaNode;

                            // Input stays blocked until stageUnlockRoutine ends.
                            ScreenManager.sharedManager().blockInput();

                            // The last node of the trail, or a chapter whose next one is not
                            // loaded, has no next node, so the marker moves back to the previous
                            // node instead.
                            if (animationEndingNode == null)
                            {
                                animationEndingNode = getPreviousNode(pandaNode.getNodeID(), pandaNode.getChapterID());
                                // In the cursor-only case the jump runs without unlocking or
                                // opening the target node.
                                StartCoroutine(stageUnlockRoutine(true));
                            }
                            else
                            {
                                // A real next node hides its text until the explosion and is then
                                // unlocked and opened by stageUnlockRoutine.
                                animationEndingNode.disableText();
                                StartCoroutine(stageUnlockRoutine());
                            }

                            // The chest's sprite fades to zero alpha over 1.2 s while the marker
                            // moves away.
                            GoTween fadeNodeChestTween = GoKitExtensions.Fade(animationStartingNode.gameObject.GetComponentInChildren<tk2dSprite>(), 1.2f, 0.0f);
                            Go.addTween(fadeNodeChestTween);

                            // The chest payout is reported as a spin with the chest reward and a
                            // trail chest source, then a chapter-complete event follows with the
                            // chapter ID and reward.
                            AnalyticsManager.sharedManager().ReportSpin(treasureChestReward, 1, default(long), "N/A", "trail_chest", player.getBalanceTier(), 0.0f, "N/A", default(long));

                            AnalyticsManager.sharedManager().reportEventWithStandardParameters("TRAIL_CHAPTER_COMPLETE", new Dictionary<string,string>(){
                                {"CHAPTER_COMPLETED",pandaNode.getChapterID().ToString()},
                                {"CHAPTER_REWARD",treasureChestReward.ToString()},
                            });
                        };

                        // Any tier-up caused by the chest reward is shown first, and the marker
                        // animation runs only after its coins are added.
                        if (didTierUp) {
                            // Both flags are cleared before the popup opens, so a tier change
                            // during its animation can be handled normally.
                            hasChestTierUpDelay = false;
                            didTierUp = false;

                            GameObject tierUpScreen = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
                            GameObject tierPopoupScreen = UnityEngine.Object.Instantiate(tierUpScreen);

                            BalanceTierUpScreen balanceTierUpScreen = tierPopoupScreen.GetComponent<BalanceTierUpScreen>();
                            balanceTierUpScreen.onCoinsCount += (long coinsValue) => {
                                lobbyGUI.addToDisplayedBalance(coinsValue, 1.0f);
                            };

                            // The tier-up coins are added to the player before the marker sequence
                            // starts.
                            balanceTierUpScreen.startAnimation(balanceTierComponent.getCurrentTier(), 
                                                               lobbyGUI.balanceTierComponentUI.popupButton.transform.position, 
                                                               (long coinsToAddToPlayer) => {
                                                                    player.addBalance(coinsToAddToPlayer);
                                                                    
                                                                    onTierUpComplete();
                                                               });
                        } else {
                            // With no tier-up the delay flag is cleared and the marker sequence
                            // runs at once.
                            hasChestTierUpDelay = false;
                            onTierUpComplete();
                        }
                };
            }
        }

        /// <summary>
        /// Scrolls the view to the highest available node if its chapter is loaded; otherwise it
        /// asks the host to reopen the trail, which then centres on that chapter.
        /// </summary>
        void tryToScrollToNextChallenge()
        {
            int indexOfhighestAvailableNode = -1;
            int highestChapterAvailableID = getHighestAvailableChapter();

            foreach (PandaTrailChapterData chapterData in trailData.chapters) {
                if (chapterData.chapterID == highestChapterAvailableID) {
                    indexOfhighestAvailableNode = getHighestAvailableNode(chapterData, highestChapterAvailableID);

                    GameObject nodeChapterObject = getChapterObjectByID(highestChapterAvailableID);

                    if(nodeChapterObject != null) {
                        // Nothing happens if the loaded chapter has no node with that ID.
                        PandaTrailNode node = nodeChapterObject.GetComponent<PandaTrailChapter>().getNodeFromIDInChapter(indexOfhighestAvailableNode);
                        if(node!=null) {
                            StartCoroutine(runFocusOnNodeRoutine(node));
                        }

                    } else if(onStageOpen != null) {
                        onStageOpen(lobbyStageSettings.lobbyTag, player, sourceLobby);
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the middle, previous and next chapters, in that order, and returns null
        /// for any other ID.
        /// </summary>
        GameObject getChapterObjectByID(int id)
        {
            GameObject nodeChapterObject = null;

            if (middleChapterObject != null && id == middleChapterObject.GetComponent<PandaTrailChapter>().getChapterID()) {

                nodeChapterObject = middleChapterObject;

            } else if (previousChapterObject != null && id == previousChapterObject.GetComponent<PandaTrailChapter>().getChapterID()) {

                nodeChapterObject = previousChapterObject;

            } else if (nextChapterObject != null && id == nextChapterObject.GetComponent<PandaTrailChapter>().getChapterID()) {

                nodeChapterObject = nextChapterObject;
            }

            return nodeChapterObject;
        }

        /// <summary>
        /// Adds up the first three milestone rewards of each ACCUMULATION challenge tied to this
        /// chapter's stages and turns the sum into the chest reward.
        /// </summary>
        long calculateTreasureRewardForChapter(int chapterID)
        {
            long calculatedReward = 0;
            // Collects the associated challenge ID of every stage in the chapter, chests included.
            List<int> associatedId = new List<int>();

            foreach (PandaTrailChapterData chapter in trailData.chapters)
            {
                if (chapter.chapterID == chapterID)
                {
                    foreach(PandaStageInChapterData stage in chapter.chapterStages)
                    {
                        associatedId.Add(stage.associatedChallengeID);
                    }
                }
            }

            // Each challenge is compared with every collected ID, so a challenge listed by two
            // stages is counted twice.
            foreach(PandaTrailChallengesData challengesData in trailData.challenges)
            {
                foreach(int id in associatedId)
                {
                    if((CHALLENGE_PREFIX + id).Equals(challengesData.id) && challengesData.dataPack.challengeType.Equals(ePandaTrailChallengeType.ACCUMULATION))
                    {
                        // Indexes 0 to 2 assume every challenge defines at least three reward
                        // targets.
                        for(int i = 0; i < 3; i++)
                        {
                            calculatedReward += ChallengeManager.CalculateReward(challengesData.rewardPerTarget[i].rewardFactor, i, player, regularStageRewardFactor);
                        }
                    }
                }
            }

            // calculatedReward sums the first three milestone rewards of every ACCUMULATION
            // challenge tied to this chapter's stages. It is then scaled by 0.3 and passed through
            // a divide and multiply by 100, all in float. Then treasureChestRewardFactor is
            // applied, and each cast to long truncates. For example, 10000 coins of stage rewards
            // give 3000, and a factor of 1.0 keeps it at 3000.
            long treasureReward = (long)(calculatedReward * 0.3f / 100f * 100f);
            return (long)(treasureReward * treasureChestRewardFactor);

        }

        /// <summary>
        /// Returns the node after the given one: the next ID in the same chapter, or node 0 of the
        /// chapter above when the node is the chapter's highest; null when that chapter is not
        /// loaded.
        /// </summary>
        PandaTrailNode getNextNodeFromNodeAndChapter (PandaTrailNode pandaNode, PandaTrailChapter pandaChapter)
        {
            int trailTargetID;
            PandaTrailChapter targetPandaChapter = null;
            

            // Past a chapter's highest node, the next node is node 0 of the following loaded
            // chapter. From the next chapter there is none.
            if (pandaNode.getNodeID() == pandaChapter.getHighestNodeID())
            {
                trailTargetID = 0;

                // From the middle chapter the next node lies in the next chapter, which may be
                // null; from the previous chapter it lies in the middle chapter.
                if (pandaChapter.gameObject == middleChapterObject)
                {
                    if (nextChapterObject != null) {
                        targetPandaChapter = nextChapterObject.GetComponent<PandaTrailChapter>();
                    }
                } else if (pandaChapter.gameObject == previousChapterObject)
                {
                    targetPandaChapter = middleChapterObject.GetComponent<PandaTrailChapter>();
                }
            }
            else
            {
                // For example, node 3 in a chapter whose highest node is 5 gives node 4 of the
                // same chapter.
                trailTargetID = pandaNode.getNodeID() + 1;
                targetPandaChapter = pandaChapter;
            }

            if (targetPandaChapter != null) {
                return targetPandaChapter.getNodeFromIDInChapter(trailTargetID);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Returns the associated challenge ID of the stage with this node ID, or -1 when the
        /// chapter has none.
        /// </summary>
        int getNodeChallengeFromNodeID(int pandaChapterID, int pandaNodeID)
        {
            // chapterID is used directly as an index into trailData.chapters.
            foreach(PandaStageInChapterData node in trailData.chapters[pandaChapterID].chapterStages)
            {
                if(node.nodeID == pandaNodeID)
                {
                    return node.associatedChallengeID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the challenge whose ID equals the prefix plus the number, or null when none
        /// matches.
        /// </summary>
        PandaTrailChallengesData getChallangeFromID(int challengeID)
        {
            foreach(PandaTrailChallengesData challenge in trailData.challenges)
            {
                if(challenge.id.Equals(CHALLENGE_PREFIX + challengeID))
                {
                    return challenge;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets each node's unlock and star state from progress; a node unlocked in the last
        /// challenge stays locked for the animation unless the update comes from scrolling.
        /// </summary>
        void updateChapterNodesStates(List<PandaTrailNode> chapterNodes, int chapterID, bool isUpdateManualFromScroll = false)
        {
            foreach (PandaTrailNode chapterNode in chapterNodes)
            {
                // Checking the unlock state can also store a newly met unlock in player trail
                // data.
                bool nodeState = getNodeUnlockState(chapterNode.getNodeID(), chapterID);

                bool shouldUpdateNode = false;

                // Locked nodes are left as they are.
                if (nodeState)
                {
                    if (isUpdateManualFromScroll)
                    {
                        shouldUpdateNode = true;
                    }
                    else if (!isNodeNewlyUnlocked(chapterNode, chapterID))
                    {
                        shouldUpdateNode = true;
                    }
                }


                if (shouldUpdateNode)
                {
                    if (chapterNode.getNodeType().Equals(ePandaTrailNodeType.TREASURE_CHEST))
                    {
                        if (wasTreasureCollected(chapterNode, chapterID))
                        {
                            // A collected chest is hidden but still marked unlocked.
                            chapterNode.gameObject.SetActive(false);
                        }

                        chapterNode.unlockNodeOnTrail();

                    }
                    else
                    {
                        chapterNode.unlockNodeOnTrail();

                        // The last played node hides the stars just earned, so that
                        // onLoadingAnimationCompleteRoutine can animate them in.
                        if(chapterNode.getNodeID() != _persistentData.lastPlayedNodeID || chapterID != _persistentData.lastPlayedChapterID || isUpdateManualFromScroll) {
                            // Nodes other than the last played one show their full star count.
                            chapterNode.setStarsState(getNumberOfStarsForNode(chapterNode.getNodeID(), chapterID));
                        } else {
                            // The last played node shows its full count, and then the stars just
                            // earned are hidden so they can be animated in.
                            int playerStarNumber = getNumberOfStarsForNode(chapterNode.getNodeID(), chapterID);
                            chapterNode.setStarsState(playerStarNumber);

                            if (didObtainFirstStarLastStage) {
                                chapterNode.disableStar(0);
                            }

                            if (didObtainSecondStarLastStage) {
                                chapterNode.disableStar(1);
                            }

                            if (didObtainThirdStarLastStage) {
                                chapterNode.disableStar(2);
                            }
                        }
                    }
                }
            }
            // A chapter created by scrolling after a machine also gets the last played node tint,
            // since loadChapters applied it only to the chapters present at that time.
            if (isUpdateManualFromScroll && wasPreviousStageMachine) 
            {
                int lastPlayedChapterIndex = getLastPlayedChapterIndex();

                int lastPlayedNodeIndex = getLastPlayedNodeIndex (lastPlayedChapterIndex);

                changeLastPlayedNodeColor (lastPlayedNodeIndex, lastPlayedChapterIndex);
            }
        }

        /// <summary>
        /// Counts the milestones reached by the node's challenge, from the highest target down; for
        /// example, targets 100, 500 and 1000 with 600 accumulated give 2 stars.
        /// </summary>
        int getNumberOfStarsForNode(int nodeID, int chapterID)
        {
            PandaTrailChallengesData challengeData = getChallengeFromNodeAndChapter(nodeID, chapterID);

            // The node must have a matching challenge with at least three targets, since
            // challengeData and indexes 0 to 2 are used without checks.
            if (challengeData.dataPack.accumulated >= challengeData.rewardPerTarget[2].target)
            {
                return 3;
            }
            else if (challengeData.dataPack.accumulated >= challengeData.rewardPerTarget[1].target)
            {
                return 2;
            }
            else if (challengeData.dataPack.accumulated >= challengeData.rewardPerTarget[0].target)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// True only when the node's challenge exists and its dataPack is marked collected.
        /// </summary>
        bool wasTreasureCollected(PandaTrailNode trailNode, int chapterID)
        {
            PandaChallengeDataPack treasureChallegenDataPack = getChallengeDataPackFromNodeAndChapter(trailNode.getNodeID(), chapterID);

            if (treasureChallegenDataPack !=null && treasureChallegenDataPack.wasCollected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the dataPack of the node's challenge, or null when the node or its challenge is
        /// missing.
        /// </summary>
        PandaChallengeDataPack getChallengeDataPackFromNodeAndChapter(int nodeID, int chapterID)
        {
            PandaTrailChallengesData trailChallengeData = getChallengeFromNodeAndChapter(nodeID, chapterID);

            if(trailChallengeData != null)
            {
                return trailChallengeData.dataPack;
            }

            return null;
        }

        /// <summary>
        /// Finds the stage by chapter ID and node ID, then its challenge by associated ID; returns
        /// null if either lookup fails.
        /// </summary>
        PandaTrailChallengesData getChallengeFromNodeAndChapter(int nodeID, int chapterID)
        {
            foreach (PandaTrailChapterData chapter in trailData.chapters)
            {
                if (chapter.chapterID == chapterID)
                {
                    foreach (PandaStageInChapterData node in chapter.chapterStages)
                    {
                        if (node.nodeID == nodeID)
                        {
                            int challengeID = node.associatedChallengeID;
                            PandaTrailChallengesData trailChallengeData = getChallangeFromID(challengeID);

                            if(trailChallengeData != null)
                            {
                                return trailChallengeData;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True only for the node recorded by resolveStageData, and only while the new-unlock flag
        /// is set.
        /// </summary>
        bool isNodeNewlyUnlocked (PandaTrailNode node, int chapterID)
        {
            if (wasThereANewStageUnlock && chapterID == newlyUnlockedStageChapterID && node.getNodeID() == newlyUnlockedStage.nodeID) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// A node becomes unlocked once its requirements are met, and the result is written to
        /// player trail data so later checks skip the requirement scan.
        /// </summary>
        bool getNodeUnlockState(int trailNodeID, int chapterID)
        {
            // A stored unlock is returned at once without checking requirements again.
            bool isTrailNodeUnlocked = playerTrailData.getIsTrailNodeUnlocked(lobbyStageSettings.lobbyTag, chapterID, trailNodeID);
           
            if (isTrailNodeUnlocked)
            {
                return isTrailNodeUnlocked;
            }

            // Requirements are null when the chapter has no stage with this node ID, and such a
            // node stays locked.
            int[] currentRequirements = getStageRequirements(chapterID, trailNodeID);

            if (currentRequirements != null && checkRequirementsMetForNode(currentRequirements))
            {
                // The unlock is stored so later calls return early; a stored unlock is not cleared
                // by this class.
                playerTrailData.setIsTrailNodeUnlocked(lobbyStageSettings.lobbyTag, chapterID, trailNodeID, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty requirement list means the node is always unlocked. An ACCUMULATION requirement
        /// needs its first target reached, and a COLLECT requirement needs wasCollected. IDs with
        /// no matching challenge are ignored.
        /// </summary>
        bool checkRequirementsMetForNode(int[] requirementsIDs)
        {
            // Nodes with no requirements are unlocked from the start, such as the first stage.
            if (requirementsIDs.Length == 0)
            {
                return true;
            }

            bool nodeIsUnlocked = true;

            // Challenges are scanned in trail order, and the first unmet requirement returns false
            // at once.
            foreach (PandaTrailChallengesData challenge in trailData.challenges)
            {
                for (int i = 0; i < requirementsIDs.Length; i++)
                {
                    if (challenge.id.Equals(CHALLENGE_PREFIX + requirementsIDs[i]))
                    {
                        // Challenge types other than ACCUMULATION and COLLECT do not block the
                        // node.
                        if (challenge.dataPack.challengeType.Equals(ePandaTrailChallengeType.ACCUMULATION))
                        {
                            if (challenge.rewardPerTarget[0].target > challenge.dataPack.accumulated)
                            {
                                nodeIsUnlocked = false;
                                return nodeIsUnlocked;
                            }
                        }
                        else if (challenge.dataPack.challengeType.Equals(ePandaTrailChallengeType.COLLECT))
                        {
                            if (!challenge.dataPack.wasCollected)
                            {
                                nodeIsUnlocked = false;
                                return nodeIsUnlocked;
                            }
                        }
                    }
                }
            }

            return nodeIsUnlocked;
        }

        /// <summary>
        /// Returns the requirement IDs of the stage with this node ID, using the chapter ID as the
        /// array index, or null when none matches.
        /// </summary>
        int[] getStageRequirements(int chapterID, int nodeID)
        {
            foreach (PandaStageInChapterData stage in trailData.chapters[chapterID].chapterStages)
            {
                if (stage.nodeID == nodeID)
                {
                    return stage.challengeRequirementID;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the node's type by chapter and node ID and falls back to REGULAR when no entry
        /// matches.
        /// </summary>
        ePandaTrailNodeType getNodeTypeFromChapterAndNode(PandaTrailChapter pandaChapter, PandaTrailNode pandaNode)
        {
            foreach(PandaTrailChapterData chapter in trailData.chapters)
            {
                if(chapter.chapterID == pandaChapter.getChapterID())
                {
                    foreach(PandaStageInChapterData node in chapter.chapterStages)
                    {
                        if(node.nodeID == pandaNode.getNodeID())
                        {
                            return node.nodeType;
                        }
                    }
                }
            }
            return ePandaTrailNodeType.REGULAR;
        }

        /// <summary>
        /// Packs the challenge into ChallengeConstructorData, stores it as pending data for the
        /// machine's stage tag, sets the machine flag and asks the host to open that stage.
        /// </summary>
        void openMachine(PandaTrailChallengesData challengeData)
        {
            ChallengeConstructorData questData = new ChallengeConstructorData(challengeData.id, challengeData.type, challengeData.title, challengeData.info);

            // The machine starts from the player's current score on this challenge.
            questData.accumulated = challengeData.dataPack.accumulated;
            questData.targetMilestones = new ChallengeConstructorData.ChallengeTargetMilestone[3];
            for (int i = 0; i < 3; i++) {
                // Each milestone gets the reward factor rather than a coin amount, alongside
                // regularStageRewardFactor below.
                questData.targetMilestones[i].reward = (challengeData.rewardPerTarget[i].rewardFactor);
                questData.targetMilestones[i].target = challengeData.rewardPerTarget[i].target;
            }
            questData.symbolToCollect = challengeData.symbolToCollect;

            questData.lobbyTag = lobbyStageSettings.lobbyTag;

            questData.regularStageRewardFactor = regularStageRewardFactor;

            // The "trail" suffix matches the key that stageDownloadInfoDict is checked with in
            // onNodeClick.
            string machineTargetTag = challengeData.machine + "trail";

            questData.prefabRequestTag = machineTargetTag;
            questData.challengeMachineTag = challengeData.machine; // we need machineTargetTag to know where to get the prefab, challengeMachineTag for the path
            // The machine uses its own first-time screen, separate from the trail one.
            questData.firstTimeExperienceScreenName = "PandaFirstTimeExperienceScreenTrailMachine";

            // A challenge with a minimum bet override passes that bet to the machine; otherwise no
            // minimum is set.
            if (challengeData.hasMinBetOverride) {
                questData.hasMinimumBet = true;
                questData.minimumBet = challengeData.minimumBetForChallenge;
            } else {
                questData.hasMinimumBet = false;
            }

            // Pending data is stored before the stage opens so the machine can read it by tag.
            AppEnvironment.instance.setPendingStageData(machineTargetTag, questData);

            if (onStageOpen != null) {
                // The flag is set only when a stage will actually be opened; setTrailChapters
                // reads and clears it on the next trail load.
                _persistentData.previousStageIsMachine = true;
                onStageOpen(machineTargetTag, player, sourceLobby);
            }
        }

        /// <summary>
        /// Starts tracking a stage download at zero progress and tells the open challenge screen,
        /// if any.
        /// </summary>
        public void onStageDownloadStarted (string stageName)
        {
            StageDownloadInformation downloadInformation = new StageDownloadInformation();
            downloadInformation.downloadProgress = 0;
            downloadInformation.isDownloading = true;
            // Dictionary.Add throws if a download for the same stage is already tracked.
            stageDownloadInfoDict.Add(stageName, downloadInformation);

            if (currentChallengeScreen != null) {
                currentChallengeScreen.onStageDownloadStarted(stageName);
            }
        }

        /// <summary>
        /// Updates the tracked progress of a known download and forwards the value to the open
        /// challenge screen.
        /// </summary>
        public void onDownloadProgressChange (string stageName, float progress)
        {
            if (stageDownloadInfoDict.ContainsKey(stageName)) {
                stageDownloadInfoDict[stageName].downloadProgress = progress;
            }

            if (currentChallengeScreen != null) {
                currentChallengeScreen.onDownloadProgressChange(stageName, progress);
            }
        }

        /// <summary>
        /// Stops tracking the download and forwards the result to the open challenge screen.
        /// </summary>
        public void onDownloadCompleted (string stageName, bool downloadSucceeded, string downloadInfo)
        {
            if (stageDownloadInfoDict.ContainsKey(stageName)) {
                stageDownloadInfoDict.Remove(stageName);
            }

            if (currentChallengeScreen != null) {
                currentChallengeScreen.onDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
            }
        }

        /// <summary>
        /// Merges server challenge scores into local progress: higher server scores are accepted
        /// when the preceding challenge is past its first target, and local scores that are equal
        /// or higher are sent back to the server.
        /// </summary>
        void handleTrailData(JSONObject jsonObject)
        {
            if (jsonObject.hasFieldOfType("challenges", JSONObject.Type.ARRAY))
            {
                JSONObject challenges = jsonObject.GetField("challenges");

                foreach (JSONObject challenge in challenges.list)
                {
                    // Entries missing any of score, challenge_id or trail_id are logged and
                    // skipped.
                    int score = 0;
                    string challengeID = null;
                    string trailID = null;
                    bool didHaveCorrectResponse = true;

                    if (challenge.hasFieldOfType("score", JSONObject.Type.NUMBER))
                    {
                        // The numeric score is truncated to an int; for example, 250.9 becomes
                        // 250.
                        score = (int)challenge.GetField("score").n;
                    }
                    else
                    {
                        didHaveCorrectResponse = false;
                    }

                    if (challenge.hasFieldOfType("challenge_id", JSONObject.Type.STRING))
                    {
                        challengeID = challenge.GetField("challenge_id").str;
                    }
                    else
                    {
                        didHaveCorrectResponse = false;
                    }

                    if (challenge.hasFieldOfType("trail_id", JSONObject.Type.STRING))
                    {
                        trailID = challenge.GetField("trail_id").str;
                    }
                    else
                    {
                        didHaveCorrectResponse = false;
                    }

                    if (!didHaveCorrectResponse)
                    {
                        LogManager.instance.LogError("Trail data wasn't parsed successfully");
                        continue;
                    }

                    // Local progress is read for the trail ID given in the entry, not for the
                    // current lobby tag.
                    PandaChallengeDataPack challengeData = player.trailData.getTrailChallengeData(challengeID,trailID);

                    // A higher server score is accepted only if the preceding challenge has
                    // reached its first target. Otherwise the whole remaining list is skipped.
                    // When the local score is equal or higher, the local value is sent back to the
                    // server.
                    if (challengeData.accumulated < score) {
                        // The first challenge has no predecessor, so its server score is always
                        // accepted when higher.
                        PandaTrailChallengesData previousTrailData = trailData.getPreviousChallengeByID(challengeID);

                        bool isAbleToUpdateServerData = true;

                        if(previousTrailData != null) {
                            PandaChallengeDataPack previousChallengeData = player.trailData.getTrailChallengeData(previousTrailData.id,trailID);

                            if(previousChallengeData.accumulated < previousTrailData.rewardPerTarget[0].target) {
                                isAbleToUpdateServerData = false;
                            }
                        }

                        if(isAbleToUpdateServerData) {
                            // For example, a local score of 200, a server score of 500 and a
                            // predecessor past its first target give a local score of 500.
                            playerTrailData.setTrailChallengeAccumulatedScore(challengeID, trailID, score);
                        } else {
                            string debugString = "none";

                            if(previousTrailData != null) {
                                debugString = previousTrailData.id;
                            }

                            LogManager.sharedManager.LogError("previous stage locked, halting update stag:"+debugString);
                            // break stops processing every later challenge in the response, not
                            // just this one.
                            break;
                        }

                    } else {
                        // The server gets the local value back, bringing it up to date when the
                        // local score is higher.
                        TrailData.sendUpdatePlayerChallengeDataToServer(player, challengeID, trailID, challengeData.accumulated);
                    }
                }
            }
        }

        /// <summary>
        /// Uploads this lobby's local challenge scores as trail extra data, with the data type and
        /// a JSON list of challenges that have progress.
        /// </summary>
        void syncChallengesProgression()
        {
            Dictionary<string, string> extraDataDict = new Dictionary<string, string>();
            extraDataDict.Add("data_type", PlayerPreferencesSyncer.EXTRA_DATA_TYPE.TRAIL_DATA.ToString());

            // The payload has the form of an object with a challenges array, the same shape
            // handleTrailData reads.
            JSONObject wrapper = new JSONObject();
            JSONObject challengeWrapper = new JSONObject();


            foreach (PandaTrailChallengesData challenge in trailData.challenges)
            {
                PandaChallengeDataPack challengeData = player.trailData.getTrailChallengeData(challenge.id, lobbyStageSettings.lobbyTag);

                JSONObject singleChallenge = new JSONObject();
                singleChallenge.AddField("challenge_id", challenge.id);
                singleChallenge.AddField("trail_id",lobbyStageSettings.lobbyTag);
                singleChallenge.AddField("accumulated",challengeData.accumulated);
                // Only challenges with progress are sent, which keeps the payload small.
                // Zero-score entries are never synced.
                if (challengeData.accumulated > 0)
                {
                    challengeWrapper.Add(singleChallenge);
                }
            }

            // When no challenge has progress, an empty challenges array is still sent.
            wrapper.AddField("challenges", challengeWrapper);
            extraDataDict.Add("challengesJson", wrapper.ToString());

            PlayerPreferencesSyncer.instance.saveExtraPlayerPrefsToDB(player, extraDataDict);
        }

        /// <summary>
        /// Requests the stage and chest reward factors; each one is replaced only when the reply
        /// carries it as a number.
        /// </summary>
        void getRewardFactorsFromServer()
        {
            ServerRequest request = Reporter.getStandardServerRequest(player);

            request.sendRequest("getpandatrailrewardsdata.php", (www) => {
                LogManager.sharedManager.Log ("TrailRewardsFetchingRequest:" + www.text);
                JSONObject rewardJson = new JSONObject (www.text);

                if(rewardJson.hasFieldOfType("stageFactor",JSONObject.Type.NUMBER)){
                    regularStageRewardFactor = ((float)rewardJson.GetField("stageFactor").f);
                }

                if(rewardJson.hasFieldOfType("treasureChestFactor",JSONObject.Type.NUMBER)){
                    treasureChestRewardFactor = ((float)rewardJson.GetField("treasureChestFactor").f);
                }
            });

        }

        /// <summary>
        /// Shows the distance marker when the view and the player marker are more than 1000 units
        /// apart vertically, and hides it otherwise.
        /// </summary>
        private void Update()
        {
            if (scrollComponent != null)
            {
                // The distance marker appears once the view is more than 1000 units away from the
                // player marker vertically.
                if ((Math.Abs(scrollComponent.anchorPoint.transform.position.y - playerMarker.transform.position.y)) > 1000f)
                {
                    playerDistanceMarker.SetActive(true);
                    // Its direction is updated every frame while it is shown.
                    setDistanceMarkerDirection();
                }
                else
                {
                    playerDistanceMarker.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Points the distance marker towards the player marker and moves it to the matching screen
        /// corner.
        /// </summary>
        void setDistanceMarkerDirection()
        {
            PandaTrailDistanceMarkerScript markerScript = playerDistanceMarker.GetComponent<PandaTrailDistanceMarkerScript>();

            // A positive difference means the view is above the marker, so the arrow points down
            // and sits in the lower corner.
            if ((scrollComponent.anchorPoint.transform.position.y - playerMarker.transform.position.y) > 0)
            {
                markerScript.pointArrowObjectDown();
                markerScript.positionMarkerAtLowerCorner();
            }
            else
            {
                markerScript.pointArrowObjectUp();
                markerScript.positionMarkerAtUpperCorner();
            }
        }

        /// <summary>
        /// Clicking the distance marker scrolls to the highest available node, or reloads the trail
        /// when that chapter is not loaded.
        /// </summary>
        void onDistanceMarkerClick()
        {
            tryToScrollToNextChallenge();
        }
    }
}
