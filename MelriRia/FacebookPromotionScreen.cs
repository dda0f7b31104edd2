/*
 * Shows a Facebook connect reward promotion. Construct reads the promotion data as
 * FacebookPromotionData and keeps both coin amounts. It builds the background sprite from the
 * given texture, places the close button and connect hit area from the texture's pixel size, and
 * reports the display. Start attaches onConnect to the connect button. A failed login only reports
 * the failure and leaves the screen open.
 */
namespace MelriRia
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [RequireComponent(typeof(Screen))]
    public class FacebookPromotionScreen : MonoBehaviour, IPromotionScreen
    {
        private Screen myScreen;
        public GameObject backgroundObject;
        public tk2dUIItem button;
        public GameObject closeButtonObject;
        public GameObject closeColliderObject;
        const string EMAIL_PERMISSION = "email";
        private Player m_Player;
        private IFacebookData facebookData;
        private long coinsAmount;
        private long premiumCoinsAmount;
        /// <summary>
        /// Receives coins, then premium coins; it must be set before a successful login for the
        /// prefs sync, login report and reward to happen.
        /// </summary>
        public Action<long, long> onFacebookConnectDone;

        void Start()
        {
            myScreen = GetComponent<Screen>();
            button.OnClick += onConnect;
        }

        public void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player)
        {
            var data = promotionData as FacebookPromotionData;
            coinsAmount = data.coins;
            premiumCoinsAmount = data.Premiumcoins;
            facebookData = player;
            m_Player = player;
            var background = backgroundObject.GetComponent<SpriteRenderer>();
            background.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
            // With an 800x600 texture and the background at the origin, basePostion is (400,300)
            // and the close button lands at (360,260,-5).
            Vector3 basePostion = (background.transform.localPosition + new Vector3(backgroundImage.width / 2, backgroundImage.height / 2));
            closeButtonObject.transform.localPosition = new Vector3(basePostion.x - 40, basePostion.y - 40, -5);
            var closeItem = closeButtonObject.GetComponent<tk2dUIItem>();
            closeItem.OnClick += () => {onClose();};
            // The close button is only hidden; the full-screen close collider stays active either
            // way.
            if (!data.showCloseButton)
            {
                closeButtonObject.SetActive(false);
            }
            var closeColliderItem = closeColliderObject.GetComponent<tk2dUIItem>();
            closeColliderItem.OnClick += () => {onClose();};
            // With a 600-high texture centred at the origin, the bottom is y=-300 and the button
            // sits at y=-250. Its collider is the full width and one sixth of the height, 800x100.
            Vector3 botton = background.transform.position - new Vector3(0, backgroundImage.height * 0.5f);
            Vector3 buttonPosition = botton + new Vector3(0, (backgroundImage.height / 6) * 0.5f);
            button.gameObject.transform.position = buttonPosition;
            button.gameObject.GetComponent<BoxCollider>().size = new Vector3(backgroundImage.width, backgroundImage.height / 6, 0.01f);

            var attributes = new System.Collections.Generic.Dictionary<string, string>
            {
                { "coin_reward", coinsAmount.ToString()}
            };
            // The premium attribute is reported only for a positive amount.
            if (premiumCoinsAmount > 0)
            {
                attributes.Add("premium_coins_reward", premiumCoinsAmount.ToString());
            }
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_CONNECT_REWARD_PROMOTION_DISPLAYED", attributes);
        }

        public void Close()
        {
            myScreen.Close();
        }

        void onConnect()
        {
            var parameters = new Dictionary<string, string>
            {
                {"placement", "promotion"}
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_PRESSED, parameters);
            var permissions = new List<string>();
            permissions.Add(FacebookPromotionScreen.EMAIL_PERMISSION);
            permissions.Add("user_friends");
            // Failure only reports; the screen stays open for another attempt or a close.
            FacebookManager.instance.login(facebookData, permissions, onFacebookLoginSuccess, (result) =>
            {
                parameters = new Dictionary<string, string>
                {
                    { "placement", "promotion"}
                };
                AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_FAILED, parameters);
            }, true);
        }

        /// <summary>
        /// Closes even when no callback is set, but then skips the prefs sync and login report.
        /// </summary>
        void onFacebookLoginSuccess()
        {
            if (onFacebookConnectDone != null)
            {
                AppEnvironment.instance.syncPlayerPrefs();
                FacebookManager.instance.reportFBLogin(m_Player, "promotion");
                onFacebookConnectDone(coinsAmount, premiumCoinsAmount);
            }
            Close();
        }

        void onClose()
        {
            Close();
        }
    }
}
