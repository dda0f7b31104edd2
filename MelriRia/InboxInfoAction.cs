/*
 * An inbox action for informational messages: applying it does nothing, and it only keeps the
 * message id read from the JSON and whether its message may be deleted. PreClaim answers its
 * callback with true at once and blocks deletion for as long as a display is registered.
 */
using System;
using UnityEngine;

namespace MelriRia {
    public class InboxInfoAction : IInboxAction {
        public const string TYPE = "inbox_info";

        private InboxMessageDisplay m_Display;
        private string m_MessageID;

        public InboxInfoAction(JSONObject inboxAction) {
            string messageId;
            inboxAction.GetStringSafe(out messageId, "message_id");
            m_MessageID = messageId;
        }
        
        private bool m_CanBeDeleted = true;
        public bool CanBeDeleted() {
            // True when no display is registered; with a display, true only until PreClaim has
            // run, after which it stays false.
            return !m_Display || (m_Display && m_CanBeDeleted);
        }

        public void PreClaim(Action<bool> claim) {
            // From here on a registered display keeps this message from being deleted.
            m_CanBeDeleted = false;
            claim(true);
        }

        public event Action<CoinPackData, string, string, Vector3> onPurchase;
        public event Action<long, Vector3> OnAddBalance;
        public event Action<long, Vector3> OnAddPremiumBalance;
        public event Action OnOpenStore;
        public event Action OnOpenPremiumStore;
        public event Action<int, int, System.Collections.Generic.List<string>> OnFreeSpinsAdd;
        public event Action<System.Collections.Generic.List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;
        public event Action onStageOpen;

        public void ApplyAction() {

        }

        public void RegisterMessageDisplay(InboxMessageDisplay messageDisplay) {
            m_Display = messageDisplay;
        }

        public InboxActionType type {
            get { return InboxActionType.INBOX_INFO_MESSAGE; }
        }

        public void onMessageRemoved() {}
    }
}
