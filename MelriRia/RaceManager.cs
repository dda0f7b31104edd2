/*
 * Keeps the client's view of a timed server race up to date. A coroutine calls
 * pollCompetitionInformation every timeIntervalToPollInfoInSeconds, and each reply refreshes the
 * race settings, the leaderboard and the player's score, bet and win totals. sendCompetitionUpdate
 * sends those totals back, either on every eighth spin through tryToReportOnInterval or at once
 * through tryToReportOnAction. A Timer started on the first complete poll counts down to the race
 * end. currentRaceState moves between connected-with-race, connected-with-no-race and
 * no-connection states, and onRaceStateChange is raised only when it changes. setPlayer must run
 * before polling, as it does in createRace.
 */
namespace MelriRia
{
    using Facebook.Unity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Each call to createRace instantiates a new copy of the prefab that holds this component. The
    /// public Action fields are the hooks that observers subscribe to.
    /// </summary>
    public class RaceManager : MonoBehaviour, ICompetitionManager
    {
        /// <summary>
        /// These values go in the race_action field and choose what the server does: poll info,
        /// accept an update, or return a reward.
        /// </summary>
        private const string POLL_INFO_ACTION = "getInfo";

        private const string UPDATE_INFO_ACTION = "update";

        private const string GET_REWARD_ACTION = "reward";

        /// <summary>
        /// An update goes out on every eighth call to tryToReportOnInterval.
        /// </summary>
        private const int CURRENCY_SPENT_REPORT_INTERVAL_IN_SPINS = 8;
        /// <summary>
        /// Starts at 15 and is replaced by infoPollInterval from each reply that carries it. The
        /// new value takes effect at the next wait in pollInfoRoutine.
        /// </summary>
        private int timeIntervalToPollInfoInSeconds = 15;

        /// <summary>
        /// Set true by a complete poll that found a race and false by a reply with no race. Failed
        /// polls leave it unchanged.
        /// </summary>
        public bool wasThereARaceOnLastSuccessfulPoll;

        public bool wasRaceStartedShownThisSession;

        /// <summary>
        /// The countdown of failures before runNoConnectionEvent starts at five. Every reset writes
        /// POLL_ATTEMPTS_BEFORE_NO_CONNECTION instead, so after any reset a single failure raises
        /// the event.
        /// </summary>
        private const int POLL_ATTEMPTS_BEFORE_NO_CONNECTION = 1;
        private int pollingTriesBeforeNoConnection = 5;

        /// <summary>
        /// The only reward_type that checkForReward handles. Replies with any other type are
        /// ignored.
        /// </summary>
        private const int WIN_TYPE_COINS = 0;

        /// <summary>
        /// Receives (previous state, new state), and is called only when a transition actually
        /// changes currentRaceState.
        /// </summary>
        public Action<e_raceStates, e_raceStates> onRaceStateChange;
        public Action onRaceInfoPollingSuccess;
        public Action timeUpdateEvent;
        public Action raceTimeOverEvent;
        public Action gotNoRaceResponse;
        /// <summary>
        /// Starts at the enum's default value, so the first transition reports that value as the
        /// previous state.
        /// </summary>
        private e_raceStates currentRaceState;

        [HideInInspector]
        public bool isRaceEnabled;
        /// <summary>
        /// Set true by a no-race reply or a complete race reply, and false only by
        /// runNoConnectionEvent.
        /// </summary>
        public bool isRaceConnected;

        private RaceManager raceManagerInstance;

        /// <summary>
        /// Bet limits come from the last poll. When the player's balance tier system is active,
        /// they are replaced by 1 and a fixed large maximum.
        /// </summary>
        public long maximalRaceBet { get; private set; }

        public long minimalRaceBet { get; private set; }

        /// <summary>
        /// Machine names allowed in the race, kept only if GameConfig knows them. The list is empty
        /// until a poll carries raceMachines.
        /// </summary>
        public List<string> raceMachines { get; private set; }

        public string raceDescription { get; private set; }

        public string raceTitle { get; private set; }

        /// <summary>
        /// A change in this value resets the local score and totals, and the value is sent with
        /// every update.
        /// </summary>
        public string raceID { get; private set; }

