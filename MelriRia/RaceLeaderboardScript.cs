/*
 * Drives a three-layer race leaderboard (minimized tab, semi-minimized list, fully opened panel)
 * that slides layers in and out with GoKit tweens and rebuilds its ranked rows from the
 * RaceManager's sorted leaderboard. Button handlers and public calls from the race flow set
 * currentActiveStateObject, refresh texts, regenerate rows on the new layer and then call
 * leaderboardLayersExpand, whose completion handler destroys the rows of the layer that left. Old
 * rows are parked in destroyList while new ones are built, so they stay visible during a slide.
 * Coroutines wait on isSlidingAnimationRunning before collapsing, so two slides never overlap. The
 * same panel can also be opened from the lobby, which uses a separate slide path, a close button
 * and the back button listener.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;

namespace MelriRia
{
    public class RaceLeaderboardScript : MonoBehaviour,IBackButtonListener
    {
        /// <summary>
        /// Subtracted from the row count when sizing the scrollable content, so the scroll range
        /// ends once the last rows fit in view; it is used for both the semi and the full state.
        /// </summary>
        private const float SEMI_STATE_SPACING_REQUIRED_FACTOR = 2.38f;
        /// <summary>
        /// Rows ranked 4 and below move the player picture left by this amount and down by the Y
        /// factor, since only the top three use the numbered frames.
        /// </summary>
        private const float NORMAL_FRAME_SPACING_FACTOR_X = 4f;
        private const float NORMAL_FRAME_SPACING_FACTOR_Y = .5f;
        /// <summary>
        /// Placeholder texts shown in empty top-three slots when fewer than three players are in
        /// the race.
        /// </summary>
        private const string SEARCHING_FOR_PLAYER = "Searching";
        private const string NO_SCORE_STRING = "-----";
        private const string ME_TEXT = "Me";
        private const string MINIMIZED_NO_CONNECTION_SPRITE_NAME = "minimized_no_connection";
        private const string MINIMIZED_AVAILABLE_CONNECTION_SPRITE_NAME = "minimized_yes_connection";
        /// <summary>
        /// Sprite names for the player's own row background, one per list layout.
        /// </summary>
        private const string ME_BACKGROUND_FULL_STATE = "background_me_strip";
        private const string ME_BACKGROUND_SEMI_STATE = "background_me";

        public GameObject raceEndedPrefab;
        public GameObject raceStartPrefab;
        public GameObject noConnectionPrefab;
        public GameObject minimizedState;
        public GameObject semiMinimizedState;
        public GameObject fullyOpenedState;
        public TextMeshPro semiTimerObjectText;
        public TextMeshPro semiMinimizedPrizePoolText;
        public TextMeshPro fullPrizePoolText;
        public TextMeshPro fullTimerObjectText;
        public GameObject leaderboardPlayerPrefabSemi;
        public GameObject leaderboardPlayerPrefabFull;
        public GameObject semiStateScrollableContent;
        public GameObject fullStateScrollableContent;
        public GameObject infoScreen;
        public GameObject bettingRangeObject;
        public GameObject[] topThreePlayers;
        public GameObject topThreeArea;
        public TextMeshPro[] prizeAreaRankings;
        public GameObject prizeArea;
        public tk2dUIScrollableArea semiStateScrollableArea;
        public tk2dUIScrollableArea fullStateScrollableArea;
        public TextMeshPro fullDynamicTitle;
        public TextMeshPro fullDescription;
        public TextMeshPro semiDynamicTitle;
        public TextMeshPro minBetText;
        public TextMeshPro maxBetText;
        [SerializeField]
        private Material darkeningMaterial;
        [SerializeField]
        private Material[] textsMaterialsToDarken;
        [SerializeField]
        private Material rendererMat;
        public tk2dUIItem minimizedStateExpandButton;
        public tk2dUIItem semiMinimizedStateExpandButton;
        public tk2dUIItem semiMinimizedStateCollapseButton;
        public tk2dUIItem fullyOpenedStateCollapseButton;
        public tk2dUIItem fullyCloseButton;
        public tk2dUIItem minimizedStateRaceEndedButton;
        public tk2dUIItem disconnectedButton;
        public tk2dUIItem rankButton;
        public tk2dUIItem topThreeButton;
        public tk2dUIItem prizesButton;
        public tk2dUIItem infoButton;
        public tk2dUIItem infoCloseButton;
        public tk2dUIItem screenButton;
        public Sprite searchingForPlayerSprite;

        public AudioClip bettingInRangeSound;
        public AudioClip bettingOutRangeSound;

        /// <summary>
        /// Vertical spacing between rows; row i sits at i times this offset, so rows go downward in
        /// local space.
        /// </summary>
        private float semiStateYOffsetScrollable = -115F;
        private float fullStateYOffsetScrollable = -80F;

        /// <summary>
        /// The layer treated as shown; it is set before the slide tweens finish, so it names the
        /// target of a slide in progress, not what is on screen.
        /// </summary>
        private GameObject currentActiveStateObject;
        private RaceManager raceManager;

        /// <summary>
        /// Rows waiting to be destroyed once a slide or rebuild finishes; it is assigned by
        /// reference from leaderboardPlayersObjects, not copied.
        /// </summary>
        private List<GameObject> destroyList = new List<GameObject>();
        /// <summary>
        /// Rows currently built for the semi or full list.
        /// </summary>
        private List<GameObject> leaderboardPlayersObjects = new List<GameObject>();

        private Vector3 betLabelPosition;
        /// <summary>
        /// False only while a lobby open or close slide runs; guards both lobby paths against
        /// starting a second slide.
        /// </summary>
        private bool wasLobbyTweenFinished = true;
        /// <summary>
        /// Tracks whether the lobby view is open, so a second setLobbyStateOpen call closes it
        /// instead.
        /// </summary>
        private bool isRaceLeaderboardVisibleOnLobby = false;
        /// <summary>
        /// Cleared when the race is disabled outside the lobby; the bet-range and gray-out methods
        /// do nothing while it is false.
        /// </summary>
        private bool isRaceRunning = true;
        private bool isToolTipRunnig = false;
        /// <summary>
        /// Set at the start of every slide and cleared in its completion handler; coroutines and
        /// the back button wait on it.
        /// </summary>
        private bool isSlidingAnimationRunning = false;
        /// <summary>
        /// Once set by setLobbyStateOpen it is never cleared here, and it switches race end,
        /// disconnect and back button handling to the lobby behavior.
        /// </summary>
        private bool isOpenedFromLobby = false;
        /// <summary>
        /// Makes the next rebuild without refocus snap the list onto the player once, then it is
        /// cleared.
        /// </summary>
        private bool wasManuallyOpenedFromLobby = false;

        /// <summary>
        /// While either flag is set, polling rebuilds keep the user's scroll position: the first
        /// stays set for 5 seconds after the last scroll, the second while the list is pressed.
        /// </summary>
        private bool blockUserFocusOnBoard = false;
        private bool blockUserFocusOnDown = false;
        private Coroutine blockingCoroutine;

        void Awake()
        {
            // Starts on the minimized tab; all state checks compare against this field, so it must
            // be set before any polling arrives.
            currentActiveStateObject = minimizedState;
            minimizedStateExpandButton.OnClick += onMinimizedStateExpandClick;
            semiMinimizedStateExpandButton.OnClick += onSemiStateExpandClick;
            semiMinimizedStateCollapseButton.OnClick += onSemiStateCollapseClick;
            fullyOpenedStateCollapseButton.OnClick += onFullyOpenedStateCollapseClick;
            rankButton.OnClick += onRankClick;
            prizesButton.OnClick += onPrizesClick;
            topThreeButton.OnClick += onTopThreeClick;
            infoButton.OnClick += onInfoClick;
            infoCloseButton.OnClick += onCloseInfoClick;
            fullyCloseButton.OnClick += onFullyCloseLobbyButton;
            minimizedStateRaceEndedButton.OnClick += onRaceEnded;
            disconnectedButton.OnClick += onDisconnectedClick;
            // The screen button closes the lobby view just like the close button; it is hidden
            // until the lobby view opens.
            screenButton.OnClick += onFullyCloseLobbyButton;
            screenButton.gameObject.SetActive(false);
            // Press and release on both scroll areas block auto-refocus and clamp the content on
            // release.
            semiStateScrollableArea.GetComponent<tk2dUIItem>().OnDown += onScrollableAreaDown;
            fullStateScrollableArea.GetComponent<tk2dUIItem>().OnDown += onScrollableAreaDown;
            semiStateScrollableArea.GetComponent<tk2dUIItem>().OnRelease += onScrollableAreaUp;
            fullStateScrollableArea.GetComponent<tk2dUIItem>().OnRelease += onScrollableAreaUp;
        }

        public void setLeaderboardInitialState()
        {
            // Shifts the minimized tab right by its own width plus 15 at once, matching the
            // relative offset each slide applies, then slides it out in favor of the semi list.
            Vector3 minimizedStateLocalPosition = minimizedState.transform.localPosition;
            minimizedState.transform.localPosition = minimizedStateLocalPosition + 
                new Vector3(minimizedState.GetComponent<tk2dSprite>().GetBounds().extents.x*2f+15f,0,0);
            onMinimizedStateExpandClick();
        }

        private void onMinimizedStateExpandClick()
        {
            // The state is switched before the rows are built, because generateScrollableArea
            // picks the prefab and parent from currentActiveStateObject.
            currentActiveStateObject = semiMinimizedState;
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(semiMinimizedState, minimizedState, false);
        }

        private void onSemiStateExpandClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "CLICK MORE" } });
            currentActiveStateObject = fullyOpenedState;
            // The back button is listened to only while the full panel is open; leaving it through
            // a slide or the lobby close removes the listener again.
            listenToBackButton();
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(fullyOpenedState, semiMinimizedState, false);
        }

        private void onSemiStateCollapseClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "MINIMISE RACE" } });
            // The current rows are marked for removal; the collapse slide's completion handler
            // destroys them once the semi list is off screen.
            destroyList = leaderboardPlayersObjects;
            currentActiveStateObject = minimizedState;
            leaderboardLayersExpand(minimizedState, semiMinimizedState, true);
        }

        private void onFullyOpenedStateCollapseClick()
        {
            // Rows are rebuilt on the semi layer before the slide, and the full layer's rows are
            // destroyed when the slide completes.
            currentActiveStateObject = semiMinimizedState;
            updateVisualsOnCurrentState();
            generateScrollableArea(true);
            leaderboardLayersExpand(semiMinimizedState, fullyOpenedState, true);
        }
        private void onFullyCloseLobbyButton()
        {
            // Ignores clicks while a lobby slide is running, so the panel can't be closed twice or
            // while opening.
            if (wasLobbyTweenFinished)
            {
                screenButton.gameObject.SetActive(false);
                isSlidingAnimationRunning = true;
                wasLobbyTweenFinished = false;
                isRaceLeaderboardVisibleOnLobby = false;
                // Slides the full panel left by its width plus 15 over 0.25 s, undoing the
                // relative shift made when it opened.
                GoTween tween = fullyOpenedState.transform.localPositionTo(0.25f,
                                                                           new Vector3(-(fullyOpenedState.GetComponent<tk2dSprite>().GetBounds().extents.x * 2f+15f), 0, 0),
                                                                           true);
                // Cleanup waits for the slide to finish, so the rows stay visible while the panel
                // moves out.
                tween.setOnCompleteHandler((tweenRef) =>
                                               {
                                                   destroyPreviousList();
                                                   onCloseInfoClick();
                                                   wasLobbyTweenFinished = true;
                                                   isSlidingAnimationRunning = false;
                                                   stopListeningToBackButton();
                                               });
                Go.addTween(tween);
            }
        }

        /// <summary>
        /// Slides the incoming layer right and the outgoing layer left, each by its own width plus
        /// 15, as relative moves. When collapsing, the two tweens run one after the other, outgoing
        /// first, through a GoTweenChain; when expanding they run together. The completion handler
        /// is attached to the outgoing tween, so in a chain the flag is cleared before the incoming
        /// layer has finished moving.
        /// </summary>
        private void leaderboardLayersExpand(GameObject layerToSWitchTo, GameObject layerToSwitchFrom, bool shouldCollapse)
        {
            isSlidingAnimationRunning = true;
            Transform layerTransform = layerToSWitchTo.transform;
            float tweenLayersDuration = 0.25F;
            GoTween backLayerTween, frontLayerTween;
            Bounds leaderboardBounds = layerToSWitchTo.GetComponent<tk2dSprite>().GetBounds();
            Vector3 extents = leaderboardBounds.extents;
            backLayerTween = layerTransform.localPositionTo(tweenLayersDuration, new Vector3(extents.x * 2f+15f,  0, 0), true);

            frontLayerTween = layerToSwitchFrom.transform.localPositionTo(tweenLayersDuration, new Vector3(-(layerToSwitchFrom.GetComponent<tk2dSprite>().GetBounds().extents.x * 2f+15f), 0, 0), true);
            frontLayerTween.setOnCompleteHandler((tweenRef) =>
                                           {
                // These pairs are every move between layers except leaving the minimized tab,
                // which has no rows; only they destroy the rows held in destroyList.
                if ((layerToSWitchTo.Equals(semiMinimizedState) && layerToSwitchFrom.Equals(fullyOpenedState)) ||
                    (layerToSWitchTo.Equals(fullyOpenedState) && layerToSwitchFrom.Equals(semiMinimizedState)) ||
                    (layerToSWitchTo.Equals(minimizedState) && layerToSwitchFrom.Equals(semiMinimizedState)) ||
                    (layerToSWitchTo.Equals(minimizedState) && layerToSwitchFrom.Equals(fullyOpenedState))
                    )
                {
                    destroyPreviousList();
                    // Leaving the full panel ends back button handling, matching
                    // listenToBackButton in the expand path.
                    if (layerToSwitchFrom.Equals(fullyOpenedState))
                    {
                        stopListeningToBackButton();
                    }
                }
                onCloseInfoClick();
                isSlidingAnimationRunning = false;
            });
            if (shouldCollapse)
            {
                GoTweenChain chain = new GoTweenChain();
                chain.append(frontLayerTween);
                chain.append(backLayerTween);
                chain.play();
            }
            else
            {
                Go.addTween(frontLayerTween);
                Go.addTween(backLayerTween);
            }
        }

        /// <summary>
        /// The first refresh only builds rows when a list layer is already current; right after
        /// Awake the tab is minimized, so nothing is built.
        /// </summary>
        public void setRaceManager(RaceManager raceManager)
        {
            this.raceManager = raceManager;
            onRaceInfoPollingSuccess();
        }

        public void updateRaceTimer()
        {
            // Both timer labels get the same preformatted text, so the inactive layer is already
            // current when it slides in.
            semiTimerObjectText.text = raceManager.formattedRaceTime;
            fullTimerObjectText.text = raceManager.formattedRaceTime;
        }

        public void onRaceDisabled()
        {
            // Outside the lobby the tab stays, and the expand button is swapped for the race-ended
            // button; in the lobby a race-ended notification is shown and the panel is closed.
            if (!isOpenedFromLobby)
            {
                isRaceRunning = false;
                minimizedStateExpandButton.gameObject.SetActive(false);
                minimizedStateRaceEndedButton.gameObject.SetActive(true);
            }
            else
            {
                GameObject raceEndLobbyNotification = (GameObject) Instantiate(raceEndedPrefab);
                onFullyCloseLobbyButton();
            }
            // The coroutine runs in both cases and waits for any slide, including the close just
            // started above.
            StartCoroutine(runOnRaceEndRoutine());
        }

        private void onRaceEnded()
        {
            GameObject raceEndLobbyNotification = (GameObject)Instantiate(raceEndedPrefab);
        }

        private IEnumerator runOnRaceEndRoutine()
        {
            // Waits one frame at a time until no slide is running, so the collapse or destroy
            // never starts in the middle of a tween.
            while (isSlidingAnimationRunning)
            {
                yield return new WaitForEndOfFrame();
            }
            if (!isOpenedFromLobby)
            {
                if (!currentActiveStateObject.Equals(minimizedState))
                {
                    destroyList = leaderboardPlayersObjects;
                    leaderboardLayersExpand(minimizedState, currentActiveStateObject, true);
                    currentActiveStateObject = minimizedState;
                }
            }
            else
            {
                // In the lobby the whole leaderboard object is removed once the close slide has
                // finished.
                DestroyImmediate(gameObject);
            }
        }

        public void onRaceStart()
        {
            isRaceRunning = true;
            minimizedStateExpandButton.gameObject.SetActive(true);
            minimizedStateRaceEndedButton.gameObject.SetActive(false);
        }

        public void onRaceInfoPollingSuccess()
        {
            // Refreshes only when a list layer is current; the minimized tab has no rows or texts
            // to update.
            if (currentActiveStateObject.Equals(semiMinimizedState) || currentActiveStateObject.Equals(fullyOpenedState))
            {
                // While the user scrolls, presses the list or has just opened it from the lobby,
                // the rows are rebuilt without moving the scroll position, except that the lobby
                // case snaps once to the player.
                if (blockUserFocusOnBoard || blockUserFocusOnDown)
                {
                    generateScrollableArea(false);
                }
                else if (wasManuallyOpenedFromLobby)
                {
                    generateScrollableArea(false);
                }
                else if (raceManager.playerRankWasUpdated)
                {
                    // A rank change is consumed here, then the list is rebuilt, animated to the
                    // player's row and the old rows destroyed right away, since no slide will
                    // remove them.
                    raceManager.ResetRankForNetPoll();
                    generateScrollableArea(true, true, true);
                }
                else
                {
                    generateScrollableArea(false);
                }
                updateVisualsOnCurrentState();
                setTopThreeMenu();
                setPrizeArea();
            }
        }

        /// <summary>
        /// Shortens numbers of seven digits or more to three significant digits plus a letter; the
        /// digit count mod 3 gives how many digits precede the point. For example, 1234567 has 7
        /// digits, offset 1, giving "1.23M"; 12345678 gives "12.3M"; 123456789 has offset 0 and
        /// gives "123M"; ten digits give "B", thirteen "T", sixteen or more "Q". Shorter numbers go
        /// to Tools.getNumericFormatString.
        /// </summary>
        private string getStringForNumber(long numberToStringify)
        {
            string scoreString = numberToStringify.ToString();
            string postfix;
            int postfixOffset = scoreString.Length%3;
            if (scoreString.Length >= 7)
            {
                if (postfixOffset == 0)
                {
                    postfix = scoreString.Substring(0, 3);
                }
                else
                {
                    postfix = scoreString.Substring(0, postfixOffset) + "." + scoreString.Substring(postfixOffset, 3 - postfixOffset);
                }
                //Quadrillions
                if (scoreString.Length >= 16)
                {
                    postfix += "Q";
                }
                //Trillions
                else if (scoreString.Length >= 13)
                {
                    postfix += "T";
                }
                //Billions
                else if (scoreString.Length >= 10)
                {
                    postfix += "B";
                }
                //Millions
                else if (scoreString.Length >= 7)
                {
                    postfix += "M";
                }
            }
            else
            {
                postfix = Tools.getNumericFormatString(numberToStringify);
            }
            return postfix;
        }

        void OnDestroy()
        {
            minimizedStateExpandButton.OnClick -= onMinimizedStateExpandClick;
            semiMinimizedStateExpandButton.OnClick -= onSemiStateExpandClick;
            semiMinimizedStateCollapseButton.OnClick -= onSemiStateCollapseClick;
            fullyOpenedStateCollapseButton.OnClick -= onFullyOpenedStateCollapseClick;
            rankButton.OnClick -= onRankClick;
            prizesButton.OnClick -= onPrizesClick;
            topThreeButton.OnClick -= onTopThreeClick;
            infoButton.OnClick -= onInfoClick;
            infoCloseButton.OnClick -= onCloseInfoClick;
            fullyCloseButton.OnClick -= onFullyCloseLobbyButton;
            minimizedStateRaceEndedButton.OnClick -= onRaceEnded;
            // Stops any running scroll tweens on the content so they don't run against a destroyed
            // object.
            Go.killAllTweensWithTarget(fullStateScrollableContent.transform);
            Go.killAllTweensWithTarget(semiStateScrollableContent.transform);
            // The listener may already be gone after a collapse or lobby close, so it is removed
            // only when still registered.
            if (ScreenManager.sharedManager().checkIfListening(this))
            {
                stopListeningToBackButton();
            }
        }

        /// <summary>
        /// Rebuilds all rows for the current list layer from the sorted leaderboard, pads the top
        /// three slots with placeholders, sizes the scroll content and places it. The old rows move
        /// to destroyList; they are destroyed here only when shouldDestroyList is set or when not
        /// refocusing, otherwise a slide completion handler removes them. indexOfPlayer ends as the
        /// player's 1-based rank, or 0 if the player isn't listed.
        /// </summary>
        private void generateScrollableArea(bool shouldRefocusBoardOnPlayer, bool shouldDestroyList = false, bool shouldTweenFocus = false)
        {
            destroyList = leaderboardPlayersObjects;
            leaderboardPlayersObjects = new List<GameObject>();
            List<RaceManager.PlayerInLeaderBoard> sortedLeaderboard = raceManager.getSortedLeaderBoardDesc();
            int indexOfPlayer = 0;
            Vector3 previousPosition;
            GameObject prefabToUse, parentToPlaceIterationsIn;
            float scrollYOffset;
            tk2dUIScrollableArea scrollableAreaToUse;
            if (currentActiveStateObject.Equals(semiMinimizedState))
            {
                prefabToUse = leaderboardPlayerPrefabSemi;
                parentToPlaceIterationsIn = semiStateScrollableContent;
                scrollYOffset = semiStateYOffsetScrollable;
                scrollableAreaToUse = semiStateScrollableArea;
            }
            else
            {
                prefabToUse = leaderboardPlayerPrefabFull;
                parentToPlaceIterationsIn = fullStateScrollableContent;
                scrollYOffset = fullStateYOffsetScrollable;
                scrollableAreaToUse = fullStateScrollableArea;
            }
            // Captured before rebuilding, so a rebuild that does not refocus keeps the user's
            // current scroll offset.
            previousPosition = parentToPlaceIterationsIn.transform.localPosition;
            for (int i = 0; i < sortedLeaderboard.Count; i++)
            {
                if (sortedLeaderboard[i].isThisTheActualPlayer)
                {
                    indexOfPlayer = i + 1;
                }
                GameObject newScoreObject = (GameObject) Instantiate(prefabToUse);
                leaderboardPlayersObjects.Add(newScoreObject);
                newScoreObject.transform.parent = parentToPlaceIterationsIn.transform;
                newScoreObject.transform.localPosition = new Vector3(0, i * scrollYOffset, 0);
                LeaderboardPlayerScript leaderboardPlayerScript = newScoreObject.GetComponent<LeaderboardPlayerScript>();
                // The top three rows get numbered frames; lower rows keep the prefab frame unless
                // they are the player's own row.
                if (i < 3)
                {
                    leaderboardPlayerScript.frame.SetSprite("frame_" + (i + 1));
                }
                else
                {
                    if (sortedLeaderboard[i].isThisTheActualPlayer)
                    {
                        leaderboardPlayerScript.frame.SetSprite("frame_player");
                    }
                }
                leaderboardPlayerScript.rank.text = (i + 1).ToString();
                leaderboardPlayerScript.score.text = getStringForNumber(sortedLeaderboard[i].playerScore);
                // Names appear only in the full layout; the semi layout marks the player's row by
                // its background alone.
                if (currentActiveStateObject.Equals(fullyOpenedState))
                {
                    if (sortedLeaderboard[i].isThisTheActualPlayer)
                    {
                        leaderboardPlayerScript.name.text = ME_TEXT;
                        leaderboardPlayerScript.background.SetSprite(ME_BACKGROUND_FULL_STATE);
                    }
                    else
                    {
                        leaderboardPlayerScript.name.text = sortedLeaderboard[i].playerName;
                    }
                }
                else if (currentActiveStateObject.Equals(semiMinimizedState))
                {
                    if (sortedLeaderboard[i].isThisTheActualPlayer)
                    {
                        leaderboardPlayerScript.background.SetSprite(ME_BACKGROUND_SEMI_STATE);
                    }
                }
                // Players without an entry in IDToSpriteDict, or with no picture loaded yet, show
                // the searching sprite; the flag is set only if both the flag sprite and the
                // prefab's flag field exist.
                if (raceManager.IDToSpriteDict.ContainsKey(sortedLeaderboard[i].playerID))
                {
                    Sprite currentPlayerSprite = raceManager.IDToSpriteDict[sortedLeaderboard[i].playerID].currentSprite;
                    Sprite currentPlayerCountrySprite = raceManager.IDToSpriteDict[sortedLeaderboard[i].playerID].countrySprite;
                    if (currentPlayerSprite != null)
                    {
                        leaderboardPlayerScript.playerPicture.sprite = currentPlayerSprite;
                    }
                    else
                    {
                        leaderboardPlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                    }
                    if (currentPlayerCountrySprite != null && leaderboardPlayerScript.countryFlag != null)
                    {
                        leaderboardPlayerScript.countryFlag.sprite = currentPlayerCountrySprite;
                    }
                }
                else
                {
                    leaderboardPlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                }
                if (i >= 3)
                {
                    Vector3 playerPictureLocalPosition = leaderboardPlayerScript.playerPicture.transform.localPosition;
                    leaderboardPlayerScript.playerPicture.transform.localPosition =
                        new Vector3(playerPictureLocalPosition.x - NORMAL_FRAME_SPACING_FACTOR_X,
                                    playerPictureLocalPosition.y - NORMAL_FRAME_SPACING_FACTOR_Y,
                                    playerPictureLocalPosition.z);
                }
            }

            // With fewer than three players the empty top slots still get rows, with a numbered
            // frame, rank, "-----" score and the searching picture, so the podium is always three
            // deep.
            if (sortedLeaderboard.Count < 3)
            {
                for (int i = sortedLeaderboard.Count; i < 3; i++)
                {
                    GameObject newScoreObject = (GameObject) Instantiate(prefabToUse);
                    leaderboardPlayersObjects.Add(newScoreObject);
                    newScoreObject.transform.parent = parentToPlaceIterationsIn.transform;
                    newScoreObject.transform.localPosition = new Vector3(0, i * scrollYOffset, 0);
                    LeaderboardPlayerScript leaderboardPlayerScript = newScoreObject.GetComponent<LeaderboardPlayerScript>();
                    leaderboardPlayerScript.frame.SetSprite("frame_" + (i + 1));
                    leaderboardPlayerScript.rank.text = (i + 1).ToString();
                    leaderboardPlayerScript.score.text = NO_SCORE_STRING;
                    if (currentActiveStateObject.Equals(fullyOpenedState))
                    {
                        leaderboardPlayerScript.name.text = SEARCHING_FOR_PLAYER;
                    }
                    leaderboardPlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                }
            }
            int scrollableContentLengthFactor;
            // A list of zero or one player is sized as two rows. For example, 10 players in the
            // full state give |(10 - 2.38) * -80| = 609.6; one player in the semi state gives |(2
            // - 2.38) * -115| = 43.7.
            if (sortedLeaderboard.Count <= 1)
            {
                scrollableContentLengthFactor = 2;
            }
            else
            {
                scrollableContentLengthFactor = sortedLeaderboard.Count;
            }
            scrollableAreaToUse.ContentLength = Math.Abs((scrollableContentLengthFactor - SEMI_STATE_SPACING_REQUIRED_FACTOR) * scrollYOffset);
            if (shouldRefocusBoardOnPlayer)
            {
                if (shouldTweenFocus)
                {
                    // Restores the pre-rebuild offset so the focus tween starts from where the
                    // user was looking.
                    parentToPlaceIterationsIn.transform.localPosition = previousPosition;
                }
                GoTween tween = null;
                Vector3 contentPosition = Vector3.zero;
                //Player is visible on board
                if (sortedLeaderboard.Count <= 3 && sortedLeaderboard.Count >= 1)
                {
                    if (shouldTweenFocus)
                    {
                        tween = parentToPlaceIterationsIn.transform.localPositionTo(0.2f, Vector3.zero);
                    }
                    else
                    {
                        parentToPlaceIterationsIn.transform.localPosition = Vector3.zero;
                    }
                }
                    //Player not found or in middle of list
                else
                {
                    // A player past rank 2 and not last is shown in the second visible slot. For
                    // example, rank 5 in the full state: the row sits at 4 * -80 = -320 and the
                    // content moves to (5 - 2) * 80 = 240, leaving the row at -80.
                    if (indexOfPlayer > 2 && indexOfPlayer != sortedLeaderboard.Count)
                    {
                        if (shouldTweenFocus)
                        {
                            tween = parentToPlaceIterationsIn.transform.localPositionTo(0.2f, new Vector3(0, (indexOfPlayer - 2) * -scrollYOffset, 0));
                        }
                        else
                        {
                            parentToPlaceIterationsIn.transform.localPosition = new Vector3(0, (indexOfPlayer - 2) * -scrollYOffset, 0);
                        }
                    }
                    else if (indexOfPlayer == sortedLeaderboard.Count && sortedLeaderboard.Count >= 2)
                    {
                        if (shouldTweenFocus)
                        {
                            tween = parentToPlaceIterationsIn.transform.localPositionTo(0.2f, new Vector3(0, (indexOfPlayer - 3) * -scrollYOffset, 0));
                        }
                        else
                        {
                            parentToPlaceIterationsIn.transform.localPosition = new Vector3(0, (indexOfPlayer - 3) * -scrollYOffset, 0);
                        }
                    }
                    else
                    {
                        // Ranks 1 and 2, an unlisted player (index 0) and an empty leaderboard all
                        // reset to the top.
                        if (shouldTweenFocus)
                        {
                            tween = parentToPlaceIterationsIn.transform.localPositionTo(0.2f, Vector3.zero);
                        }
                        else
                        {
                            parentToPlaceIterationsIn.transform.localPosition = Vector3.zero;
                        }
                    }
                    if (shouldTweenFocus && tween != null)
                    {
                        Go.addTween(tween);
                    }
                }
                if (shouldDestroyList)
                {
                    destroyPreviousList();
                }
            }
            else
            {
                // A rebuild after opening from the lobby snaps to the player once using the same
                // slot rules as above, without a tween; every later rebuild keeps the saved
                // offset.
                if (wasManuallyOpenedFromLobby)
                {
                    //Player is visible on board
                    if (sortedLeaderboard.Count <= 3 && sortedLeaderboard.Count >= 1)
                    {
                        parentToPlaceIterationsIn.transform.localPosition = Vector3.zero;
                    }
                        //Player not found or in middle of list
                    else
                    {
                        if (indexOfPlayer > 2 && indexOfPlayer != sortedLeaderboard.Count)
                        {
                            parentToPlaceIterationsIn.transform.localPosition = new Vector3(0, (indexOfPlayer - 2) * -scrollYOffset, 0);
                        }
                        else if (indexOfPlayer == sortedLeaderboard.Count && sortedLeaderboard.Count >= 2)
                        {
                            parentToPlaceIterationsIn.transform.localPosition = new Vector3(0, (indexOfPlayer - 3) * -scrollYOffset, 0);
                        }
                    }
                    wasManuallyOpenedFromLobby = false;
                }
                else
                {
                    parentToPlaceIterationsIn.transform.localPosition = previousPosition;
                }
                // Without a refocus no slide will follow, so the old rows are destroyed at once.
                destroyPreviousList();
            }
        }

        private void updateVisualsOnCurrentState()
        {
            // The semi layout shows the shortened prize pool, while any other state fills the full
            // panel's texts, so the full panel is already filled before it slides in.
            if (currentActiveStateObject.Equals(semiMinimizedState))
            {
                semiMinimizedPrizePoolText.text = getStringForNumber(raceManager.prizePool);
                semiDynamicTitle.text = raceManager.raceTitle;
            }
            else
            {
                // With the tier system active both bet limits read "Unlimited" instead of the
                // manager's numbers.
                if (raceManager.isTierSystemActive)
                {
                    minBetText.text = "Unlimited";
                    maxBetText.text = "Unlimited";
                }
                else
                {
                    minBetText.text = Tools.getNumericFormatString(raceManager.minimalRaceBet);
                    maxBetText.text = Tools.getNumericFormatString(raceManager.maximalRaceBet);
                }
                fullDescription.text = raceManager.raceDescription;
                fullDynamicTitle.text = raceManager.raceTitle;
                fullPrizePoolText.text = Tools.getNumericFormatString(raceManager.prizePool);
            }
        }

        /// <summary>
        /// Destroys whatever destroyList holds at call time; after a rebuild that is the rows
        /// replaced by it.
        /// </summary>
        private void destroyPreviousList()
        {
            foreach (GameObject objectToDestroy in destroyList)
            {
                Destroy(objectToDestroy);
            }
        }

        private void onRankClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "CLICK RANKS" } });
            // The three tab buttons act as one group: the clicked one is disabled and the other
            // two are enabled, and only the matching area stays active.
            Tools.disableButton(rankButton, "bt_rank_disable");
            Tools.enableButton(prizesButton, "bt_prizes_enable");
            Tools.enableButton(topThreeButton, "bt_topThree_enable");
            topThreeArea.SetActive(false);
            prizeArea.SetActive(false);
            fullStateScrollableArea.gameObject.SetActive(true);
        }

        private void onPrizesClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "CLICK PRIZES" } });
            Tools.disableButton(prizesButton, "bt_prizes_disable");
            Tools.enableButton(rankButton, "bt_rank_enable");
            Tools.enableButton(topThreeButton, "bt_topThree_enable");
            fullStateScrollableArea.gameObject.SetActive(false);
            topThreeArea.SetActive(false);
            // Prize texts are refreshed before the area is shown, so they match the latest poll.
            setPrizeArea();
            prizeArea.SetActive(true);
        }

        private void onTopThreeClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "CLICK TOP THREE" } });
            Tools.disableButton(topThreeButton, "bt_topThree_disable");
            Tools.enableButton(rankButton, "bt_rank_enable");
            Tools.enableButton(prizesButton, "bt_prizes_enable");
            setTopThreeMenu();
            fullStateScrollableArea.gameObject.SetActive(false);
            prizeArea.SetActive(false);
            topThreeArea.SetActive(true);
        }

        /// <summary>
        /// Fills the three podium slots from the sorted leaderboard; topThreePlayers must hold at
        /// least three entries. Slots beyond the number of players get placeholder name, score and
        /// picture.
        /// </summary>
        private void setTopThreeMenu()
        {
            List<RaceManager.PlayerInLeaderBoard> sortedLeaderboard = raceManager.getSortedLeaderBoardDesc();
            for (int i = 0; i < 3; i++)
            {
                LeaderboardPlayerScript topThreePlayerScript = topThreePlayers[i].GetComponent<LeaderboardPlayerScript>();
                if (sortedLeaderboard.Count > i)
                {
                    if (sortedLeaderboard[i].isThisTheActualPlayer)
                    {
                        topThreePlayerScript.name.text = ME_TEXT;
                    }
                    else
                    {
                        topThreePlayerScript.name.text = sortedLeaderboard[i].playerName;
                    }
                    topThreePlayerScript.score.text = getStringForNumber(sortedLeaderboard[i].playerScore);
                    if (raceManager.IDToSpriteDict.ContainsKey(sortedLeaderboard[i].playerID))
                    {
                        Sprite currentPlayerSprite = raceManager.IDToSpriteDict[sortedLeaderboard[i].playerID].currentSprite;
                        Sprite currentPlayerCountrySprite = raceManager.IDToSpriteDict[sortedLeaderboard[i].playerID].countrySprite;
                        if (currentPlayerSprite != null)
                        {
                            topThreePlayerScript.playerPicture.sprite = currentPlayerSprite;
                        }
                        else
                        {
                            topThreePlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                        }
                        if (currentPlayerCountrySprite != null && topThreePlayerScript.countryFlag != null)
                        {
                            topThreePlayerScript.countryFlag.sprite = currentPlayerCountrySprite;
                        }
                    }
                    else
                    {
                        topThreePlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                    }
                }
                else
                {
                    topThreePlayerScript.name.text = SEARCHING_FOR_PLAYER;
                    topThreePlayerScript.score.text = NO_SCORE_STRING;
                    topThreePlayerScript.playerPicture.sprite = searchingForPlayerSprite;
                }
            }
        }

        private void setPrizeArea()
        {
            // prizeAreaRankings must be at least as long as prizesArray, since each prize is
            // written to the label at the same index.
            for (int i = 0; i < raceManager.prizesArray.Length; i++)
            {
                prizeAreaRankings[i].text = getStringForNumber(raceManager.prizesArray[i]);
            }
        }

        private void onInfoClick()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACE_DISPLAY_INTERACTION", new Dictionary<string, string> { { "INTERACTION", "INFO SCREEN PRESS" } });
            infoScreen.SetActive(true);
        }

        private void onCloseInfoClick()
        {
            infoScreen.SetActive(false);
        }

        /// <summary>
        /// On a spin the full panel collapses back to the semi list once any slide has finished;
        /// other states are left as they are.
        /// </summary>
        public void onSpinPressed()
        {
            StartCoroutine(spinPressedRoutine());
        }

        private IEnumerator spinPressedRoutine()
        {
            while (isSlidingAnimationRunning)
            {
                yield return new WaitForEndOfFrame();
            }
            if (currentActiveStateObject.Equals(fullyOpenedState))
            {
                onFullyOpenedStateCollapseClick();
            }
        }

        /// <summary>
        /// Grays out the leaderboard by setting "_GrayScale" to 1 on the shared materials, which
        /// changes every renderer using them. It then shows the out-of-range tooltip and plays the
        /// sound if one is assigned. Nothing happens once the race is no longer running.
        /// </summary>
        public void showPlayerOutOfBetRange()
        {
            if (isRaceRunning)
            {
                darkeningMaterial.SetFloat("_GrayScale", 1);
                rendererMat.SetFloat("_GrayScale", 1);
                for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                {
                    textsMaterialsToDarken[i].SetFloat("_GrayScale", 1);
                }
                bettingRangeObject.GetComponent<tk2dSprite>().SetSprite("bet_out_of_range");
                runBetEligibilityTween();
                if (bettingOutRangeSound != null)
                {
                    SoundManager.sharedManager().playEffect(bettingOutRangeSound, null);
                }
            }
        }

        public void showPlayerInBetRange()
        {
            if (isRaceRunning)
            {
                // Same steps as the out-of-range case with the grayscale set back to 0 and the
                // in-range sprite and sound.
                darkeningMaterial.SetFloat("_GrayScale", 0);
                rendererMat.SetFloat("_GrayScale", 0);
                for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                {
                    textsMaterialsToDarken[i].SetFloat("_GrayScale", 0);
                }
                bettingRangeObject.GetComponent<tk2dSprite>().SetSprite("bet_in_range");
                runBetEligibilityTween();
                if (bettingInRangeSound != null)
                {
                    SoundManager.sharedManager().playEffect(bettingInRangeSound, null);
                }
            }
        }

        /// <summary>
        /// Applies only the grayscale part of the bet-range display, without the tooltip or sound,
        /// and only while the race is running.
        /// </summary>
        public void grayOutLeaderboardOnMachineEnter(bool shouldGrayOut)
        {
            if (isRaceRunning)
            {
                if (shouldGrayOut)
                {
                    darkeningMaterial.SetFloat("_GrayScale", 1);
                    rendererMat.SetFloat("_GrayScale", 1);
                    for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                    {
                        textsMaterialsToDarken[i].SetFloat("_GrayScale", 1);
                    }
                }
                else
                {
                    darkeningMaterial.SetFloat("_GrayScale", 0);
                    rendererMat.SetFloat("_GrayScale", 0);
                    for (int i = 0; i < textsMaterialsToDarken.Length; i++)
                    {
                        textsMaterialsToDarken[i].SetFloat("_GrayScale", 0);
                    }
                }
            }
        }

        private void runBetEligibilityTween()
        {
            // The tooltip isn't shown while only the minimized tab is out.
            if (currentActiveStateObject.Equals(minimizedState))
            {
                return;
            }
            tk2dSprite tooltipSprite = bettingRangeObject.GetComponent<tk2dSprite>();
            // Kills any fade still running on the tooltip, so a new call restarts the fade in, 3 s
            // hold and fade out instead of overlapping with the previous one.
            Go.killAllTweensWithTarget(tooltipSprite);
            GoTweenChain tween = new GoTweenChain();
            GoTween fadeInTween = tooltipSprite.Fade(0.3f, 1f);
            GoTween fadeOutTween = tooltipSprite.Fade(0.3f, 0);
            tween.append(fadeInTween).appendDelay(3f).append(fadeOutTween);
            tween.play();
        }

        public void setBetLabelPositionForBetEligibilityTooltip(Vector3 betLabelPosition)
        {
            // Places the tooltip in world space 20 units above the given bet label, on the z = 0
            // plane.
            bettingRangeObject.transform.position = new Vector3(betLabelPosition.x, betLabelPosition.y + 20F, 0);
        }

        /// <summary>
        /// Opens the full panel from the lobby, or closes it if it is already visible. The collapse
        /// button is swapped for the close button, since the lobby has no semi list to return to.
        /// No rows are built here: wasManuallyOpenedFromLobby makes the next polling rebuild fill
        /// the list and snap it to the player.
        /// </summary>
        public void setLobbyStateOpen()
        {
            isOpenedFromLobby = true;
            if (!fullyCloseButton.gameObject.activeSelf)
            {
                fullyCloseButton.gameObject.SetActive(true);
                fullyOpenedStateCollapseButton.gameObject.SetActive(false);
            }
            // Ignored while an open or close slide is running.
            if (wasLobbyTweenFinished)
            {
                if (!isRaceLeaderboardVisibleOnLobby)
                {
                    isRaceLeaderboardVisibleOnLobby = true;
                    screenButton.gameObject.SetActive(true);
                    wasManuallyOpenedFromLobby = true;
                }
                else
                {
                    isRaceLeaderboardVisibleOnLobby = false;
                    onFullyCloseLobbyButton();
                    return;
                }
                isSlidingAnimationRunning = true;
                wasLobbyTweenFinished = false;
                currentActiveStateObject = fullyOpenedState;
                listenToBackButton();
                fullyOpenedStateCollapseButton.gameObject.SetActive(false);
                fullyCloseButton.gameObject.SetActive(true);
                // Slides the panel in over 0.5 s, a relative move by its width plus 15;
                // onFullyCloseLobbyButton moves it back by the same amount.
                GoTween tween = fullyOpenedState.transform.localPositionTo(0.5f,
                                                                           new Vector3(fullyOpenedState.GetComponent<tk2dSprite>().GetBounds().extents.x * 2f + 15f, 0, 0),
                                                                           true);
                tween.setOnCompleteHandler((tweenRef) =>
                                               {
                                                   wasLobbyTweenFinished = true;
                                                   isSlidingAnimationRunning = false;
                                               });
                Go.addTween(tween);
            }
        }

        public void handleMidRaceDisconnect()
        {
            // In the lobby a no-connection notification is shown and the panel closed, but only if
            // it is currently open.
            if (isOpenedFromLobby)
            {
                if (isRaceLeaderboardVisibleOnLobby)
                {
                    isRaceLeaderboardVisibleOnLobby = false;
                    GameObject noConnectionNotification = (GameObject)Instantiate(noConnectionPrefab);
                    onFullyCloseLobbyButton();
                }
            }
            else
            {
                // Outside the lobby, an open list collapses to the tab, whose buttons are hidden
                // and whose sprite switches to the no-connection look; the disconnected button
                // shows the notification on click.
                if (!currentActiveStateObject.Equals(minimizedState))
                {
                    StartCoroutine(disconnectRoutine());
                }
                minimizedStateExpandButton.gameObject.SetActive(false);
                minimizedStateRaceEndedButton.gameObject.SetActive(false);
                minimizedState.GetComponent<tk2dSprite>().SetSprite(MINIMIZED_NO_CONNECTION_SPRITE_NAME);
                disconnectedButton.gameObject.SetActive(true);
            }
        }

        private IEnumerator disconnectRoutine()
        {
            while (isSlidingAnimationRunning)
            {
                yield return new WaitForEndOfFrame();
            }
            // The current rows are marked for removal before the collapse, whose completion
            // handler destroys them.
            destroyList = leaderboardPlayersObjects;
            leaderboardLayersExpand(minimizedState, currentActiveStateObject, true);
            currentActiveStateObject = minimizedState;
        }

        private void onDisconnectedClick()
        {
            GameObject noConnectionNotification = (GameObject)Instantiate(noConnectionPrefab);
        }

        /// <summary>
        /// Restores the tab after a reconnect, offering expand while the race is enabled and the
        /// race-ended button otherwise.
        /// </summary>
        public void runConnectedBack()
        {
            disconnectedButton.gameObject.SetActive(false);
            minimizedState.GetComponent<tk2dSprite>().SetSprite(MINIMIZED_AVAILABLE_CONNECTION_SPRITE_NAME);
            if (raceManager.isRaceEnabled)
            {
                minimizedStateExpandButton.gameObject.SetActive(true);
            }
            else
            {
                minimizedStateRaceEndedButton.gameObject.SetActive(true);
            }
        }

        public bool isCurrentStateMinimized()
        {
            return currentActiveStateObject.Equals(minimizedState);
        }

        /// <summary>
        /// Each scroll restarts the 5 second timer, so automatic refocus stays blocked until 5
        /// seconds after the last scroll.
        /// </summary>
        public void onScrollableAreaScroll()
        {
            if (blockingCoroutine != null)
            {
                StopCoroutine(blockingCoroutine);
            }
            blockingCoroutine = StartCoroutine(countScrollDelay());
        }

        private void onScrollableAreaDown()
        {
            blockUserFocusOnDown = true;
        }

        private void onScrollableAreaUp()
        {
            // On release the content is clamped to the range 0 to ContentLength minus
            // VisibleAreaLength. For example, with a content length of 609.6 and a visible length
            // of 240, a release at y = 400 snaps back to 369.6, and any y at or below 0 snaps to
            // 0.
            blockUserFocusOnDown = false;
            if (currentActiveStateObject == fullyOpenedState)
            {
                Vector3 contentPosition = fullStateScrollableArea.contentContainer.transform.localPosition;
                if (contentPosition.y <= 0)
                {
                    fullStateScrollableArea.contentContainer.transform.localPosition = Vector3.zero;
                }
                else
                {
                    Vector3 localPosition = fullStateScrollableArea.contentContainer.transform.localPosition;
                    if (localPosition.y > fullStateScrollableArea.ContentLength - fullStateScrollableArea.VisibleAreaLength)
                    {
                        fullStateScrollableArea.contentContainer.transform.localPosition =
                            new Vector3(0, fullStateScrollableArea.ContentLength - fullStateScrollableArea.VisibleAreaLength, 0);
                    }
                }
            }
            else if (currentActiveStateObject == semiMinimizedState)
            {
                Vector3 contentPosition = semiStateScrollableArea.contentContainer.transform.localPosition;
                if (contentPosition.y <= 0)
                {
                    semiStateScrollableArea.contentContainer.transform.localPosition = Vector3.zero;
                }
                else if (semiStateScrollableArea.contentContainer.transform.localPosition.y > semiStateScrollableArea.ContentLength - semiStateScrollableArea.VisibleAreaLength)
                {
                    semiStateScrollableArea.contentContainer.transform.localPosition =
                        new Vector3(0, semiStateScrollableArea.ContentLength - semiStateScrollableArea.VisibleAreaLength, 0);
                }
            }
        }

        private IEnumerator countScrollDelay()
        {
            blockUserFocusOnBoard = true;
            yield return new WaitForSeconds(5);
            blockUserFocusOnBoard = false;
        }

        private void stopListeningToBackButton()
        {
            ScreenManager.sharedManager().removeBackButtonListener(this);
        }

        private void listenToBackButton()
        {
            ScreenManager.sharedManager().addBackButtonListener(this);
        }

        public void onBackButtonPress()
        {
            // In the lobby, back acts like the close button, but only when the full panel is
            // visible and no slide is running; otherwise it collapses the full panel to the semi
            // list when no slide is running.
            if (isOpenedFromLobby)
            {
                if (fullyOpenedState==currentActiveStateObject&&isRaceLeaderboardVisibleOnLobby && wasLobbyTweenFinished && !isSlidingAnimationRunning)
                {
                    fullyCloseButton.SimulateClick();
                }
            }
            else if (!isSlidingAnimationRunning && 
                     fullyOpenedState==currentActiveStateObject)
            {
                fullyOpenedStateCollapseButton.SimulateClick();
            }
        }
    }
}
