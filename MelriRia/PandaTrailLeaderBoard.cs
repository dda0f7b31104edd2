/*
 * Drives the friends leaderboard for one trail challenge. setupLeaderBoard stores the challenge
 * data and player, hooks the connect and invite buttons, sets the Facebook button state and reward
 * amount, then calls populateLeaderBoard. populateLeaderBoard posts a leaderboard request and, on
 * reply, hands each friend with a positive score to the GUI in the order the server sent them,
 * with profile pictures loaded asynchronously and matched by place. After a Facebook login from
 * the connect button, the wrapped callback notifies the caller, clears the GUI and repopulates.
 * setupLeaderBoard must run first, since every other method reads m_Player or m_data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Responsible for LeaderBoard population and set up
    /// </summary>
    public class PandaTrailLeaderBoard : MonoBehaviour
    {

        public PandaTrailLeaderBoardGUI leaderBoardGUI;

        public GameObject downloadFailedPopupPrefab;

        private Player m_Player;
        private PandaTrailChallengesData m_data;
        /// <summary>
        /// Reward shown on the connect button, computed once in setupLeaderBoard from the player's
        /// level at that moment.
        /// </summary>
        private long m_FBConnectAmountBonus;
        private Action m_onFBConnect;

        /// <summary>
        /// Shown when the reply has a friends array but no entry with a positive score.
        /// </summary>
        string NO_SCORES = "NO SCORE";

        /// <summary>
        /// Sets up the leaderboard.
        /// </summary>
        public void setupLeaderBoard(PandaTrailChallengesData data, Player player, Action onFBConnect)
        {
            m_Player = player;
            m_data = data;
            leaderBoardGUI.connectButton.OnClick += onConnect;
            leaderBoardGUI.inviteButton.OnClick += onInvite;
            // After login the caller is notified first, then old rows and cached textures are
            // cleared before the new request; without the clear, new rows would be placed below
            // the old ones because the GUI appends at its running row count.
            m_onFBConnect = () =>
            {
                onFBConnect();
                leaderBoardGUI.cleanLeaderBoard();
                populateLeaderBoard();
            };
            // Scales with level: at level 20 and a multiplier of 100 the button would show 2000.
            m_FBConnectAmountBonus = m_Player.getLevel() * GameConfig.data.FACEBOOK_CONNECT_REWARD_LEVEL_MULTIPLIER;

            // The invite or connect button depends on the current login, and whether the player
            // connected before picks the plain or reward connect sprite.
            leaderBoardGUI.setFBButtonsState(FacebookManager.instance.isLoggedIn(), player.didConnectToFB());
            leaderBoardGUI.setFBCollectAmount(m_FBConnectAmountBonus);

            populateLeaderBoard();
        }

        /// <summary>
        /// Populates the leader board state.
        /// </summary>
        public void populateLeaderBoard()
        {
            // Separates a valid empty leaderboard from a failure, so an empty list shows NO SCORE
            // instead of the no-connection state even if "success" is false or missing.
            bool successfulPollWithNoFriends = false;

            // Get the challenges information from the server
            ServerRequest serverRequest = Reporter.getStandardServerRequest(m_Player);
            serverRequest.addField("challenge_id", m_data.id);
            serverRequest.addField("trail_id", m_data.lobbyTag);
            serverRequest.addField("score", m_data.dataPack.accumulated);
            serverRequest.addField("action", "GET_CHALLENGE_LEADERBOARD");
            if (FacebookManager.instance.isLoggedIn())
            {
                serverRequest.addField("accessToken", FacebookManager.instance.getAccessToken());
            }

            serverRequest.sendRequest("trailplayerinformation.php", (ServerResponse response) =>
            {
                LogManager.sharedManager.Log("trailplayerinformation:" + response.text);
                // Each field below is read only when present with the expected JSON type;
                // otherwise the default above is kept.
                JSONObject json = new JSONObject(response.text, false);
                bool success = false;
                if (JSONObjectExtensions.hasFieldOfType(json, "success", JSONObject.Type.BOOL))
                {
                    success = json.GetField("success").b;
                }

                if (JSONObjectExtensions.hasFieldOfType(json, "friends", JSONObject.Type.ARRAY))
                {
                    JSONObject friends = json.GetField("friends");
                    // Place counts only rows actually shown, starting at 1; ranking follows the
                    // server's order, as nothing here sorts.
                    int place = 1;
                    foreach (JSONObject friend in friends.list)
                    {
                        int score = 0;
                        string imageLink = null;
                        string name = null;
                        bool isSender = false;
                        bool isFBFriend = false;

                        if (JSONObjectExtensions.hasFieldOfType(friend, "score", JSONObject.Type.NUMBER))
                        {
                            // The JSON number is truncated to int.
                            score = (int)friend.GetField("score").n;
                        }
                        if (JSONObjectExtensions.hasFieldOfType(friend, "image", JSONObject.Type.STRING))
                        {
                            imageLink = friend.GetField("image").str;
                        }
                        if (JSONObjectExtensions.hasFieldOfType(friend, "name", JSONObject.Type.STRING))
                        {
                            name = friend.GetField("name").str;
                        }
                        if (JSONObjectExtensions.hasFieldOfType(friend, "is_sender", JSONObject.Type.BOOL))
                        {
                            isSender = friend.GetField("is_sender").b;
                        }
                        if (JSONObjectExtensions.hasFieldOfType(friend, "is_fb_friend", JSONObject.Type.BOOL))
                        {
                            isFBFriend = friend.GetField("is_fb_friend").b;
                        }

                        // Entries with a zero or missing score are skipped and use no place:
                        // scores 500, 0, 300 become places 1 and 2.
                        if (score > 0 && leaderBoardGUI != null)
                        {
                            leaderBoardGUI.setLeaderBoardPlayer(score, name, place, isSender, isFBFriend, getNumOfStarsByScore(score));
                            if (imageLink != null)
                            {
                                // The picture request carries the place so a texture arriving
                                // later lands on the matching row.
                                getSpriteFromLink(imageLink, place, new Action<Texture, int>(leaderBoardGUI.setProfilePicture));
                            }
                            place++;
                        }
                    }

                    // Place still 1 means no row was added.
                    if (place == 1 && leaderBoardGUI != null)
                    {
                        leaderBoardGUI.setLeaderBoardText(NO_SCORES);
                        successfulPollWithNoFriends = true;
                    }
                }
                else
                {
                    // Without a friends array the reply counts as a failure whatever "success"
                    // said.
                    success = false;
                }

                if (!success && !successfulPollWithNoFriends)
                {
                    leaderBoardGUI.setNoInternetConnection();
                    LogManager.sharedManager.LogWarnning("Failed to get trail player leaderboard information data!");
                }
            },
            (ServerResponse response) =>
            {
                // Request-level failure shows the no-connection state directly.
                leaderBoardGUI.setNoInternetConnection();
            });
        }

        /// <summary>
        /// Counts reward targets reached from the first one and stops at the first target not met:
        /// with targets 100, 300, 600, a score of 350 gives 2 stars.
        /// </summary>
        private int getNumOfStarsByScore(int score)
        {
            int numOfStars = 0;
            for (int i = 0; i < m_data.rewardPerTarget.Length; i++)
            {
                if (score >= m_data.rewardPerTarget[i].target)
                    numOfStars++;
                else
                    break;
            }

            return numOfStars;
        }

        /// <summary>
        /// Gets the sprite from link.
        /// </summary>
        /// <param name="imageLink">Image link.</param>
        /// <param name="place">Place.</param>
        /// <param name="onComplete">On complete.</param>
        void getSpriteFromLink(string imageLink, int place, Action<Texture, int> onComplete)
        {

            // The place is boxed as the sender id; the callback casts this captured value, not its
            // sender argument, back to int.
            object senderID = place;
            CachingManager.instance.LoadImageFromCacheOrWeb(imageLink, senderID, (Texture2D texture, object sender) =>
            {
                // A null texture is ignored, so a failed load leaves the row's default picture.
                if (texture != null && onComplete != null)
                {
                    onComplete(texture, (int)senderID);
                }
            }, null);

        }

        void onConnect()
        {

            // Login is started only when not logged in; the analytics event is reported on every
            // tap.
            if (!FacebookManager.instance.isLoggedIn())
            {
                var permissions = new List<string> { "user_friends", "email" };
                // On successful login onConnectedToFB refreshes the board; no failure callback is
                // given.
                FacebookManager.instance.login(m_Player, permissions, onConnectedToFB, null, true);
            }

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("TRAIL_DISPLAY_INTERACTION", new Dictionary<string, string>() { { "INTERACTION", "FACEBOOK_CONNECT" } });
        }

        void onInvite()
        {
            // When not logged in, tapping invite only reports analytics.
            if (FacebookManager.instance.isLoggedIn())
            {

                // Login is requested again for user_friends; both its success and failure
                // callbacks send app requests, and the callback passed to sendAppRequests shows
                // the connect-to-internet alert.
                FacebookManager.instance.login(m_Player, new List<string>() { "user_friends" }, () =>
                {
                    FacebookManager.instance.sendAppRequests(null, () =>
                    {
                        ShowDownloadFailedPopup();
                    });
                },
                (result) =>
                {
                    FacebookManager.instance.sendAppRequests(null, () =>
                    {
                        ShowDownloadFailedPopup();
                    });
                }, true);
            }

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("TRAIL_DISPLAY_INTERACTION", new Dictionary<string, string>() { { "INTERACTION", "FACEBOOK_INVITE_FRIENDS" } });

        }


        /// <summary>
        /// Callback for player connected to Facebook
        /// </summary>
        void onConnectedToFB()
        {
            // Null until setupLeaderBoard has run.
            if (m_onFBConnect != null)
            {
                m_onFBConnect();
            }

            // After login the invite button replaces the connect button.
            leaderBoardGUI.setFBButtonsState(true, m_Player.didConnectToFB());
        }

        void ShowDownloadFailedPopup()
        {
            // The challenge's lobby tag is passed as the alert's last argument.
            DialogManager.sharedManager().displayAlert("connect to internet", "Please Connect To Internet\nAnd Try Again", "OK", m_data.lobbyTag);
        }

    }
}
