/*
 * Runs the regular coin store screen. Create reports an analytics event, instantiates the prefab,
 * fills in the coin packs and the default pack from CoinStoreManager, and parents the object
 * before Start runs. Start binds each pack to the button at the same index, selects the default
 * pack (or the first pack), and fills each button's texts. Tapping a pack makes it the only
 * selected one and records its position. Buy sends the selected ID to BillingManager; on success,
 * the callback plays a sound, looks up the pack and hands it to onStorePurchase. Closing closes
 * the Screen and then calls onCoinStoreClosed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class CoinStoreScreen :MonoBehaviour, ICoinStoreScreen
    {

        public tk2dUIItem closeButton;
        public tk2dUIItem buyButton;
        public tk2dUIItem[] coinPackButtons; //must be in the same index as the CoinPackData game objects in the store.
        public List<CoinPackData> coinPacks;
        /// <summary>
        /// Assigned by the owner; onStorePurchase is called after a successful purchase and
        /// onCoinStoreClosed after close.
        /// </summary>
        public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
        public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }
        public CoinStoreType type { get; private set; }
        /// <summary>
        /// Holds the world position of the pack button last tapped before the purchase; if no pack
        /// was tapped it stays at Vector3.zero.
        /// </summary>
        public Vector3 PurchasedItemPosition { get { return m_purchasedItemPosition; } }

        Screen screen;
        Vector3 m_purchasedItemPosition;

        Vector3 m_SelectedPackPosition;

        string selectedPackID;

        string defaultCoinPack = string.Empty;
        string resourceRequestTag = string.Empty;
        
        /// <summary>
        /// The fields set here are already in place when Start runs, because Start comes after
        /// instantiation and before the first frame update.
        /// </summary>
        public static CoinStoreScreen Create(string resourceRequestTag, GameObject parent)
        {
            AnalyticsManager.sharedManager().reportEvent("Opened Regular Coin Store", null);
            GameObject storePrefab = ResourceManager.sharedManager.LoadPrefab("CoinStoreScreen", resourceRequestTag);

            GameObject storeObj = GameObject.Instantiate(storePrefab) as GameObject;
            CoinStoreScreen storeScreen = storeObj.GetComponent<CoinStoreScreen>();
            storeScreen.coinPacks = CoinStoreManager.instance.getCoinPacks();
            storeScreen.defaultCoinPack = CoinStoreManager.instance.getDefaultCoinPack();
            storeObj.transform.parent = parent.transform;
            storeScreen.resourceRequestTag = resourceRequestTag;
            return storeScreen;
        }

        void Start()
        {
            type = CoinStoreType.REGULAR_COIN_STORE;
            buyButton.OnClickUIItem += onBuy;
            screen = GetComponent<Screen>();
            closeButton.OnClick += onClose;
            
            
            // The default pack only counts if it begins with "coinpack" and is a suffix of some
            // pack tag; otherwise the first pack is selected.
            bool isDefaultCoinPackSelected = isValidCoinPack(defaultCoinPack);
            // Indexes coinPackButtons by pack index, so the button array must be at least as long
            // as coinPacks.
            for (int i = 0; i < coinPacks.Count; ++i)
            {
                tk2dUIItem coinPackButtonItem= coinPackButtons[i];
                CoinPackButton buttonItem = coinPackButtonItem.GetComponent<CoinPackButton>();
                CoinPackData coinPack = coinPacks[i];
                buttonItem.setCoinPackID(coinPack.coinPackTag);
                if (isDefaultCoinPackSelected)
                {
                    // Matching is by suffix, so every pack whose tag ends with the default gets
                    // marked selected, and the last such pack wins selectedPackID.
                    if (coinPack.coinPackTag.EndsWith(defaultCoinPack))
                    {
                        selectedPackID = coinPack.coinPackTag;
                        buttonItem.setIsSelected(true);
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        selectedPackID = coinPack.coinPackTag;
                        buttonItem.setIsSelected(true);
                    }
                }
                string totalCoinsString = Tools.getNumericFormatString(coinPack.totalCoins);
                string price = "$" + coinPack.dollars;
                long coinsAmount = coinPack.coins;
                // Bonus percentage: with coins 1000 and totalCoins 1250, (1250 - 1000) / 1000 *
                // 100 = 25, shown as "25%". The float cast avoids integer division.
                int coinDiffrenceInPrecentage = Mathf.RoundToInt((((float)coinPack.totalCoins) - coinsAmount) / coinsAmount * 100);
                string coinsString = Tools.getNumericFormatString(coinsAmount);
                buttonItem.setDisplay(coinsString, coinDiffrenceInPrecentage + "%", totalCoinsString, price);
                coinPackButtonItem.OnClickUIItem += onSelect;
            }
        }
        /// <summary>
        /// Finds the pack whose tag equals the ID; List.Find yields null when no pack matches.
        /// </summary>
        private void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition)
        {
            CoinPackData purchasedpack = coinPacks.Find(pack => pack.coinPackTag == purchasedItemID);
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(purchasedpack);
            this.onStorePurchase(purchasedpack, reciept);
        }

        /// <summary>
        /// This is the overload the Buy callback uses; it matches on purchasedItem.Id.
        /// </summary>
        private void onItemPurchased(IPurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
        {
            CoinPackData purchasedpack = coinPacks.Find(pack => pack.coinPackTag == purchasedItem.Id);
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(purchasedpack);
            this.onStorePurchase(purchasedpack, reciept);
        }


        /// <summary>
        /// Clears every button and then selects the sender, so every entry in coinPackButtons needs
        /// a CoinPackButton component.
        /// </summary>
        void onSelect(tk2dUIItem sender)
        {
            foreach (tk2dUIItem coinPackButtonItem in coinPackButtons)
            {
                CoinPackButton buttonItem = coinPackButtonItem.GetComponent<CoinPackButton>();      
                buttonItem.setIsSelected(false);
            }
            CoinPackButton button = sender.GetComponent<CoinPackButton>();
            button.setIsSelected(true);
            selectedPackID = button.coinPackID;
            m_SelectedPackPosition = sender.transform.position;
        }

        void onBuy(tk2dUIItem sender) 
        {

            // The callback runs only when BillingManager reports a purchase; the analytics event
            // below is sent as soon as Buy returns, whatever the outcome.
            BillingManager.sharedManager().Buy(selectedPackID, (purchasedItem, reciept) =>
            {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", resourceRequestTag), null);
                this.onItemPurchased(purchasedItem, reciept, m_SelectedPackPosition);
            });

            Dictionary<string, string> eventProperties = new Dictionary<string, string>
            {
                { "packID", selectedPackID}
            };
            AnalyticsManager.sharedManager().reportEvent("Buy Pressed From Regular Store", eventProperties);
        }

        /// <summary>
        /// For example, "coinpack2" is valid if some tag such as "store.coinpack2" ends with it.
        /// </summary>
        private bool isValidCoinPack (string coinPack)
        {
            if (coinPack == null || !coinPack.StartsWith("coinpack"))
                return false;
            foreach (CoinPackData pack in coinPacks)
            {
                if (pack.coinPackTag.EndsWith(coinPack))
                {
                    return true;
                }
            }
            return false;
        }

        void onClose()
        {
            this.screen.Close();
            this.onCoinStoreClosed();
        }

        void OnDestroy()
        {
            // Drops the close callback so the destroyed screen no longer references its owner's
            // handler.
            this.onCoinStoreClosed = null;
        }

        public GameObject getCoinstoreScreenObject()
        {
            return this.gameObject;
        }
    }
	
}
