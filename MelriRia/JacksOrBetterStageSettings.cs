/*
 * Declares the resources this stage setting requires: a fixed set of shared screen prefabs and one
 * spin sound, with no text assets, extra prefabs or scenes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class JacksOrBetterStageSettings : AbstractStageSetting
	{

		public bool hasSpecialLobbySettingsScreen;
		
		public override List<string> requiredPrefabs
		{
			get
			{
				// Each getter builds a new list on every access, so a caller that changes the
				// returned list does not affect later reads.
				return new List<string>
				{
					"LoadingScreen",
					"MoreGamesScreen",
					"SalePromoScreen",
					"InterstitialScreen",
					"Dialog",
					"FPSCounter",
					"Alert",
					"CoinStoreScreen",
					"HorizontalOffersCoinStoreScreen",
						"OneClickCoinStoreScreen",
					"SpecialGiftScreen",
					"DynamicNoMoreCoins"
				};
			}
		}

		public override List<string> requiredSounds
		{
			get
			{
				return new List<string> { "spin_sound" };
			}
		}

		public override List<string> requiredTextAssets
		{
			get
			{
				return new List<string> { };
			}
		}
		
		public override List<string> extraPrefabs
		{
			get
			{
				return new List<string>();
			}
		}
		
		public override List<string> requiredScenes
		{
			get
			{
				return new List<string>();
			}
		}
	}
}
