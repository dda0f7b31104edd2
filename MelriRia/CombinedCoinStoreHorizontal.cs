/*
 * Drives the horizontal-offers tab of the combined store. The parent calls Construct before Start;
 * it loads the packs and the default pack, keeps displayOptions, swaps the background and selector
 * sprites, and subscribes to the screen's slide-in. Start binds packs to buttons by index up to
 * the shorter of the two lists. It hides the coin texts of SURPRISE packs, applies any
 * display-property sprite, moves the selector to the default or first pack, fills in prices and
 * coin texts (discount variants included), and records whether any pack is discounted. After each
 * slide-in or tab click, the discount badge fades in and the discounted buttons animate their
 * counters. A purchase starts from the buy button, or straight from a tap when oneClickPurchase is
 * set, and is forwarded to onStorePurchase with a position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class CombinedCoinStoreHorizontal : MonoBehaviour, ICoinStoreScreen
    {
        public tk2dUIItem buyButton;
        public tk2dUIItem[] coinPackButtons; //must be in the same index as the CoinPackData game objects in the store.
        public List<CoinPackData> coinPacks;
        public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
        public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }
        public CoinStoreType type { get; private set; }
        public Vector3 PurchasedItemPosition { get { return m_purchasedItemPosition; } }

        /// <summary>
        /// Normalized pivot for display-property sprites: x 0 is the left edge and y 0.5 is the
        /// vertical center.
        /// </summary>
        public Vector2 DisplayOptionsPivotPoint = new Vector2(0f, 0.5f);

        public SpriteRenderer background;
        public SpriteRenderer selector;
        public GameObject discountObject;
        /// <summary>
        /// Set at the end of Start and read by onScreenAnimationFinish to decide whether to show
        /// the discount badge.
        /// </summary>
        private bool m_ShouldDisplayDiscount = false;
        private Screen m_Screen;
        /// <summary>
        /// Zero means no pack has been tapped; InitiatePurchase then falls back to the selected
        /// pack's button position.
        /// </summary>
        Vector3 m_SelectedPackPosition = Vector3.zero;
        Vector3 m_purchasedItemPosition;
        private Dictionary<string, Texture2D> displayOptions;
        /// <summary>
        /// When true, tapping a pack buys it immediately instead of waiting for the buy button.
        /// </summary>
        public bool oneClickPurchase;

        string selectedPackID;

        string defaultCoinPack = string.Empty;
        string resourceRequestTag = string.Empty;

        public bool UsePriceAmountFractionFormating = true;

        /// <summary>
        /// Called by CombinedCoinStore.Construct right after instantiation, so coinPacks and
        /// displayOptions are ready by the time Start runs.
        /// </summary>
        public void Construct(string resourceRequestTag, Texture2D backgroundTexture, Texture2D selectorTexture, Dictionary<string, Texture2D> displayOptions, Screen screen)
        {
            coinPacks = CoinStoreManager.instance.getCoinPacks();
            defaultCoinPack = CoinStoreManager.instance.getDefaultCoinPack();
            this.resourceRequestTag = resourceRequestTag;
            this.displayOptions = displayOptions;
            // The sprites are replaced only when both textures are present; both get a centered
            // pivot.
            if (backgroundTexture != null && selectorTexture != null)
            {
                background.sprite = Sprite.Create(backgroundTexture, new Rect(0, 0, backgroundTexture.width, backgroundTexture.height), new Vector2(0.5f, 0.5f));
                selector.sprite = Sprite.Create(selectorTexture, new Rect(0, 0, selectorTexture.width, selectorTexture.height), new Vector2(0.5f, 0.5f));
            }
            m_Screen = screen;
            // Because of this subscription, the discount animation plays again after every
            // slide-in.
            m_Screen.onFinishSlideIn += onScreenAnimationFinish;
        }

        /// <summary>
        /// On a tab switch, refreshes the button texts and then replays the discount animations.
        /// </summary>
        public void onTabClick()
        {
            updateCoinPackDisplays();
            onScreenAnimationFinish();
        }

        void onScreenAnimationFinish()
        {
            // The badge starts transparent and fades to white over 0.25 s; then its material's
            // "_ScrollTexColor" is tweened to clear over 0.75 s.
            if (m_ShouldDisplayDiscount && discountObject != null)
            {
                discountObject.SetActive(true);
                GoTweenChain colorTween = new GoTweenChain();
                discountObject.GetComponent<SpriteRenderer>().color = Color.clear;
                colorTween.append(Go.to(discountObject.GetComponent<SpriteRenderer>(), 0.25f, new GoTweenConfig().colorProp("color", Color.white)));
                colorTween.append(Go.to(discountObject.GetComponent<Renderer>(), 0.75f, new GoTweenConfig().materialColor(Color.clear, "_ScrollTexColor")));
                colorTween.play();
            }
            for (int i = 0; i < coinPacks.Count; ++i)
            {
                if (i >= coinPackButtons.Length)
                    break;

                CoinPackData coinPack = coinPacks[i];
                if (coinPack.coinDiscountPercent != 0)
                {
                    tk2dUIItem coinPackButtonItem = coinPackButtons[i];
                    HorizontalCoinPackButton buttonItem = coinPackButtonItem.GetComponent<HorizontalCoinPackButton>();
                    // Unity does not start a coroutine on an inactive object, so both this store
                    // and the button must be active.
                    if (gameObject.activeSelf && buttonItem.gameObject.activeSelf)
                    {
                        // Buttons with a previous-total text run the discount transition; the
                        // others animate the total coin amount.
                        if (buttonItem.previousTotalCoinsTextObj != null)
                        {
                            //show discounts
                            buttonItem.StartCoroutine(buttonItem.showDiscountTransitionAnimation());
                        }
                        else
                        {
                            string totalCoinsString = Tools.getNumericFormatString(coinPack.totalCoins);

                            buttonItem.StartCoroutine(buttonItem.updateCoinAmountAnimation(buttonItem.totalCoinsTextObj, totalCoinsString));
                        }
                        if (buttonItem.freeCoinsTextObj != null)
                        {
                            string freeCoinsString = Tools.getNumericFormatString(coinPack.discountFreeCoins);
                            buttonItem.StartCoroutine(buttonItem.updateCoinAmountAnimation(buttonItem.freeCoinsTextObj, freeCoinsString));
                        }
                    }
                }
            }
        }

        void Start()
        {
            type = CoinStoreType.HORIZONTAL_OFFERS_COIN_STORE;
            buyButton.OnClickUIItem += onBuy;


            bool isDefaultCoinPackSelected = isValidCoinPack(defaultCoinPack);
            bool shouldDisplayDiscount = false;

            for (int i = 0; i < coinPacks.Count; ++i)
            {
                // Stops at the shorter of coinPacks and coinPackButtons, so packs beyond the
                // button count get no button.
                if (i >= coinPackButtons.Length)
                    break;

                tk2dUIItem coinPackButtonItem = coinPackButtons[i];
                HorizontalCoinPackButton buttonItem = coinPackButtonItem.GetComponent<HorizontalCoinPackButton>();
                CoinPackData coinPack = coinPacks[i];
                buttonItem.setCoinPackID(coinPack.coinPackTag);
                // SURPRISE packs hide both the free and the total coin texts.
                if (coinPack.DisplayProperties.Contains("SURPRISE"))
                {
                    buttonItem.freeCoinsTextObj.SetActive(false);
                    buttonItem.totalCoinsTextObj.SetActive(false);
                }
                // The first display property that has a texture in displayOptions decides the
                // sprite.
                Sprite displayOption = getSpriteForDisplayProperties(coinPack.DisplayProperties);
                if (displayOption != null)
                {
                    buttonItem.setDisplayOptionSprite(displayOption);
                }

                if (isDefaultCoinPackSelected)
                {
                    if (coinPack.coinPackTag.EndsWith(defaultCoinPack))
                    {
                        selectedPackID = coinPack.coinPackTag;
                        setSelected(buttonItem);
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        selectedPackID = coinPack.coinPackTag;
                        setSelected(buttonItem);
                    }
                }
                string totalCoinsString = Tools.getNumericFormatString(coinPack.totalCoins);
                string freeCoinsString = Tools.getNumericFormatString(coinPack.freeCoins);
                string price = "$" + coinPack.dollars;


                if (UsePriceAmountFractionFormating)
                {
                    // Example: dollars 4.99 becomes "4" and "99", shown as "$4<sup>99</sup>".
                    string[] dollarsFraction = coinPack.dollars.ToString().Split('.');
                    price = "$" + dollarsFraction[0] + "<sup>" + dollarsFraction[1] + "</sup>";
                }

                string coinsString = Tools.getNumericFormatString(coinPack.coins);

                coinPackButtonItem.OnClickUIItem += onSelect;
                // For discounted packs, the third display field shows the pre-discount amount
                // instead of the total, and the flag turns on the badge animation.
                if (coinPack.coinDiscountPercent != 0)
                {
                    string coinsBeforeDiscountString = Tools.getNumericFormatString(coinPack.coinsBeforeDiscount);
                    if (buttonItem.discountTotalCoinsTextObj != null)
                    {
                        buttonItem.ShowDiscount(coinsBeforeDiscountString, totalCoinsString);
                    }

                    buttonItem.setDisplay(coinsString, freeCoinsString, coinsBeforeDiscountString, price);
                    shouldDisplayDiscount = true;
                }
                else
                {
                    buttonItem.setDisplay(coinsString, freeCoinsString, totalCoinsString, price);
                }
            }

            m_ShouldDisplayDiscount = shouldDisplayDiscount;
        }

        /// <summary>
        /// Repeats Start's text formatting without selection, SURPRISE hiding, sprites or click
        /// subscriptions, so calling it on every tab click adds no duplicate handlers.
        /// </summary>
        private void updateCoinPackDisplays()
        {
            for (int i = 0; i < coinPacks.Count; ++i)
            {
                if (i >= coinPackButtons.Length)
                    break;

                tk2dUIItem coinPackButtonItem = coinPackButtons[i];
                HorizontalCoinPackButton buttonItem = coinPackButtonItem.GetComponent<HorizontalCoinPackButton>();
                CoinPackData coinPack = coinPacks[i];
                string freeCoinsString = Tools.getNumericFormatString(coinPack.freeCoins);
                string coinsString = Tools.getNumericFormatString(coinPack.coins);
                string price = "$" + coinPack.dollars;
                string totalCoinsString = Tools.getNumericFormatString(coinPack.totalCoins);
                if (UsePriceAmountFractionFormating)
                {
                    string[] dollarsFraction = coinPack.dollars.ToString().Split('.');
                    price = "$" + dollarsFraction[0] + "<sup>" + dollarsFraction[1] + "</sup>";

                }
                if (coinPack.coinDiscountPercent != 0)
                {
                    string coinsBeforeDiscountString = Tools.getNumericFormatString(coinPack.coinsBeforeDiscount);
                    if (buttonItem.discountTotalCoinsTextObj != null)
                    {
                        buttonItem.ShowDiscount(coinsBeforeDiscountString, totalCoinsString);
                    }
                    buttonItem.setDisplay(coinsString, freeCoinsString, coinsBeforeDiscountString, price);
                }
                else
                {
                    buttonItem.setDisplay(coinsString, freeCoinsString, totalCoinsString, price);
                }

            }
        }

        /// <summary>
        /// Creates a new Sprite on every call; returns null when no property has a texture.
        /// </summary>
        private Sprite getSpriteForDisplayProperties(List<string> displayProperties)
        {
            foreach (string displayProperty in displayProperties)
            {
                if (displayOptions.ContainsKey(displayProperty))
                {
                    Texture2D displayOptionTexture2d = displayOptions[displayProperty];
                    return Sprite.Create(displayOptions[displayProperty], new Rect(0, 0, displayOptionTexture2d.width, displayOptionTexture2d.height), DisplayOptionsPivotPoint);
                }
            }
            return null;
        }

        private void onItemPurchased(string purchasedItemID, string reciept, Vector3 purchasedItemPosition)
        {
            CoinPackData purchasedpack = coinPacks.Find(pack => pack.coinPackTag == purchasedItemID);
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(purchasedpack);
            this.onStorePurchase(purchasedpack, reciept);
        }
        private void onItemPurchased(IPurchasableItem purchasedItem, string reciept, Vector3 purchasedItemPosition)
        {
            CoinPackData purchasedpack = coinPacks.Find(pack => pack.coinPackTag == purchasedItem.Id);
            m_purchasedItemPosition = purchasedItemPosition;
            LogManager.sharedManager.Log(purchasedpack);
            this.onStorePurchase(purchasedpack, reciept);
        }

        /// <summary>
        /// Moves the selector to the tapped button and records it; with oneClickPurchase set, the
        /// purchase starts at once.
        /// </summary>
        void onSelect(tk2dUIItem sender)
        {
            HorizontalCoinPackButton button = sender.GetComponent<HorizontalCoinPackButton>();
            setSelected(button);
            selectedPackID = button.coinPackID;
            m_SelectedPackPosition = sender.transform.position;
            if (oneClickPurchase)
            {
                InitiatePurchase();
            }
        }

        void onBuy(tk2dUIItem sender)
        {
            InitiatePurchase();
        }

        /// <summary>
        /// The analytics events are sent right after Buy is called, whether or not the purchase
        /// succeeds; the callback only runs on a reported purchase.
        /// </summary>
        private void InitiatePurchase()
        {
            BillingManager.sharedManager().Buy(selectedPackID, (purchasedItem, reciept) =>
            {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", resourceRequestTag), null);
                // If the default selection was never tapped, this uses the selected pack's button
                // position.
                if (m_SelectedPackPosition == Vector3.zero)
                {
                    m_SelectedPackPosition = getDefaultPurchaseItemPosition();
                }

                this.onItemPurchased(purchasedItem, reciept, m_SelectedPackPosition);
            });

            Dictionary<string, string> eventProperties = new Dictionary<string, string>
            {
                { "packID", selectedPackID},
                { "source", "combinedStoreHorizontal"}
            };
            AnalyticsManager.sharedManager().reportEvent("Buy Pressed From Horizontal Offers Store", eventProperties);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("COIN_STORE_BUY_PRESS", eventProperties);
        }


        private bool isValidCoinPack(string coinPack)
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

        /// <summary>
        /// Selection is shown only by moving the single selector sprite; the buttons themselves are
        /// not toggled.
        /// </summary>
        void setSelected(HorizontalCoinPackButton button)
        {
            selector.transform.position = button.getPositionForSelectionBar();
        }

        void onClose()
        {
            this.m_Screen.Close();
            this.onCoinStoreClosed();
        }

        /// <summary>
        /// Matches by suffix, as the default-pack logic does, and skips packs that have no button;
        /// returns zero when nothing matches.
        /// </summary>
        Vector3 getDefaultPurchaseItemPosition()
        {
            for (int i = 0; i < coinPacks.Count; ++i)
            {
                if (i >= coinPackButtons.Length)
                {
                    continue;
                }
                tk2dUIItem coinPackButtonItem = coinPackButtons[i];
                HorizontalCoinPackButton buttonItem = coinPackButtonItem.GetComponent<HorizontalCoinPackButton>();
                CoinPackData coinPack = coinPacks[i];
                if (coinPack.coinPackTag.EndsWith(selectedPackID))
                {
                    return coinPackButtonItem.transform.position;
                }
            }
            return Vector3.zero;

        }

        void OnDestroy()
        {
            // Drops the close callback so the destroyed object no longer references its owner's
            // handler.
            this.onCoinStoreClosed = null;
        }

        public GameObject getCoinstoreScreenObject()
        {
            return this.gameObject;
        }

        

    }

}
