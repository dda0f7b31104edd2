/*
 * Reads a coin amount and a premium coin amount from an inbox message and, on claim, raises a
 * balance event for each positive amount, starting from the claim button's position. The calls run
 * in order: RegisterMessageDisplay supplies that position, PreClaim blocks deletion, and
 * ApplyAction grants the coins, reports INBOX_GIFT analytics, and allows deletion again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class GiftInboxAction : IInboxAction
	{
		#region Constants
		const string COINS_KEY_NAME = "coins";
		const string PREMIUM_COINS_KEY_NAME = "premiumCoins";

		public const string TYPE = "gift_action";
		#endregion
		
		#region Events

		public event System.Action<long, UnityEngine.Vector3> OnAddBalance;
		public event System.Action<long, UnityEngine.Vector3> OnAddPremiumBalance;

		public event Action OnOpenStore;
		public event Action OnOpenPremiumStore;

		public event Action<int, int, List<string>> OnFreeSpinsAdd;
		public event Action<List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;

		public event Action<CoinPackData, string, string, Vector3> onPurchase;
		public event Action onStageOpen;
		
		#endregion

		public GiftInboxAction(JSONObject inboxAction)
		{
			var coinsAmount = 0L;
			// The JSON value is turned to text and parsed as a long; if the field is missing or
			// fails to parse, the field keeps its default of 0.
			if(inboxAction.HasField(COINS_KEY_NAME) && Int64.TryParse(inboxAction.GetField(COINS_KEY_NAME).ToString(), out coinsAmount))
			{
				this.m_coinsAmount = coinsAmount;
			}

			if (inboxAction.HasField(PREMIUM_COINS_KEY_NAME) && Int64.TryParse(inboxAction.GetField(PREMIUM_COINS_KEY_NAME).ToString(), out coinsAmount))
			{
				this.m_premiumCoinsAmount = coinsAmount;
			}
		}

		#region Private Fields
		
		private long m_coinsAmount = 0L;
		private long m_premiumCoinsAmount = 0L;
		
		/// <summary>
		/// Cleared by PreClaim and set again only at the end of ApplyAction, so the message cannot
		/// be deleted while a claim is in progress.
		/// </summary>
		private bool _canBeDeleted = true;
		
		private Transform _coinsFlyStartTransform;
		private Vector3 _balancePosition;
		
		#endregion
		
		#region IInboxAction
		
		public InboxActionType type
		{
			get
			{
				return InboxActionType.INBOX_GIFT;
			}
		}

		public bool CanBeDeleted()
		{
			return _canBeDeleted;
		}

		public void PreClaim(Action<bool> claim)
		{
			_canBeDeleted = false;
			claim(false);
		}

		public void ApplyAction()
		{
			// Zero or negative amounts raise no event but are still reported to analytics.
			if (m_coinsAmount > 0)
			{
				if (OnAddBalance != null)
				{
					OnAddBalance(m_coinsAmount, _coinsFlyStartTransform.position + new Vector3(0, 0, -1));
				}
			}

			if (m_premiumCoinsAmount > 0)
			{
				if (OnAddPremiumBalance != null)
				{
					OnAddPremiumBalance(m_premiumCoinsAmount, _coinsFlyStartTransform.position + new Vector3(0, 0, -1));
				}
			}
					
			Dictionary<string, string> analyticsParams = new Dictionary<string, string>()
			{
				{"inbox_gift_coins", m_coinsAmount.ToString()},
				{"inbox_gift_premium", m_premiumCoinsAmount.ToString()}
			};
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("INBOX_GIFT", analyticsParams);

			// Set only after the events and analytics have finished.
			_canBeDeleted = true;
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
