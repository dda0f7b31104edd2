/*
 * Offers two ways to earn coins, a Chartboost rewarded video and a Facebook login, and reports
 * each step to analytics. Create instantiates the prefab, whose Awake wires the buttons,
 * subscribes to static Chartboost events and deactivates the object; Construct then stores the
 * reward amounts and callbacks and reactivates it, so Start runs with those values in place. A
 * finished video passes the video reward to onRewardedVideoSeen, a successful login passes the
 * coin and premium amounts to onFacebookConnect, and the screen itself grants nothing. The loading
 * indicator started for a video is stopped on completion, on close, or on a failure that is not
 * ImpressionAlreadyVisible.
 */
using System;
using System.Collections.Generic;
using ChartboostSDK;
using Facebook.Unity;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class MoreCoinsScreen : MonoBehaviour
    {
        private Screen m_Screen;

        public GameObject m_CloseButtonObject;
        public GameObject m_VideoButtonObject;
        public GameObject m_FacebookButtonObject;
        public GameObject m_DownloadBufferObject;

        private tk2dUIItem m_VideoBtn;
        private tk2dUIItem m_FacebookBtn;
        private tk2dUIItem m_CloseBtn;

        private ITextComponent m_VideoCoinRewardText;
        private ITextComponent m_FacebookCoinRewardText;

        private IPlayer m_Player;

        private Action<int> onRewardedVideoSeen;
        private Action<long, long> onFacebookConnect;

        private int m_RewardedVideoCoinAmountValue;
        private int m_FacebookConnectCoinAmountValue;
        private int m_FacebookConnectPremiumCoinAmount;
        private bool m_ShouldDisplayRewardedVideo;
        private static readonly string ALERT_NAME = "MoreCoinsScreenAlert";

        /// <summary>
        /// The setter keeps the button label in step with the stored amount; the label is only
        /// updated when Awake found a text component under the video button.
        /// </summary>
        private int m_RewardedVideoCoinAmount
        {
            get { return this.m_RewardedVideoCoinAmountValue; }

            set
            {
                this.m_RewardedVideoCoinAmountValue = value;

                if (m_VideoCoinRewardText != null)
                {
                    m_VideoCoinRewardText.text = m_RewardedVideoCoinAmountValue.ToString();
                }
            }
        }

        /// <summary>
        /// Same pattern for the Facebook reward label, which stays null when the Facebook button is
        /// hidden because the player is already logged in.
        /// </summary>
        private int m_FacebookConnectCoinAmount
        {
            get { return this.m_FacebookConnectCoinAmountValue; }

            set
            {
                this.m_FacebookConnectCoinAmountValue = value;

                if (m_FacebookCoinRewardText != null)
                {
                    m_FacebookCoinRewardText.text = m_FacebookConnectCoinAmountValue.ToString();
                }
            }
        }

        void Awake()
        {
            this.m_Screen = GetComponent<Screen>();

            m_CloseBtn = this.m_CloseButtonObject.GetComponent<tk2dUIItem>();
            m_CloseBtn.OnClick += onClose;

            if (this.m_VideoButtonObject != null)
            {
                m_VideoBtn = this.m_VideoButtonObject.GetComponent<tk2dUIItem>();
                m_VideoBtn.OnClick += onVideoButtonPress;
                m_VideoCoinRewardText = this.m_VideoButtonObject.GetComponentInChildren<ITextComponent>();
            }

            // A logged-in player gets no Facebook offer: the button is hidden and neither its
            // handler nor its label is wired, which leaves m_FacebookBtn null.
            if (this.m_FacebookButtonObject != null)
            {
                if (FacebookManager.instance.isLoggedIn())
                {
                    this.m_FacebookButtonObject.SetActive(false);
                }
                else
                {
                    m_FacebookBtn = this.m_FacebookButtonObject.GetComponent<tk2dUIItem>();
                    m_FacebookBtn.OnClick += onFacebookButtonPress;
                    m_FacebookCoinRewardText = this.m_FacebookButtonObject.GetComponentInChildren<ITextComponent>();
                }
            }

            // Deactivating here keeps Start from running until Construct has supplied the rewards
            // and callbacks and reactivated the object.
            this.gameObject.SetActive(false);
            // Chartboost events are static, so every live instance receives them until OnDestroy
            // unsubscribes.
            Chartboost.didCompleteRewardedVideo += OnChartboostVideoSeen;
            Chartboost.didFailToLoadRewardedVideo += OndidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo += OnDidCloseRewardedVideo;
        }

        // Use this for initialization
        void Start()
        {
            // Re-assigning through the setters writes the stored amounts into the labels once the
            // object is active.
            this.m_RewardedVideoCoinAmount = this.m_RewardedVideoCoinAmountValue;
            this.m_FacebookConnectCoinAmount = this.m_FacebookConnectCoinAmountValue;
        }

        private void OndidFailToLoadRewardedVideo(CBLocation cbLoc, CBImpressionError cbError)
        {
            // A failure is reported to analytics, and alerted below, only when no Chartboost view
            // is on screen.
            if (!Chartboost.isAnyViewVisible())
            {
                AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FREE_COINS_VIDEO_FAILED, new Dictionary<string, string> {
                    { "error", cbError.ToString() }
                });
            }

            switch (cbError)
            {
                // This case returns before stopLoading, so the loading indicator keeps running
                // while the video is still showing.
                case CBImpressionError.ImpressionAlreadyVisible:
                    // ignore, this means video still on
                    return;
                case CBImpressionError.NoAdFound:
                    if (!Chartboost.isAnyViewVisible())
                    {
                        DialogManager.sharedManager().displayAlert(ALERT_NAME, "There are no videos to watch currently, Try again later!", "Ok", GameConfig.data.FIRST_STAGE);
                    }

                    break;
                default:
                    if (!Chartboost.isAnyViewVisible())
                    {
                        DialogManager.sharedManager().displayAlert(ALERT_NAME, "Sorry, Something went wrong, Try again later.", "Ok", GameConfig.data.FIRST_STAGE);
                    }

                    break;
            }

            // Both alert cases reach this line, which clears the loading indicator started by
            // onVideoButtonPress.
            LoadingManager.sharedManager().stopLoading();
        }

        private void OnDidCloseRewardedVideo(CBLocation cbLoc)
        {
            LoadingManager.sharedManager().stopLoading();
        }

        private void OnDidCacheRewardedVideo(CBLocation cbLoc)
        {
        }

        /// <summary>
        /// The reward parameter from Chartboost is not used; the amount passed on is the one given
        /// to Construct.
        /// </summary>
        private void OnChartboostVideoSeen(CBLocation cbLoc, int reward)
        {
            LoadingManager.sharedManager().stopLoading();
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FREE_COINS_VIDEO_SEEN, new Dictionary<string, string> {
                { "coin_reward", m_RewardedVideoCoinAmount.ToString() }
            });

            if (this.onRewardedVideoSeen != null)
            {
                this.onRewardedVideoSeen(this.m_RewardedVideoCoinAmount);
            }
            else
            {
                LogManager.sharedManager.LogError("Chartboost rewarded video seen, but no callback method found!");
            }
        }

        /// <summary>
        /// Example: Create(tag, player, 50, 100, 5, onVideo, onFb) shows 50 and 100 on the buttons;
        /// a finished video then calls onVideo(50), and a Facebook login calls onFb(100, 5).
        /// </summary>
        public static MoreCoinsScreen Create(string resourceRequestTag, Player player, int videoReward, int facebookReward, int facebookConnectPremiumReward, Action<int> onVideoSeen, Action<long, long> onFacebookConnect)
        {
            GameObject screenPrefab = ResourceManager.sharedManager.LoadPrefab("FreeCoinsPromotionScreen", resourceRequestTag);
            GameObject instance = Instantiate(screenPrefab);
            MoreCoinsScreen moreCoinsScreen = instance.GetComponent<MoreCoinsScreen>();
            moreCoinsScreen.Construct(videoReward, facebookReward, facebookConnectPremiumReward, onVideoSeen, onFacebookConnect, player);
            return moreCoinsScreen;
        }

        public void Construct(int videoReward, int facebookReward, int facebookConnectPremiumReward, Action<int> onVideoSeen, Action<long, long> onFacebookConnect, Player player)
        {
            this.m_RewardedVideoCoinAmount = videoReward;
            this.m_FacebookConnectCoinAmount = facebookReward;
            this.m_FacebookConnectPremiumCoinAmount = facebookConnectPremiumReward;
            this.m_Player = player;
            this.onRewardedVideoSeen = onVideoSeen;
            this.onFacebookConnect = onFacebookConnect;
            this.gameObject.SetActive(true);
        }

        void onClose()
        {
            // Handlers are removed before closing, so later taps cannot start a video or a login.
            m_CloseBtn.OnClick -= onClose;

            if (m_VideoBtn != null)
            {
                m_VideoBtn.OnClick -= onVideoButtonPress;
            }

            if (m_FacebookBtn != null)
            {
                m_FacebookBtn.OnClick -= onFacebookButtonPress;
            }

            this.m_Screen.Close();
        }

        private void onFacebookButtonPress()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_PRESSED, new Dictionary<string, string> {
                    { "coin_reward",    m_RewardedVideoCoinAmount.ToString() }
                });

            // The player is passed as IFacebookData; the outcome arrives through
            // onFacebookLoginSuccess or onFacebookLoginFail.
            FacebookManager.instance.login(this.m_Player as IFacebookData, onFacebookLoginSuccess, onFacebookLoginFail);
        }

        private void onVideoButtonPress()
        {
            // The loading indicator is shown with a 60-second limit until a Chartboost callback
            // stops it.
            LoadingManager.sharedManager().startLoading(60f, "Loading Video...");
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FREE_COINS_VIDEO_PRESSED, new Dictionary<string, string> {
                    { "coin_reward",    m_RewardedVideoCoinAmount.ToString() }
                });

            // The video is requested under a named location, and its outcome arrives through the
            // events subscribed in Awake.
            Chartboost.showRewardedVideo(CBLocation.locationFromName("FreeCoinsVideoButton"));
        }

        private void onFacebookLoginSuccess()
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_SUCCESS, new Dictionary<string, string> {
                    { "coin_reward", m_RewardedVideoCoinAmount.ToString() }
                });

            if (this.m_FacebookButtonObject != null)
            {
                // Button visibility follows the actual login state rather than the callback alone,
                // so it hides only when a session exists.
                this.m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());
            }

            if (this.onFacebookConnect != null)
            {
                // The coin and premium amounts go to the caller, which does the granting; with no
                // callback the login still happens but nothing is awarded here.
                this.onFacebookConnect(this.m_FacebookConnectCoinAmount, this.m_FacebookConnectPremiumCoinAmount);
            }
        }

        private void onFacebookLoginFail(IResult result)
        {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_FAILED, new Dictionary<string, string> {
                    { "coin_reward", m_RewardedVideoCoinAmount.ToString() }
                });

            if (this.m_FacebookButtonObject != null)
            {
                this.m_FacebookButtonObject.SetActive(!FacebookManager.instance.isLoggedIn());
            }
        }

        void OnDestroy()
        {
            // Removing the handlers from the static events keeps a destroyed screen from being
            // called for later videos.
            Chartboost.didCompleteRewardedVideo -= OnChartboostVideoSeen;
            Chartboost.didFailToLoadRewardedVideo -= OndidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo -= OnDidCloseRewardedVideo;
        }
    }
}
