/*
 * Turns a gift inbox message in JSON into a gift type, amount, bet, sender id, message id and
 * machine list, then acts on it in ApplyAction. ApplyAction picks what to do by the gift type: it
 * adds coins, grants free spins, or sends a gift back to the sender, each through an event that is
 * raised only if something subscribes, and then reports a GIFT_CLAIM analytics event.
 * RegisterMessageDisplay must run before a COINS gift is applied, because the coins start their
 * flight from the display's claim button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class FBGiftAction : IInboxAction
	{
		#region Constants
		
		/// <summary>
		/// Compared with the gift type using ==, so case must match exactly; any other type raises
		/// no event but is still reported to analytics.
		/// </summary>
		private string COINS_GIFT = "COINS";
		private string FREESPINS_GIFT = "FREESPINS";
		private string REQUEST_COINS_GIFT = "REQUEST_COINS";
		private string REQUEST_FREESPINS_GIFT = "REQUEST_FREESPINS";
		
		#endregion

		#region Fields
		
		private int m_Amount;
		/// <summary>
		/// Used as is when the message has no bet field.
		/// </summary>
		private float m_Bet = 1;
		/// <summary>
		/// Reported to analytics when the message has no message_id.
		/// </summary>
		private string m_GiftID = "N/A";
		private string m_Type;
		private string m_FBSenderId;
		private List<string> m_Machines = new List<string>();
		private Transform _coinsFlyStartTransform;
		private Vector3 _balancePosition;

		#endregion
		
		#region Events

		public event Action<long, Vector3> OnAddBalance;
		public event Action<long, Vector3> OnAddPremiumBalance;

		public event Action OnOpenStore;
		public event Action OnOpenPremiumStore;

		public event Action<int, int, List<string>> OnFreeSpinsAdd;
		public event Action<List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;

		public event Action<CoinPackData, string, string, Vector3> onPurchase;
		public event Action onStageOpen;
		
		#endregion
		
		#region Construction
		
		public FBGiftAction(JSONObject inboxAction)
		{
			if (inboxAction.HasField("gift_type"))
			{
				inboxAction.GetStringSafe(out m_Type, "gift_type");
			}

			if (inboxAction.HasField("amount"))
			{
				var amount = string.Empty;
				inboxAction.GetStringSafe(out amount, "amount");
				// The amount arrives as a string; if it does not parse, TryParse leaves m_Amount
				// at 0.
				Int32.TryParse(amount, out m_Amount);
			}

			if (inboxAction.HasField("fb_sender_id"))
			{
				inboxAction.GetStringSafe(out m_FBSenderId, "fb_sender_id");
			}

			if (inboxAction.HasField("bet"))
			{
				inboxAction.GetFloatSafe(out m_Bet, "bet");
			}

			if (inboxAction.HasField("message_id"))
			{
				inboxAction.GetStringSafe(out m_GiftID, "message_id");
			}

			// Entries with no machine_name, or an empty one, are skipped, so the list may be
			// shorter than the JSON array.
			if (inboxAction.hasFieldOfType("machines", JSONObject.Type.ARRAY))
			{
				foreach (JSONObject machine in inboxAction.GetField("machines").list)
				{
					var gameName = string.Empty;
					machine.GetStringSafe(out gameName, "machine_name");
					if (!string.IsNullOrEmpty(gameName))
					{
						m_Machines.Add(gameName);
					}
				}
			}
		}
		
		#endregion

		#region Public Methods

		public void PreClaim(Action<bool> claim)
		{
			// Answers the callback at once with false and changes no state, unlike
			// GiftInboxAction, which also blocks deletion.
			claim(false);
		}
		
		#endregion

		#region IInboxAction

		public InboxActionType type
		{
			get
			{
				return InboxActionType.INBOX_FB_GIFT;
			}
		}
		
		public bool CanBeDeleted()
		{
			return true;
		}

		public void ApplyAction()
		{
			// Base parameters for every claim; stages and bet are added only when free spins are
			// actually granted.
			var analyticsParams = new Dictionary<string, string>
			{
				{"giftid", m_GiftID},
				{"type", m_Type},
				{"fb_sender_id", m_FBSenderId},
				{"collectamount", m_Amount.ToString()}
			};

			if (m_Type == COINS_GIFT)
			{
				if (OnAddBalance != null)
				{
					// The start point is the claim button's position moved one unit along negative
					// z.
					OnAddBalance(m_Amount, _coinsFlyStartTransform.position + new Vector3(0, 0, -1));
				}
			}
			if (m_Type == FREESPINS_GIFT)
			{
				if (OnFreeSpinsAdd != null)
				{
					// The bet is raised to at least 1, then truncated to an int: 0.5 becomes 1,
					// and 2.7 becomes 2.
					if (m_Bet < 1)
					{
						m_Bet = 1;
					}
					analyticsParams.Add("stages", string.Join(",", m_Machines.ToArray()));
					analyticsParams.Add("bet", m_Bet.ToString());
					OnFreeSpinsAdd(m_Amount, (int)m_Bet, m_Machines);
				}
			}

			if (m_Type == REQUEST_COINS_GIFT)
			{
				if (OnSendGift != null)
				{
					// Sends a gift back to the sender as a list with one recipient.
					OnSendGift(new List<string>(){m_FBSenderId}, FBGiftsService.GIFT_TYPE.COINS);
				}
			}

			if (m_Type == REQUEST_FREESPINS_GIFT)
			{
				if (OnSendGift != null)
				{
					OnSendGift(new List<string>(){m_FBSenderId}, FBGiftsService.GIFT_TYPE.FREESPINS);
				}
			}
					
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("GIFT_CLAIM", analyticsParams);
		}

		public void RegisterMessageDisplay(InboxMessageDisplay messageDisplay)
		{
			_coinsFlyStartTransform = messageDisplay.claimButton.transform;
		}

		public void onMessageRemoved()
		{
		}
		#endregion
	}
}
