/*
 * Action behind an inbox message: it can be applied, pre-claimed through a bool callback, bound to
 * a message display and asked whether it can be deleted. Its effects go out through events for
 * balance and premium additions at a position, store openings, free spins, purchases, gifts and
 * stage opening.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IInboxAction
	{
		void ApplyAction();
		void PreClaim(System.Action<bool> claim);
		void RegisterMessageDisplay(InboxMessageDisplay messageDisplay);
		bool CanBeDeleted();
		event System.Action<long, Vector3> OnAddBalance;
		event System.Action<long, Vector3> OnAddPremiumBalance;
		event System.Action OnOpenStore;
		event System.Action OnOpenPremiumStore;
		event System.Action<int, int, List<string>> OnFreeSpinsAdd;
		event System.Action<CoinPackData, string, string, Vector3> onPurchase;
		event System.Action<List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;
		event System.Action onStageOpen;
		void onMessageRemoved();
		InboxActionType type { get; }
	}
}
