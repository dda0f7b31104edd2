/*
 * Hosts two tab panels, HorizontalOffers and OneClickOffers, under one Screen. Create instantiates
 * the prefab and runs Construct, which sets up the child stores with textures from displayOptions
 * and hooks up the tab and close buttons. Create then opens the horizontal tab for COINS and the
 * one-click tab for any other currency. ChangeState shows one panel and hides the other, stores
 * the active child as currentStore (the source of PurchasedItemPosition), and calls that child's
 * onTabClick only on switches after the first. Purchases from either child are forwarded to this
 * store's onStorePurchase. Close and the back button close the screen and then call
 * onCoinStoreClosed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class CombinedCoinStore : MonoBehaviour, ICoinStoreScreen, IBackButtonListener
    {
        public CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
        public CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }


        public GameObject HorizontalOffers;
        public GameObject OneClickOffers;
        string resourceRequestTag;

        /// <summary>
        /// Stays UNSET until Create's first ChangeState, which lets ChangeState tell the initial
        /// setup apart from a user switching tabs.
        /// </summary>
        private TABState currentState = TABState.UNSET;
        public GameObject oneClickStoreTabButton;
        public GameObject horizontalStoreTabButton;
        public GameObject closeButton;

        private ICoinStoreScreen currentStore;
        private Screen myScreen;

        /// <summary>
        /// Stay null for a child that was not constructed; ChangeState checks for null before
        /// calling them.
        /// </summary>
        private Action onTabClickHorizontal;
        private Action onTabClickOneClick;

        public static CombinedCoinStore Create(string resourceRequestTag, Dictionary<string, Texture2D> displayOptions, StoreCurrencyType currencyType)
        {

            GameObject storePrefab = ResourceManager.sharedManager.LoadPrefab("CombinedStore", resourceRequestTag);
            GameObject storeObj = GameObject.Instantiate(storePrefab) as GameObject;
            CombinedCoinStore combinedStore = storeObj.GetComponent<CombinedCoinStore>();

            combinedStore.resourceRequestTag = resourceRequestTag;
            combinedStore.Construct(displayOptions);

            if (currencyType == StoreCurrencyType.COINS)
                combinedStore.ChangeState(TABState.HORIZONTAL);
            else
                combinedStore.ChangeState(TABState.ONECLICK);

            return combinedStore;
        }

        void Construct(Dictionary<string, Texture2D> displayOptions)
        {
            CombinedCoinStoreHorizontal horizontalStore = HorizontalOffers.GetComponent<CombinedCoinStoreHorizontal>();

            // The dictionary must contain "backgroundImage" and "selector"; indexing a Dictionary
            // with a missing key throws KeyNotFoundException.
            Texture2D backgroundTexture = displayOptions["backgroundImage"];
            Texture2D selector = displayOptions["selector"];
            myScreen = GetComponent<Screen>();
            // Passes the whole dictionary so the horizontal store can look up textures by each
            // pack's display properties.
            horizontalStore.Construct(resourceRequestTag, backgroundTexture, selector, displayOptions, myScreen);
            horizontalStore.onStorePurchase = HorizontalOffersStorePurchase;
            onTabClickHorizontal = horizontalStore.onTabClick;

            // The one-click store is only constructed when a premium background is supplied;
            // otherwise onTabClickOneClick stays null.
            if (displayOptions.ContainsKey("premiumbackgroundImage"))
            {
                Texture2D premiumBackgroundTexture = displayOptions["premiumbackgroundImage"];
            CombinedStoreOneClick oneClickStore = OneClickOffers.GetComponent<CombinedStoreOneClick>();
            oneClickStore.Construct(resourceRequestTag, premiumBackgroundTexture, displayOptions, myScreen);
            oneClickStore.onStorePurchase = OnClickOffersStorePurchase;
                onTabClickOneClick = oneClickStore.onTabClick;
            }

            if (oneClickStoreTabButton != null)
            {
                tk2dUIItem oneClickStoreTabButtonUIItem = oneClickStoreTabButton.GetComponent<tk2dUIItem>();
                oneClickStoreTabButtonUIItem.OnClick += OneClickTabUIItem_OnClick;
            }
            if (horizontalStoreTabButton != null)
            {
            tk2dUIItem offerStoreTabButtonUIItem = horizontalStoreTabButton.GetComponent<tk2dUIItem>();
                offerStoreTabButtonUIItem.OnClick += HorizontalOfferStoreUIItem_OnClick;
            }

            tk2dUIItem closeButtonUIItem= closeButton.GetComponent<tk2dUIItem>();
            closeButtonUIItem.OnClick += CloseButtonItem_OnClick;
        }
        void CloseButtonItem_OnClick()
        {
            // onCoinStoreClosed runs from the Screen's close callback, not immediately.
            myScreen.Close(() =>
            {
                this.onCoinStoreClosed();
            });
        }
        void ChangeState(TABState newState)
        {
            // Example: Create moves UNSET to HORIZONTAL with no notification. A tap on the
            // one-click tab moves to ONECLICK and calls onTabClickOneClick. Tapping the active tab
            // again changes nothing.
            bool shouldNotifyScreen = !(currentState == TABState.UNSET);
            if (newState != currentState)
            {
                if (newState == TABState.HORIZONTAL)
                {
                    HorizontalOffers.SetActive(true);
                    OneClickOffers.SetActive(false);
                    // The interface is looked up on the panel's own GameObject; that component
                    // becomes the source of PurchasedItemPosition.
                    currentStore = (ICoinStoreScreen)HorizontalOffers.GetComponent(typeof(ICoinStoreScreen));
                    if (shouldNotifyScreen && onTabClickHorizontal != null)
                    {
                        onTabClickHorizontal();
                    }
                }

                else if (newState == TABState.ONECLICK)
                {
                    OneClickOffers.SetActive(true);
                    HorizontalOffers.SetActive(false);
                    currentStore = (ICoinStoreScreen)OneClickOffers.GetComponent(typeof(ICoinStoreScreen));
                    if (shouldNotifyScreen && onTabClickOneClick != null)
                    {
                        onTabClickOneClick();
                    }
                }
                    

                this.currentState = newState;
                
            }

        }
        void HorizontalOfferStoreUIItem_OnClick()
        {
            ChangeState(TABState.HORIZONTAL);
        }
        private void OneClickTabUIItem_OnClick()
        {
            ChangeState(TABState.ONECLICK);
        }
        /// <summary>
        /// Both children forward purchases the same way, to whatever onStorePurchase the owner set.
        /// </summary>
        void HorizontalOffersStorePurchase(CoinPackData packData, string reciept)
        {
            this.onStorePurchase(packData, reciept);
        }
        void OnClickOffersStorePurchase(CoinPackData packData, string reciept)
        {
            this.onStorePurchase(packData, reciept);
        }

        /// <summary>
        /// The back button behaves exactly like the close button.
        /// </summary>
        public void onBackButtonPress()
        {
            CloseButtonItem_OnClick();
        }

        private enum TABState
        {
            UNSET,
            ONECLICK,
            HORIZONTAL
        }

        public CoinStoreType type
        {
            get { return CoinStoreType.COMBINED_STORE; }
        }

        public Vector3 PurchasedItemPosition
        {
            // Delegates to whichever panel ChangeState made active.
            get { return currentStore.PurchasedItemPosition; }
        }

        public GameObject getCoinstoreScreenObject()
        {
            return this.gameObject;
        }
    }

}
