using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// In-app purchases of coin packs. The items on sale are the packs the game's billing
	/// configuration lists for the platform (GameConfig.billingConfig). A purchase is made through
	/// the platform's store; onPurchased is called only once the store has charged the item and
	/// handed its receipt. No store is reachable on this machine, so every purchase ends unpaid: it is
	/// logged and reported as a store error, and onPurchased is never called.
	/// </summary>
	public class BillingManager
	{
		private static BillingManager s_Instance;

		public static BillingManager sharedManager()
		{
			if (s_Instance == null)
			{
				s_Instance = new BillingManager();
			}
			return s_Instance;
		}

		private BillingManager()
		{
		}

		/// <summary>True when the pack is on sale on this platform: the game's billing configuration
		/// lists it.</summary>
		public bool hasItem(string itemId)
		{
			GameConfig config = GameConfig.data as GameConfig;
			return config != null && config.billingConfig != null && config.billingConfig.AndroidSpecificPacks != null &&
				config.billingConfig.AndroidSpecificPacks.Contains(itemId);
		}

		public void Buy(string itemId, Action<IPurchasableItem, string> onPurchased)
		{
			string error = hasItem(itemId) ? "the platform store is not available" : "the item is not on sale";
			LogManager.sharedManager.LogError("purchase of " + itemId + " failed: " + error);
			AnalyticsManager.sharedManager().reportEvent(Reporter.STORE_RELATED_ERROR, new Dictionary<string, string>()
			{
				{ "item_id", itemId },
				{ "error", error }
			});
		}
	}
}
