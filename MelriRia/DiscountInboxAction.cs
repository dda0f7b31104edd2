/*
 * Turns a server inbox entry into a store discount. The constructor reads item ids, a discount id
 * and two bonus percentages from JSON. ApplyAction passes each item to CoinStoreManager, reports
 * the claim to analytics and opens one of the stores through subscriber events. PreClaim always
 * answers false, and the message can always be deleted.
 */
using SimpleJSON;
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MelriRia
{
    public class DiscountInboxAction : IInboxAction
    {
        public event Action<long, Vector3> OnAddBalance;
        public event Action<long, Vector3> OnAddPremiumBalance;
        public event Action OnOpenStore;
        public event Action OnOpenPremiumStore;
        public event Action<int, int, List<string>> OnFreeSpinsAdd;
        public event Action onStageOpen;
        public event Action<CoinPackData, string, string, Vector3> onPurchase;
        public event Action<List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;

        private List<string> discountItems = new List<string>();
        private string _id = string.Empty;
        
        public DiscountInboxAction(JSONObject inboxAction)
        {
            // Any key whose name contains "item", such as "item1" or "item_2", counts as a
            // discount item; a value of "none" is skipped.
            foreach (var key in inboxAction.keys)
            {
                if (key.Contains("item"))
                {
                    var item = inboxAction.GetField(key).str;
                    if (discountItems != null && item != "none")
                    {
                        discountItems.Add(item);
                    }
                }
            }

            _id = inboxAction.GetField("discount_id").str;

            coinIncreasePercent = 0;
            diamondIncreasePercent = 0;

            // If the field is missing or int.TryParse rejects its text, the percentage stays at 0.
            string coinIncreasePercentStr;
            if (inboxAction.GetStringSafe(out coinIncreasePercentStr, "coin_increase_percent"))
            {
                int coinIncreasePercent;
                int.TryParse(coinIncreasePercentStr, out coinIncreasePercent);
                this.coinIncreasePercent = coinIncreasePercent;
            }

            string diamondIncreasePercentStr;
            if (inboxAction.GetStringSafe(out diamondIncreasePercentStr, "diamond_increase_percent"))
            {
                int diamondIncreasePercent;
                int.TryParse(diamondIncreasePercentStr, out diamondIncreasePercent);
                this.diamondIncreasePercent = diamondIncreasePercent;
            }
        }


        public string id { get { return _id; } }
        public bool CanBeDeleted() { return true; }
        public int coinIncreasePercent { get; private set; }
        public int diamondIncreasePercent { get; private set; }

        public InboxActionType type { get { return InboxActionType.INBOX_DISCOUNT; } }

        public void ApplyAction()
        {
            // The discount is applied to the store even when no store listener is attached.
            foreach(var discountItem in discountItems)
            {
                CoinStoreManager.instance.ApplyDiscount(discountItem, _id, coinIncreasePercent, diamondIncreasePercent);
            }

            // Whether OnOpenStore has a subscriber decides both the analytics report and the store
            // choice. With coin 0 and diamond 25 the premium store opens; coin 10 with diamond 0,
            // or both at 0, open the regular store.
            if (OnOpenStore != null)
            {
                var reportParameters = new Dictionary<string, string>
                {
                    {"discountId", _id}
                };
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("INBOX_DISCOUNT", reportParameters);
                if (coinIncreasePercent == 0 && diamondIncreasePercent != 0)
                {
                    OnOpenPremiumStore();
                }
                else
                {
                    OnOpenStore();
                }
            }
        }

        /// <summary>
        /// Calls back at once with false and does no other work.
        /// </summary>
        public void PreClaim(Action<bool> claim)
        {
            claim(false);
        }

        public void RegisterMessageDisplay(InboxMessageDisplay messageDisplay)
        {

        }
        
        public void onMessageRemoved() {

        }
    }
}
