/*
 * Shows a single coin pack promotion built from SinglePackDealData. Construct lays out the
 * background, close button, buy button and texts from the image size. It can start a countdown
 * timer and can show how many packs are left. Start only binds the buy button, so Construct has to
 * supply coinPack before a tap. A successful purchase closes the screen and then passes the pack,
 * receipt and sale id to onPurchase, which must be assigned.
 */
using System;
using UnityEngine;

namespace MelriRia {
    [RequireComponent(typeof(Screen))]
    public class SinglePackScreen : MonoBehaviour, IPromotionScreen, IBackButtonListener {

        public GameObject backgroundObject;
        public tk2dUIItem button;

        public GameObject closeButtonObject;
        public GameObject closeColliderObject;

    
        public TMPro.TextMeshPro timeLeftForPackText;
        public TMPro.TextMeshPro numberOfPacksLeftText;
        public TMPro.TextMeshPro coinsNumberText;
        public TMPro.TextMeshPro coinsPriceText;

        private Screen myScreen;
        private Timer endDateTimer;
        private CoinPackData coinPack;

        private string saleId;
        public Action<CoinPackData, string, string> onPurchase;
        private double timeLeftForPack;
        private int numberOfPacksLeft;

        bool displayEndDate = false;
        bool displayNumberOfPacksLeft = false;
        /// <summary>
        /// Defaults to true, and Construct replaces it from the deal data.
        /// </summary>
        bool displayCoinNumberText = true;

        public void onBackButtonPress() {
            Close();
        }

        // Use this for initialization
        void Start() {
            myScreen = GetComponent<Screen>();
            button.OnClick += new System.Action(OnBuy);
        }

        /// <summary>
        /// Truncates to whole seconds and splits them up. For example, 3725 gives 1 hour, 2 minutes
        /// and 5 seconds. Hours are not wrapped at 24.
        /// </summary>
        public TimeFormat getTimeLeft(float timeLeftInSeconds) {
            TimeFormat timeElapsed = new TimeFormat() {
                hours = (int)timeLeftInSeconds / 3600,
                minutes = ((int)timeLeftInSeconds % 3600) / 60,
                seconds = ((int)timeLeftInSeconds % 3600) % 60
            };
            return timeElapsed;
        }

        private void updateTime(Timer timer) {

            float timeLeft = timer.leftTime;

            // Clamped so a timer that has run past zero still shows 00:00:00.
            if (timeLeft < 0) {
                timeLeft = 0;
            }

            TimeFormat timeElapsed = getTimeLeft(timeLeft);

            // The D2 format pads each part to two digits, as in "01:02:05".
            string time = timeElapsed.hours.ToString("D2") + ":" + timeElapsed.minutes.ToString("D2") + ":" + timeElapsed.seconds.ToString("D2");

            timeLeftForPackText.text = time;
        }

        private void endPackDateTimeReached(Timer timer) {

      

            // When the countdown ends, the timer text is hidden.
            timeLeftForPackText.gameObject.SetActive(false);
        }

        public void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player = null) {
            SinglePackDealData singlePackDealData = promotionData as SinglePackDealData;

            coinPack = singlePackDealData.coinPack;
            saleId = singlePackDealData.saleId;
            displayCoinNumberText = singlePackDealData.DisplayCoinsNumber;

            timeLeftForPack = singlePackDealData.TimeLeftForPack;

            // A deal that has already expired starts the timer at zero.
            if (timeLeftForPack < 0) {
                timeLeftForPack = 0;
            }

            numberOfPacksLeft = singlePackDealData.NumberOfPacksLeft;

            displayEndDate = singlePackDealData.DisplayTimeLeftForPack;

            displayNumberOfPacksLeft = singlePackDealData.DisplayNumberOfPacksLeft;


            if (displayEndDate) {
                timeLeftForPackText.gameObject.SetActive(true);
                endDateTimer = Timer.Create(this);
                endDateTimer.StartTimer((float)timeLeftForPack);
                // Called once right away so the text is correct before the first per-second tick.
                updateTime(endDateTimer);
                endDateTimer.OnSecondUpdate = updateTime;
                endDateTimer.OnFinish = endPackDateTimeReached;
            }

            if (displayNumberOfPacksLeft) {
                numberOfPacksLeftText.text = numberOfPacksLeft.ToString();
                numberOfPacksLeftText.gameObject.SetActive(true);
            }

            //image initializing
            SpriteRenderer spriteRenderer = backgroundObject.GetComponent<SpriteRenderer>();
            // Pixels-per-unit is 1, so the texture's pixel sizes below can be used directly as
            // local distances.
            spriteRenderer.sprite = UnityEngine.Sprite.Create(backgroundImage, new UnityEngine.Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f), 1);

