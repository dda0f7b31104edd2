/*
 * Shows a coin store with one button per coin pack and buys a pack in a single tap. Create loads
 * and instantiates the prefab under a parent, then fills in the packs, background and coin images
 * before Start runs. Start binds each button to its pack. A purchase goes through the billing
 * manager, plays a sound, remembers where the tapped button was, and hands the matching pack and
 * receipt to onStorePurchase. The caller must assign onStorePurchase and onCoinStoreClosed before
 * a purchase or close happens.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia {
    [RequireComponent(typeof(Screen))]
    public class OneClickCoinStoreScreen : MonoBehaviour, ICoinStoreScreen {

        public tk2dUIItem closeButton;
        public tk2dUIItem[] coinPackButtons;

        public List<CoinPackData> coinPacks;
        public SpriteRenderer background;
        private Texture2D coinTexture;

        private Screen screen;

        /// <summary>
        /// Holds the world position of the last tapped pack button, exposed through
        /// PurchasedItemPosition.
        /// </summary>
        private Vector3 m_purchasedItemPosition;
        public Vector3 PurchasedItemPosition { get { return m_purchasedItemPosition; } }

        private string resourceRequestTag = string.Empty;
        public static OneClickCoinStoreScreen Create(string resourceRequestTag, GameObject parent, Texture2D backgroundTexture, Texture2D coinTexture) {

            AnalyticsManager.sharedManager().reportEvent("Opened One Click Coin Store");

            GameObject oneClickCoinStore =  ResourceManager.sharedManager.LoadPrefab("OneClickCoinStoreScreen", resourceRequestTag); 
            GameObject instantiatedCoinStore = GameObject.Instantiate(oneClickCoinStore) as GameObject;
            OneClickCoinStoreScreen script = instantiatedCoinStore.GetComponent<OneClickCoinStoreScreen>();
            script.coinPacks = CoinStoreManager.instance.getCoinPacks();
            instantiatedCoinStore.transform.parent = parent.transform;

            script.resourceRequestTag = resourceRequestTag;
            if (backgroundTexture != null) {
                script.background.sprite = UnityEngine.Sprite.Create(backgroundTexture, new UnityEngine.Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f), 1);
            }

            script.coinTexture = coinTexture;

            // Runs here rather than in Start, so the images are set as soon as Create returns.
            script.setCoinImages();

            return script;
        }


        public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }

        public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }

        /// <summary>
        /// Assigned only in Start, so it holds the enum's default value until the first frame.
        /// </summary>
        public CoinStoreType type { get; private set; }

        void Start() {
            type = CoinStoreType.ONE_CLICK_COIN_STORE;
            screen = GetComponent<Screen>();
            closeButton.OnClick += onClose;


            // Buttons are paired with packs by index. coinPackButtons needs at least as many
            // entries as coinPacks, and any extra buttons stay unbound.
            for (int i = 0; i < coinPacks.Count; i++) {
                tk2dUIItem button = coinPackButtons[i];
                OneClickCoinPackButton script = button.GetComponent<OneClickCoinPackButton>();

                CoinPackData pack = coinPacks[i];

                script.setCoinPackID(pack.coinPackTag);

                // The button shows the pack's totalDiamonds. A formatted value of "0" is shown as
                // empty text by the button.
                string diamondsStr = Tools.getNumericFormatString(pack.totalDiamonds);
                script.setDisplay(diamondsStr);


       
                button.OnClickUIItem += onBuy;
            }

        }

        private void setCoinImages() {
            for (int i = 0; i < coinPacks.Count; i++) {
                tk2dUIItem button = coinPackButtons[i];
                OneClickCoinPackButton script = button.GetComponent<OneClickCoinPackButton>();
            
                script.setImage(coinTexture);
            }
        }

        private void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition) {

            // List.Find returns null when no pack has this tag, and that null is passed on to
            // onStorePurchase as is.
            CoinPackData packPurchased = coinPacks.Find( delegate(CoinPackData pack) {
                return pack.coinPackTag == purchasedItemID;
            });
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(packPurchased);
        
            onStorePurchase(packPurchased, reciept);
        }

        private void onItemPurchased(IPurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition) {

            CoinPackData packPurchased = coinPacks.Find(delegate (CoinPackData pack) {
                return pack.coinPackTag == purchasedItem.Id;
            });
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(packPurchased);

            onStorePurchase(packPurchased, reciept);
        }

        /// <summary>
        /// The purchase runs asynchronously. Only the billing success callback plays the sound and
        /// reports the pack, and the button's position is read when that callback runs.
        /// </summary>
        private void onBuy(tk2dUIItem sender) {
            var script = sender.GetComponent<OneClickCoinPackButton>();

            BillingManager.sharedManager().Buy(script.coinPackID, delegate (IPurchasableItem purchasedItem, string reciept) {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", resourceRequestTag));
                onItemPurchased(purchasedItem, reciept, sender.transform.position);
            });

            // This event is reported when buy is pressed, before the purchase result is known.
            AnalyticsManager.sharedManager().reportEvent("Buy Pressed From One Click Coin Store", new Dictionary<string, string> { 
                { "packID" , script.coinPackID }
            });
        }

        /// <summary>
        /// The screen is closed first and then onCoinStoreClosed is invoked.
        /// </summary>
        private void onClose() {
            screen.Close();
            onCoinStoreClosed();
        }

        void OnDestroy() {
            // Dropping the callback on destroy releases the caller's delegate held by this screen.
            onCoinStoreClosed = null;
        }


        public GameObject getCoinstoreScreenObject() {
            return gameObject;
        }

    }
}