        /// <summary>
        /// The score and both totals are only raised by a poll, never lowered, so counts added
        /// locally since the last report survive an older server value. Only ResetRaceData and the
        /// public setters lower them.
        /// </summary>
        private long currentScore;

        private long totalBet;

        private long totalWins;

        private bool wereLocalVariablesUpdated;

        private IPlayer player;

        /// <summary>
        /// Set to the first entry of racePrizes from the last poll.
        /// </summary>
        public long prizePool { get; private set; }

        /// <summary>
        /// The leaderboard entry flagged is_player_me in the latest poll.
        /// </summary>
        private RaceManager.PlayerInLeaderBoard playerData;

        /// <summary>
        /// Null until the first complete poll with a race. After that it counts down and drives
        /// updateTime and raceTimeEnded.
        /// </summary>
        private Timer raceTime;

        /// <summary>
        /// Holds timeLeftInSeconds as of the last poll. It is not decremented locally; only
        /// raceTime counts down.
        /// </summary>
        private double timeInSecondsUntilRaceIsOver { get; set; }

        /// <summary>
        /// Returns -1 before any timer exists, which separates "no race timer yet" from a real
        /// remaining time.
        /// </summary>
        public float timeLeft
        {
            get
            {
                if (raceTime != null)
                {
                    return raceTime.leftTime;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Shows n/a until a timer exists, and the Timer's own string form after that.
        /// </summary>
        public string formattedRaceTime
        {
            get
            {
                if (raceTime == null)
                {
                    return "n/a";
                }
                return raceTime.ToString();
            }
        }

        /// <summary>
        /// Spins left before the next interval report. createRace sets it to the interval, and if
        /// it is left at 0 the first tryToReportOnInterval call reports at once.
        /// </summary>
        private int currencyReportInterval;
        /// <summary>
        /// Prize amounts in the order the server sends them, parsed from strings.
        /// </summary>
        public long[] prizesArray;
        
        private string raceType;

        /// <summary>
        /// Gives raceMachines an empty list, so readers see no machines rather than null before the
        /// first poll.
        /// </summary>
        private void Awake()
        {
            raceMachines = new List<string>();
        }

        /// <summary>
        /// Reads the player's tier state on every access, so it needs setPlayer to have run.
        /// </summary>
        public bool isTierSystemActive
        {
            get
            {
                return player.getBalanceTierSystemState();
            }
        }

        /// <summary>
        /// Loads the prefab by name through ResourceManager, instantiates it and prepares the
        /// component. Polling does not begin until StartPollingInfo is called.
        /// </summary>
        public static RaceManager createRace(IPlayer player, string requestTag)
        {
            GameObject raceManagerPrefab = ResourceManager.sharedManager.LoadPrefab("RaceManager", requestTag);
            GameObject raceManagerGameObject = Instantiate(raceManagerPrefab) as GameObject;
            RaceManager raceManager = raceManagerGameObject.GetComponent<RaceManager>();
            raceManager.setPlayer(player);
            raceManager.currencyReportInterval = CURRENCY_SPENT_REPORT_INTERVAL_IN_SPINS;
            return raceManager;
        }

        /// <summary>
        /// The array index of the player's entry in the last leaderboard, used to detect rank
        /// changes between polls. wasThereSuccesfulPoll makes the first sighting only record the
        /// index, so it does not count as a change.
        /// </summary>
        private int playerRankInPreviousPoll;
        public bool playerRankWasUpdated;
        bool wasThereSuccesfulPoll = false;
        /// <summary>
        /// Sends one getInfo request. A couldNotFindRace reply switches to the no-race state.
        /// Otherwise each expected field is applied as soon as it is read, and a missing or
        /// mistyped one only clears parsedSuccessfully. A partial reply therefore still updates the
        /// fields it did carry, but it skips the timer, state and event handling and counts as a
        /// failed attempt.
        /// </summary>
        private void pollCompetitionInformation()
        {
            bool parsedSuccessfully = true;
            ServerRequest request = Reporter.getStandardServerRequest(player);
            request.addField("race_action", POLL_INFO_ACTION);

            request.sendRequest("PandaRace.php", responseJSON =>
            {
                LogManager.sharedManager.Log("pandaRaceRequest:" + responseJSON.text);
                var response = new JSONObject(responseJSON.text);

                // A true couldNotFindRace flag takes precedence over every other field in the
                // reply.
                if (response.hasFieldOfType("couldNotFindRace", JSONObject.Type.BOOL) && response.GetField("couldNotFindRace").b)
                {
                    isRaceEnabled = false;
                    isRaceConnected = true;
                    runRaceDisabledEvent();
                    // A valid reply, even one with no race, resets the failure countdown.
                    pollingTriesBeforeNoConnection = POLL_ATTEMPTS_BEFORE_NO_CONNECTION;
                    wasThereARaceOnLastSuccessfulPoll = false;

                    if (gotNoRaceResponse != null)
                        gotNoRaceResponse();
                }
                else
                {
                    if (response.hasFieldOfType("racePrizes", JSONObject.Type.ARRAY))
                    {
                        var racePrizes = response.GetField("racePrizes");
                        // Prizes arrive as strings and are parsed with long.Parse, which throws on
                        // a non-numeric entry.
                        prizesArray = new long[racePrizes.Count];
                        for (int i = 0; i < racePrizes.Count; i++)
                        {
                            prizesArray[i] = long.Parse(racePrizes[i].str);
                        }
                        prizePool = prizesArray[0];
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("timeLeftInSeconds", JSONObject.Type.NUMBER))
                    {
                        timeInSecondsUntilRaceIsOver = response.GetField("timeLeftInSeconds").n;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("raceType", JSONObject.Type.STRING))
                    {
                        raceType = response.GetField("raceType").str;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("raceDescription", JSONObject.Type.STRING))
                    {
                        raceDescription = response.GetField("raceDescription").str;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("infoPollInterval", JSONObject.Type.NUMBER))
                    {
                        // The cast truncates, so 12.9 becomes 12 seconds.
                        timeIntervalToPollInfoInSeconds = (int)response.GetField("infoPollInterval").n;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("raceMachines", JSONObject.Type.STRING))
                    {
                        // raceMachines arrives as one dash-separated string, and names with no
                        // stage requirements in GameConfig are dropped: "a-b-c" with b unknown
                        // leaves [a, c]. The removal runs in a second loop because a List cannot
                        // be changed while foreach is enumerating it.
                        raceMachines = new List<string>(response.GetField("raceMachines").str.Split(new char[] { '-' }));
                        List<string> machinesToRemove = new List<string>();
                        foreach (var machineName in raceMachines)
                        {
                            if (GameConfig.data.getStageRequirements(machineName) == null)
                            {
                                machinesToRemove.Add(machineName);
                            }
                        }
                        foreach (var machineName in machinesToRemove)
                        {
                            raceMachines.Remove(machineName);
                        }
                        // If none of the listed machines is known, the reply counts as a failed
                        // parse.
                        if (raceMachines.Count == 0)
                        {
                            parsedSuccessfully = false;
                        }
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("maxRaceBet", JSONObject.Type.NUMBER))
                    {
                        maximalRaceBet = (long)response.GetField("maxRaceBet").n;

                        // With the tier system active, fixed bounds replace the server's limits.
                        if (isTierSystemActive)
                            maximalRaceBet = 50000000000000L;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("minRaceBet", JSONObject.Type.NUMBER))
                    {
                        minimalRaceBet = (long)response.GetField("minRaceBet").n;

                        if (isTierSystemActive)
                            minimalRaceBet = 1L;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("raceTitle", JSONObject.Type.STRING))
                    {
                        raceTitle = response.GetField("raceTitle").str;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("raceID", JSONObject.Type.STRING))
                    {
                        string currentRaceID = response.GetField("raceID").str;
                        // This is also true on the first poll, while raceID is still null, so
                        // totals from before any race are zeroed too.
                        if (raceID != currentRaceID)
                        {
                            ResetRaceData();
                        }
                        raceID = response.GetField("raceID").str;
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }

                    if (response.hasFieldOfType("playerGroupDetails", JSONObject.Type.ARRAY))
                    {
                        var players = response.GetField("playerGroupDetails");
                        // The leaderboard is rebuilt on each poll in the order the server sends,
                        // and getSortedLeaderBoardDesc returns it as is.
                        playersDataList = new List<PlayerInLeaderBoard>();
                        for (int i = 0; i < players.Count; i++)
                        {
                            // The leaderboard entry's JSON; the manager's own IPlayer stays in
                            // the player field.
                            var playerJson = players[i];
                            var playerObject = new PlayerInLeaderBoard();
                            if (playerJson.hasFieldOfType("race_score", JSONObject.Type.STRING))
                            {
                                playerObject.playerScore = long.Parse(playerJson.GetField("race_score").str);
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }

                            if (playerJson.hasFieldOfType("player_name", JSONObject.Type.STRING))
                            {
                                playerObject.playerName = playerJson.GetField("player_name").str;
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }

                            if (playerJson.hasFieldOfType("player_image", JSONObject.Type.STRING))
                            {
                                playerObject.playerImageLink = playerJson.GetField("player_image").str;
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }

                            if (playerJson.hasFieldOfType("is_player_me", JSONObject.Type.BOOL))
                            {
                                playerObject.isThisTheActualPlayer = playerJson.GetField("is_player_me").b;
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }

                            if (playerJson.hasFieldOfType("player_id", JSONObject.Type.NUMBER))
                            {
                                playerObject.playerID = (int)playerJson.GetField("player_id").n;
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }

                            if (playerJson.hasFieldOfType("country_link", JSONObject.Type.STRING))
                            {
                                playerObject.playerCountryFlagLink = playerJson.GetField("country_link").str;
                            }
                            else
                            {
                                parsedSuccessfully = false;
                            }
                            playersDataList.Add(playerObject);
                            // total_bet and total_wins are read only for the player's own entry,
                            // and a missing one counts as a parse failure.
                            if (playerObject.isThisTheActualPlayer)
                            {
                                if (!wasThereSuccesfulPoll)
                                {
                                    wasThereSuccesfulPoll = true;
                                    playerRankInPreviousPoll = i;
                                }
                                // The rank is the array index. If the index was 3 last poll and is
                                // 1 now, the flag is set and 1 is stored. An unchanged index
                                // clears the flag, so it describes only the latest poll.
                                if (playerRankInPreviousPoll != i)
                                {
                                    playerRankWasUpdated = true;
                                    playerRankInPreviousPoll = i;
                                }
                                else
                                {
                                    playerRankWasUpdated = false;
                                }

                                playerData = playerObject;
                                // A higher server score replaces the local one, but a lower one
                                // does not: local 500 against server 450 keeps 500.
                                if (currentScore < playerObject.playerScore)
                                {
                                    currentScore = playerObject.playerScore;
                                }

                                if (playerJson.hasFieldOfType("total_bet", JSONObject.Type.STRING))
                                {
                                    long receivedTotalBet = long.Parse(playerJson.GetField("total_bet").str);
                                    if (receivedTotalBet > totalBet)
                                    {
                                        totalBet = receivedTotalBet;
                                    }
                                }
                                else
                                {
                                    parsedSuccessfully = false;
                                }
                                if (playerJson.hasFieldOfType("total_wins", JSONObject.Type.STRING))
                                {
                                    long receivedTotalWins = long.Parse(playerJson.GetField("total_wins").str);
                                    if (receivedTotalWins > totalWins)
                                    {
                                        totalWins = receivedTotalWins;
                                    }
                                }
                                else
                                {
                                    parsedSuccessfully = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        parsedSuccessfully = false;
                    }
                    if (!parsedSuccessfully)
                    {
                        // Each failed parse uses one attempt. When the count reaches zero, the
                        // no-connection state is raised and the count reset to one, so every
                        // further failure raises it again. onRaceStateChange fires only for the
                        // first of these.
                        pollingTriesBeforeNoConnection--;
                        if (pollingTriesBeforeNoConnection == 0)
                        {
                            runNoConnectionEvent();
                            pollingTriesBeforeNoConnection = POLL_ATTEMPTS_BEFORE_NO_CONNECTION;
                        }
                        LogManager.sharedManager.LogWarnning("Failed to parse panda race data correctly!");
                    }
                    else
                    {
                        pollingTriesBeforeNoConnection = POLL_ATTEMPTS_BEFORE_NO_CONNECTION;
                        // race_id becomes a shared analytics parameter until a no-race reply
                        // removes it.
                        AnalyticsManager.sharedManager().setPersistentSharedParameter("race_id", raceID);
                        // Images are requested only after a complete parse, so a partial
                        // leaderboard triggers no downloads.
                        generateSpritesForPlayers();

                        if (raceTime != null)
                        {
                            // An existing timer is reset to the server's remaining time on each
                            // complete poll.
                            raceTime.leftTime = (float)timeInSecondsUntilRaceIsOver;
                        }

                        // This runs on the first complete race poll and again after the timer has
                        // ended or a no-race reply has arrived. In each case a new Timer is
                        // created and started with the polled time.
                        if (!isRaceEnabled)
                        {
                            isRaceEnabled = true;

                            raceTime = Timer.Create(this);
                            raceTime.StartTimer((float)timeInSecondsUntilRaceIsOver);
                            raceTime.OnSecondUpdate = updateTime;
                            raceTime.OnFinish = raceTimeEnded;
                        }
                        isRaceConnected = true;

                        if (onRaceStateChange != null && currentRaceState != e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE)
                            onRaceStateChange(currentRaceState, e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE);
                        currentRaceState = e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE;

                        if (onRaceInfoPollingSuccess != null)
                        {
                            onRaceInfoPollingSuccess();
                        }
                        wasThereARaceOnLastSuccessfulPoll = true;
                    }
                }
            }, www =>
            {
                // A transport failure uses the same countdown as a failed parse.
                pollingTriesBeforeNoConnection--;
                if (pollingTriesBeforeNoConnection == 0)
                {
                    runNoConnectionEvent();
                    pollingTriesBeforeNoConnection = POLL_ATTEMPTS_BEFORE_NO_CONNECTION;
                }
                LogManager.sharedManager.LogWarnning("Failed to connect to pandarace server!");
            });
        }

        /// <summary>
        /// Links and sprites cached by leaderboard player ID. No code here removes an entry, so
        /// players who leave the leaderboard stay cached.
        /// </summary>
        public Dictionary<int, PlayerImageDetails> IDToSpriteDict = new Dictionary<int, PlayerImageDetails>();
        /// <summary>
        /// Requests images when a player is new, the profile link has changed, the profile sprite
        /// is still missing, or a stored flag link differs. A null stored flag link never triggers
        /// a request by itself.
        /// </summary>
        void generateSpritesForPlayers()
        {
            foreach (var player in playersDataList)
            {
                if (IDToSpriteDict.ContainsKey(player.playerID))
                {
                    bool needsProfileSprite = !IDToSpriteDict[player.playerID].imageLink.Equals(player.playerImageLink) ||
                        IDToSpriteDict[player.playerID].currentSprite == null;
                    bool needsCountrySprite = false;
                    if (IDToSpriteDict[player.playerID].countryFlagLink != null)
                    {
                        needsCountrySprite = !IDToSpriteDict[player.playerID].countryFlagLink.Equals(player.playerCountryFlagLink);
                    }
                    if (needsProfileSprite || needsCountrySprite)
                    {
                        getSpritesFromLink(player.playerImageLink, player.playerCountryFlagLink, player.playerID);
                    }
                }
                else
                {
                    // A new player gets a placeholder entry with links and null sprites before the
                    // download, so the loader callback can look the entry up by ID.
                    var playerDetails = new PlayerImageDetails();
                    playerDetails.imageLink = player.playerImageLink;
                    playerDetails.currentSprite = null;
                    playerDetails.countryFlagLink = player.playerCountryFlagLink;
                    playerDetails.countrySprite = null;
                    IDToSpriteDict.Add(player.playerID, playerDetails);
                    getSpritesFromLink(player.playerImageLink, player.playerCountryFlagLink, player.playerID);
                }
            }
        }

        /// <summary>
        /// Because this is a value type, IDToSpriteDict[id] returns a copy. The loaders therefore
        /// update an entry by assigning a whole new value.
        /// </summary>
        public struct PlayerImageDetails
        {
            public string imageLink;
            public Sprite currentSprite;
            public string countryFlagLink;
            public Sprite countrySprite;
        }

        /// <summary>
        /// Loads the profile image and the flag together. On success, the entry is replaced by a
        /// new struct that holds a sprite and link for each requested URL found among the returned
        /// requests; fields for a URL that was not matched stay null. If the batch load fails, it
        /// falls back to getSpriteFromLink for the profile image alone.
        /// </summary>
        private void getSpritesFromLink(string imageLink, string countryFlag, int playerID)
        {
            // The player ID travels boxed as the sender object and is unboxed as int in the
            // callback.
            object senderID = playerID;
            string[] links = { imageLink, countryFlag };
            CachingManager.instance.LoadImagesFromCacheOrWeb(links, senderID,
                (textureRequests, sender) =>
                {
                    int id = (int)senderID;
                    PlayerImageDetails playerImageDetails = new PlayerImageDetails();

                    foreach (var request in textureRequests)
                    {
                        if (request.url == imageLink)
                        {
                            // Each sprite covers the full texture, with a centred pivot and 1
                            // pixel per unit.
                            Sprite sprite = Sprite.Create(request.texture, new Rect(0, 0, request.texture.width, request.texture.height), new Vector2(0.5f, 0.5f), 1.0f);
                            playerImageDetails.currentSprite = sprite;
                            // The link is copied from the existing dictionary entry, which for a
                            // new player is the placeholder written in generateSpritesForPlayers.
                            playerImageDetails.imageLink = IDToSpriteDict[id].imageLink;
                        }
                        if (request.url == countryFlag)
                        {
                            Sprite sprite = Sprite.Create(request.texture, new Rect(0, 0, request.texture.width, request.texture.height), new Vector2(0.5f, 0.5f), 1.0f);
                            playerImageDetails.countrySprite = sprite;
                            playerImageDetails.countryFlagLink = IDToSpriteDict[id].countryFlagLink;
                        }
                    }
                    IDToSpriteDict[id] = playerImageDetails;
                },
                (senderObj) => getSpriteFromLink(imageLink, playerID)
            );
        }

        /// <summary>
        /// Loads only the profile image. The entry it stores holds just the link and the sprite, so
        /// any flag link and flag sprite for that ID are cleared. After that,
        /// generateSpritesForPlayers no longer requests the flag on its own.
        /// </summary>
        private void getSpriteFromLink(string imageLink, int playerID)
        {
            object senderID = playerID;
            CachingManager.instance.LoadImageFromCacheOrWeb(imageLink, senderID,
                (texture, sender) =>
                {
                    var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);
                    if (sprite != null)
                    {
                        int id = (int)senderID;
                        PlayerImageDetails playerImageDetails = new PlayerImageDetails();
                        playerImageDetails.imageLink = IDToSpriteDict[id].imageLink;
                        playerImageDetails.currentSprite = sprite;
                        IDToSpriteDict[id] = playerImageDetails;
                    }
                }, null);
        }

        /// <summary>
        /// Called when the race ID changes, so counts from one race are not reported for the next.
        /// </summary>
        private void ResetRaceData()
        {
            currentScore = (long)0;
            totalBet = (long)0;
            totalWins = (long)0;
        }

        /// <summary>
        /// Lets a caller clear the rank-change flag after reacting to it. The next poll sets the
        /// flag again only if the index changes.
        /// </summary>
        public void ResetRankForNetPoll()
        {
            if (playerRankWasUpdated)
            {
                playerRankWasUpdated = false;
            }
        }

        /// <summary>
        /// The Timer's per-second callback, forwarded to timeUpdateEvent subscribers.
        /// </summary>
        void updateTime(Timer timer)
        {
            if (timeUpdateEvent != null)
            {
                timeUpdateEvent();
            }
        }

        /// <summary>
        /// Raises raceTimeOverEvent once per enabled race. Clearing isRaceEnabled also makes the
        /// next complete poll start a fresh timer.
        /// </summary>
        void raceTimeEnded(Timer timer)
        {
            if (isRaceEnabled)
            {
                isRaceEnabled = false;
                if (raceTimeOverEvent != null)
                {
                    raceTimeOverEvent();
                }
            }
        }

        /// <summary>
        /// Removes race_id from analytics and moves to the no-race state, notifying only on an
        /// actual change.
        /// </summary>
        private void runRaceDisabledEvent()
        {
            AnalyticsManager.sharedManager().removePersistentSharedParameter("race_id");
            if (onRaceStateChange != null && currentRaceState != e_raceStates.CONNECTED_WITH_NO_RACE_STATE)
                onRaceStateChange(currentRaceState, e_raceStates.CONNECTED_WITH_NO_RACE_STATE);
            currentRaceState = e_raceStates.CONNECTED_WITH_NO_RACE_STATE;
        }

        /// <summary>
        /// isRaceConnected is cleared on every call, while the state-change callback fires only
        /// when entering the state.
        /// </summary>
        private void runNoConnectionEvent()
        {
            isRaceConnected = false;
            if (onRaceStateChange != null && currentRaceState != e_raceStates.NO_INTERNET_CONNECTION_STATE)
                onRaceStateChange(currentRaceState, e_raceStates.NO_INTERNET_CONNECTION_STATE);
            currentRaceState = e_raceStates.NO_INTERNET_CONNECTION_STATE;
        }

        /// <summary>
        /// Posts the current score, totals and race ID with the update action. The reply only
        /// decides whether a warning is logged, and a failed request has no handler.
        /// </summary>
        public void sendCompetitionUpdate()
        {
            ServerRequest request = Reporter.getStandardServerRequest(player);
            request.addField("race_action", UPDATE_INFO_ACTION);
            request.addField("race_score", currentScore.ToString());
            request.addField("total_bet", totalBet.ToString());
            request.addField("total_wins", totalWins.ToString());
            request.addField("race_id", raceID);

            request.sendRequest("PandaRace.php", responseJSON =>
            {
                LogManager.sharedManager.Log("pandaRaceRequest:" + responseJSON.text);
                var response = new JSONObject(responseJSON.text);

                bool updateSuccessStatus = false;
                if (response.hasFieldOfType("updateSuccess", JSONObject.Type.BOOL))
                {
                    updateSuccessStatus = response.GetField("updateSuccess").b;
                }
                if (!updateSuccessStatus)
                {
                    LogManager.sharedManager.LogWarnning("Failed to update panda race data!");
                }
            }, null);
        }

        /// <summary>
        /// The result is built from timeInSecondsUntilRaceIsOver, the value from the last poll. For
        /// example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
        /// </summary>
        public TimeFormat getTimeLeft(double timeLeftInSeconds)
        {
            TimeFormat timeFormat = new TimeFormat();
            // Casting to int drops the fractional seconds, and the minutes and seconds come from
            // the remainder within the hour.
            timeFormat.hours = (int)timeInSecondsUntilRaceIsOver / 3600;
            timeFormat.minutes = ((int)(timeInSecondsUntilRaceIsOver % 3600)) / 60;
            timeFormat.seconds = ((int)(timeInSecondsUntilRaceIsOver % 3600)) % 60;

            return timeFormat;
        }

        public struct TimeFormat
        {
            public int hours;
            public int minutes;
            public int seconds;
        }

        /// <summary>
        /// Each call starts another independent polling loop on this component. Unity stops the
        /// loops when the GameObject is deactivated or destroyed.
        /// </summary>
        public void StartPollingInfo()
        {
            StartCoroutine(pollInfoRoutine());
        }

        /// <summary>
        /// Polls immediately, then waits the current interval. The interval is read again on every
        /// pass, so a new infoPollInterval applies from the next wait.
        /// </summary>
        private IEnumerator pollInfoRoutine()
        {
            while (true)
            {
                pollCompetitionInformation();
                yield return new WaitForSeconds(timeIntervalToPollInfoInSeconds);
            }
        }

        public void setPlayer(IPlayer player)
        {
            this.player = player;
        }

        private List<PlayerInLeaderBoard> playersDataList;
        /// <summary>
        /// Returns the list from the latest poll in the order the server sent it. It is null before
        /// any poll that carried playerGroupDetails.
        /// </summary>
        public List<PlayerInLeaderBoard> getSortedLeaderBoardDesc()
        {
            return playersDataList;
        }

        /// <summary>
        /// These setters let gameplay change the local counts between reports, and whatever they
        /// hold is what sendCompetitionUpdate sends.
        /// </summary>
        public long score
        {
            get
            {
                return currentScore;
            }
            set
            {
                currentScore = value;
            }
        }

        public long totalBetProperty
        {
            get
            {
                return totalBet;
            }
            set
            {
                totalBet = value;
            }
        }

        public long totalWinsProperty
        {
            get
            {
                return totalWins;
            }
            set
            {
                totalWins = value;
            }
        }

        public class PlayerInLeaderBoard
        {
            public string playerName;
            public string playerImageLink;
            public bool isThisTheActualPlayer;
            public long playerScore;
            public int playerID;
            public string playerCountryFlagLink;
        }

        /// <summary>
        /// After createRace sets the counter to 8, seven calls each decrement it, down to 1. The
        /// eighth call reports and restores 8.
        /// </summary>
        public void tryToReportOnInterval()
        {
            // The counter counts down from the interval; the call that finds it at 1 reports.
            if (currencyReportInterval <= 1)
            {
                sendCompetitionUpdate();
                currencyReportInterval = CURRENCY_SPENT_REPORT_INTERVAL_IN_SPINS;
            }
            else
            {
                currencyReportInterval--;
            }
        }

        /// <summary>
        /// Reports at once and leaves the interval counter unchanged.
        /// </summary>
        public void tryToReportOnAction()
        {
            sendCompetitionUpdate();
        }

        public string getPandaRaceType
        {
            get
            {
                return raceType;
            }
        }

        /// <summary>
        /// Asks the server for a pending reward and handles only reward_type 0 (coins). The amount
        /// string must parse as a long and a text field must be present. Then response_callback
        /// receives the amount and text, and the reward is logged to analytics as a race spin with
        /// race_id or N/A. Every other case calls nothing, and a failed request has no handler.
        /// </summary>
        public void checkForReward(Action<long, string> response_callback)
        {
            ServerRequest request = Reporter.getStandardServerRequest(player);
            request.addField("race_action", GET_REWARD_ACTION);

            request.sendRequest("PandaRace.php", (responseJSON) =>
            {
                LogManager.sharedManager.Log("pandaRaceRequest:" + responseJSON.text);
                JSONObject response = new JSONObject(responseJSON.text);

                if (response)
                {
                    var rewardType = response.GetField("reward_type");
                    if (rewardType.IsNumber)
                    {
                        // reward_type is read as a number and cast, so 0.0 matches WIN_TYPE_COINS.
                        int conversedRewardType = (int)rewardType.f;
                        switch (conversedRewardType)
                        {
                            case WIN_TYPE_COINS:
                                {
                                    var amount = response.GetField("amount");
                                    var text = response.GetField("text");

                                    string raceId = "N/A";
                                    if (response.hasFieldOfType("race_id", JSONObject.Type.STRING))
                                        raceId = response.GetField("race_id").str;
                                    if (amount && text)
                                    {
                                        long conversedAmount = 0;

                                        if (long.TryParse(amount.str, out conversedAmount))
                                        {
                                            string conversedText = text.str;
                                            if (response_callback != null)
                                            {
                                                response_callback(conversedAmount, conversedText);
                                                // The analytics report is sent only when a callback
                                                // was supplied.
                                                AnalyticsManager.sharedManager().ReportSpin(conversedAmount, 1, 0L, "N/A", "race",player.getBalanceTier(), 0, raceId);
                                            }
                                        }
                                    }

                                    break;
                                }
                        }
                    }
                    else
                    {
                        Debug.LogError("could not parse race reward type");
                    }
                }
            }, null);
        }

        /// <summary>
        /// Runs one poll outside the coroutine's schedule, without resetting the coroutine's wait.
        /// </summary>
        public void pollInfoManualy()
        {
            pollCompetitionInformation();
        }

        private void OnApplicationPause(bool isApplicationPaused)
        {
            // Only a pause in the no-connection state changes anything. The state becomes
            // RACE_PAUSED without notifying anyone, so the next transition reports RACE_PAUSED as
            // the previous state.
            if (isApplicationPaused && currentRaceState == e_raceStates.NO_INTERNET_CONNECTION_STATE)
            {
                currentRaceState = e_raceStates.RACE_PAUSED;
            }
        }
    }

    //This is stage data that is used when running a raceStage
    public class RaceStageData : IStageData
    {
        public RaceManager raceManager { get; private set; }

        /// <summary>
        /// Holds the manager for a race stage. getStageDataType always returns RACE_DATA.
        /// </summary>
        public RaceStageData(RaceManager raceManagerInstance)
        {
            raceManager = raceManagerInstance;
        }

        public eStageDataType getStageDataType()
        {
            return eStageDataType.RACE_DATA;
        }
    }
}
