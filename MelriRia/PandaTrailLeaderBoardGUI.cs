using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// Responisble for setting the Panda Tail Leader Board UI
    /// </summary>
    public class PandaTrailLeaderBoardGUI : MonoBehaviour
    {
        public tk2dUIScrollableArea UIScrollableArea;
        public tk2dSprite noInternetConnection;
        public tk2dUIItem inviteButton;
        public tk2dUIItem connectButton;
        public GameObject pandaTrailLeaderBoardPlayerPrefab;
        public GameObject loader;
        public GameObject FBCoinsAmountGameObject;
        public GameObject leaderBoardTextGameObject;

        // Y offset between leaderboard player positions.
        public float Y_OFFSET = 150;

        // The amount of players on the leader board.
        private int numberOfPlayers;
        private Dictionary<int, Texture> PandaTrailLeaderBoardTexturesDict;
        private Dictionary<int, PandaTrailLeaderBoardPlayer> PandaTrailLeaderBoardPlayerDict;

        private ITextComponent FBCoinsAmountText;
        private ITextComponent leaderBoardText; // No score tet upon entering the screen.

        readonly string FB_CONNECT = "fb_connect";
        readonly string FB_CONNECT_REWARD = "fb_connect_reward";

        void Awake()
        {
            noInternetConnection.gameObject.SetActive(false);
            loader.SetActive(true);

            leaderBoardTextGameObject.SetActive(false);
            PandaTrailLeaderBoardTexturesDict = new Dictionary<int, Texture>();
            PandaTrailLeaderBoardPlayerDict = new Dictionary<int, PandaTrailLeaderBoardPlayer>();

            FBCoinsAmountText = FBCoinsAmountGameObject.GetComponent<ITextComponent>();
            leaderBoardText = leaderBoardTextGameObject.GetComponent<ITextComponent>();

        }

        /// <summary>
        /// Sets up the no internet connection state.
        /// </summary>
        public void setNoInternetConnection()
        {
            loader.SetActive(false);
            noInternetConnection.gameObject.SetActive(true);
        }



        /// <summary>
        /// Sets the profile picture if PandaTrailLeaderBoardPlayer is currently on the leaderboard 
        /// or cache the profile image for future use
        /// </summary>
        /// <param name="texture">Texture.</param>
        /// <param name="place">Place.</param>
        public void setProfilePicture(Texture texture, int place)
        {
            // Unity's overloaded equality makes this true once the component is destroyed, which
            // can happen before a late image download completes.
            if (this == null)
            {
                return;
            }
            // Only the first texture for a place is kept, so a repeated load for the same place
            // does nothing.
            if (!PandaTrailLeaderBoardTexturesDict.ContainsKey(place))
            {
                PandaTrailLeaderBoardTexturesDict.Add(place, texture);

                // If the row is not built yet the texture is only cached; nothing shown here
                // applies the cached texture to a row created later.
                if (PandaTrailLeaderBoardPlayerDict.ContainsKey(place))
                {
                    PandaTrailLeaderBoardPlayerDict[place].SetPlayerPicture(texture);
                }

            }
        }

        /// <summary>
        /// Sets the leader board text.
        /// </summary>
        /// <param name="text">Text.</param>
        public void setLeaderBoardText(string text)
        {

            if (leaderBoardTextGameObject != null)
            {
                leaderBoardTextGameObject.SetActive(true);
            }
            if (loader != null)
            {
                loader.SetActive(false);
            }
            if (noInternetConnection != null && noInternetConnection.gameObject != null)
            {
                noInternetConnection.gameObject.SetActive(false);
            }
            // This line has no null check, unlike the lines above, so the text component must have
            // been found in Awake.
            leaderBoardText.text = text;
        }

        /// <summary>
        /// Sets the leader board player.
        /// </summary>
        /// <param name="score">Score.</param>
        /// <param name="name">Name.</param>
        /// <param name="place">Place.</param>
        /// <param name="isSender">If set to <c>true</c> is sender.</param>
        /// <param name="isFBFriend">If set to <c>true</c> is FBF riend.</param>
        /// <param name="numOfStars">Number of stars.</param>
        public void setLeaderBoardPlayer(int score, string name, int place, bool isSender, bool isFBFriend, int numOfStars)
        {
            if (loader != null && loader.activeInHierarchy)
            {
                loader.SetActive(false);
            }
            if (noInternetConnection != null && noInternetConnection.isActiveAndEnabled)
            {
                noInternetConnection.gameObject.SetActive(false);
            }
            if (leaderBoardTextGameObject != null)
            {
                leaderBoardTextGameObject.SetActive(false);
            }
            GameObject leaderBoardPlayerGameObject = Instantiate(pandaTrailLeaderBoardPlayerPrefab) as GameObject;
            leaderBoardPlayerGameObject.transform.SetParent(UIScrollableArea.contentContainer.transform, true);

            // Rows stack downward by Y_OFFSET, for example the third row (numberOfPlayers 2) sits
            // at y = -300 with the default offset of 150.
            leaderBoardPlayerGameObject.transform.localPosition = new Vector3(0, numberOfPlayers * -Y_OFFSET, -0.01f);

            // The content length covers every row added so far, for example 3 rows give 450, so
            // the scroll area can reach the last one.
            UIScrollableArea.ContentLength = (numberOfPlayers + 1) * Y_OFFSET;

            PandaTrailLeaderBoardPlayer leaderBoardPlayer = leaderBoardPlayerGameObject.GetComponent<PandaTrailLeaderBoardPlayer>();

            leaderBoardPlayer.SetPlayer(name, score, place, isSender, isFBFriend, numOfStars);

            numberOfPlayers++;

            // Only the first row for a place is tracked, and only tracked rows get pictures and
            // are destroyed by cleanLeaderBoard.
            if (!PandaTrailLeaderBoardPlayerDict.ContainsKey(place))
            {
                PandaTrailLeaderBoardPlayerDict.Add(place, leaderBoardPlayer);
            }
        }

        /// <summary>
        /// Cleans the leader board in a case the player changed the connection state.
        /// Removes connect/invite or while connecting to FB.
        /// </summary>
        public void cleanLeaderBoard()
        {
            // Rows are destroyed while iterating the keys, and the dictionary is cleared only
            // after the loop so the keys collection is not changed mid-loop.
            foreach (var key in PandaTrailLeaderBoardPlayerDict.Keys)
            {
                Destroy(PandaTrailLeaderBoardPlayerDict[key].gameObject);
            }

            PandaTrailLeaderBoardPlayerDict.Clear();
            PandaTrailLeaderBoardTexturesDict.Clear();
            // The count is reset so new rows start again at the top of the scroll area.
            numberOfPlayers = 0;
            leaderBoardTextGameObject.SetActive(false);
            // The loader is shown again because a new server request is expected to follow the
            // clean.
            loader.SetActive(true);
        }

        /// <summary>
        /// Sets the facebook connection/invite facebook friends state.
        /// </summary>
        public void setFBButtonsState(bool isLoggedIn, bool didConnectedToFacebook)
        {
            // Exactly one of invite and connect is visible at any time.
            inviteButton.gameObject.SetActive(isLoggedIn);
            // Show connect to facebook button
            connectButton.gameObject.SetActive(!isLoggedIn);

            if (!isLoggedIn)
            {
                // Fix Trailing coin icon.
                tk2dSprite spritePicture = connectButton.GetComponentInChildren<tk2dSprite>();


                // A player who already claimed the connect reward sees the plain icon and no coin
                // amount; otherwise the reward icon and amount are shown.
                if (didConnectedToFacebook)
                {
                    spritePicture.SetSprite(FB_CONNECT);
                }
                else
                {
                    spritePicture.SetSprite(FB_CONNECT_REWARD);
                }

                FBCoinsAmountText.gameObject.SetActive(!didConnectedToFacebook);

            }
        }

        /// <summary>
        /// Sets the FB collect amount.
        /// </summary>
        /// <param name="amount">Amount.</param>
        public void setFBCollectAmount(long amount)
        {
            FBCoinsAmountText.text = Tools.convetToThreeDigitWithEnding(amount);
        }

    }
}
