/*
 * Turns an inbox message into a one-pack purchase offer. The constructor reads the pack and sale
 * id, leaving the pack null if "pack" is absent, in which case ApplyAction only logs. ApplyAction
 * reports the click to analytics and starts the purchase; the purchase callback marks the message
 * deletable and raises onPurchase. RegisterMessageDisplay supplies the claim button, whose
 * position becomes the start point of that event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Inbox message offering one coin pack ("pack" in the message, with an optional "saleid").
	/// Claiming it starts the purchase through BillingManager; only a paid purchase raises
	/// onPurchase, and the message stays in the inbox until the pack has been bought.
	/// </summary>
	public class SinglePackInboxAction : IInboxAction
	{
		public const string TYPE = "single_pack";

		public event Action<long, Vector3> OnAddBalance;
		public event Action<long, Vector3> OnAddPremiumBalance;
		public event Action OnOpenStore;
		public event Action OnOpenPremiumStore;
		public event Action<int, int, List<string>> OnFreeSpinsAdd;
		public event Action<CoinPackData, string, string, Vector3> onPurchase;
		public event Action<List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;
		public event Action onStageOpen;

		private CoinPackData m_Pack;
		/// <summary>
		/// Kept for analytics and onPurchase when the message has no "saleid".
		/// </summary>
		private string m_SaleId = "N/A";
		private Transform m_ClaimButtonTransform;
		private bool m_Purchased;

		public SinglePackInboxAction(JSONObject inboxAction)
		{
			JSONObject pack;
			if (inboxAction.GetFieldSafe(out pack, "pack"))
			{
				m_Pack = CoinPackData.fromJSON(pack);
			}
			string saleId;
			if (inboxAction.GetStringSafe(out saleId, "saleid"))
			{
				m_SaleId = saleId;
			}
		}

		public InboxActionType type
		{
			get { return InboxActionType.INBOX_SINGLE_PACK; }
		}

		public bool CanBeDeleted()
		{
			return m_Purchased;
		}

		public void PreClaim(Action<bool> claim)
		{
			// Always answers false, whatever the message holds.
			claim(false);
		}

		public void ApplyAction()
		{
			if (m_Pack == null)
			{
				LogManager.sharedManager.LogError("SinglePackInboxAction: the message has no valid pack");
				return;
			}
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("INBOX_SINGLE_PACK_CLICKED", new Dictionary<string, string>
			{
				{ "salid", m_SaleId },
				{ "packID", m_Pack.coinPackTag }
			});
			BillingManager.sharedManager().Buy(m_Pack.coinPackTag, (IPurchasableItem purchasedItem, string reciept) =>
			{
				// Set before raising the event, so the message becomes deletable even with no
				// listener.
				m_Purchased = true;
				if (onPurchase != null)
				{
					// Starts one unit toward the camera from the claim button, or at the origin
					// when no display with a claim button was registered.
					Vector3 from = m_ClaimButtonTransform != null ? m_ClaimButtonTransform.position + new Vector3(0, 0, -1) : Vector3.zero;
					onPurchase(m_Pack, reciept, m_SaleId, from);
				}
			});
		}

		public void RegisterMessageDisplay(InboxMessageDisplay messageDisplay)
		{
			if (messageDisplay.claimButton != null)
			{
				m_ClaimButtonTransform = messageDisplay.claimButton.transform;
			}
		}

		public void onMessageRemoved()
		{
		}
	}
}