            // Half the width and height are added to the sprite's centre. Integer division drops
            // any odd pixel.
            Vector3 upperRightCorner = spriteRenderer.transform.localPosition + new Vector3(backgroundImage.width / 2, backgroundImage.height /2);

            // The close button is inset 40 units from the corner and given z -5.
            closeButtonObject.transform.localPosition = new Vector3(upperRightCorner.x - 40, upperRightCorner.y - 40, -5);

            tk2dUIItem useButton = closeButtonObject.GetComponent<tk2dUIItem>();
        
            useButton.OnClick += delegate () {
                Close();
            };

            // The close button is wired even when hidden, so it works if it is shown again later.
            if (!singlePackDealData.showCloseButton) {
                closeButtonObject.SetActive(false);
            }

            //collider for close package
            tk2dUIItem closeButton = closeColliderObject.GetComponent<tk2dUIItem>();

            closeButton.OnClick += delegate () {
                Close();
            };

            //buy button initializing
            Vector3 bottomLeftCorner = spriteRenderer.transform.position - new Vector3(0, backgroundImage.height * 0.5f);
            // The buy area is a strip as wide as the image and height / 6 tall, centred height /
            // 12 above the bottom edge. For example, a 600-high image gives a 100-high strip
            // centred 50 above the bottom.
            Vector3 buyButtonPosition = bottomLeftCorner + new Vector3(0, backgroundImage.height / 6 * 0.5f);
            button.gameObject.transform.position = buyButtonPosition;
            button.gameObject.GetComponent<BoxCollider>().size = new Vector3(backgroundImage.width, backgroundImage.height / 6, 0.01f);

            //coins number and dollars text
            if (coinsNumberText != null && displayCoinNumberText) {
                coinsNumberText.text = Tools.getNumericFormatString(coinPack.coins);
                coinsPriceText.text = Tools.getPriceString(coinPack.dollars);
            } else if (displayCoinNumberText == false) {
                if (coinsNumberText != null) {
                    coinsNumberText.gameObject.SetActive(false);
                }

                if (coinsPriceText != null) {
                    coinsPriceText.gameObject.SetActive(false);
                }
            }

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("SINGLEPACK_PROMOTION_SHOWN", new System.Collections.Generic.Dictionary<string, string> {
                { "salid", saleId },
                { "placement", placement }
            });
        }

        private void OnBuy() {

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("SINGLEPACK_PROMOTION_CLICKED",
                new System.Collections.Generic.Dictionary<string, string> { { "salid", saleId } });

            // Close runs before onPurchase, so the handler is invoked after the screen has begun
            // closing.
            BillingManager.sharedManager().Buy(coinPack.coinPackTag, (IPurchasableItem purchasedItem, string reciept) => {
                Close();
                onPurchase(coinPack, reciept, saleId);
            });
        }

        public void Close() {
            myScreen.Close();
        }

        /// <summary>
        /// Used by getTimeLeft for the hours, minutes and seconds of a countdown.
        /// </summary>
        public struct TimeFormat {
            public int hours;
            public int minutes;
            public int seconds;
        }
    }
}
