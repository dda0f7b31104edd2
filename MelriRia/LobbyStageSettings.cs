/*
 * Lists the assets a lobby stage needs, driven by public inspector flags. requiredPrefabs and
 * requiredSounds build a fresh list on every read. Each starts from a fixed base set and appends
 * names for each enabled flag; prefabs also get the machine names reported by an ITabProvider on
 * the same GameObject. The remaining lists are returned straight from their fields, so the
 * inspector values pass through unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class LobbyStageSettings : AbstractStageSetting 
	{
		/// <summary>
		/// Defaults to true; when cleared, the win, level-up, jackpot and sticky-wild prefabs are
		/// left out, and collect_sound is the only sound.
		/// </summary>
		public bool includeMachinePrefabs = true;
		public string lobbyTag;
		public bool hasStageLoader;
		public bool usesCustomScreens;
		public bool hasFacebookConnect;
		public bool hasSpecialLobbySettingsScreen;
		public bool hasWhatsNewScreen;
		public bool hasDailyBonus;
		public bool loadsBannersFromServer;
		public bool hasRace;
		public bool hasMachinePreviewScreen;
		public List<string> excludedPreviewScreenStages;
		/// <summary>
		/// _extraPrefabs, _extraSounds and _requiredScenes are serialized inspector lists, returned
		/// as-is by the matching overrides below.
		/// </summary>
		public List<string> _extraPrefabs;
		public List<string> _extraSounds;
		public List<string> _requiredScenes;
		public bool hasBonusCollectIndication;

		/// <summary>
		/// Reassigned to a new list on each requiredSounds read, so the field only ever holds the
		/// latest result.
		/// </summary>
		List<string> _requiredSounds;
		List<string> _requiredTextAssets = new List<string>();

		public override List<string> requiredPrefabs
		{
			get 
			{
				// Built anew on each read, so callers may modify the returned list without
				// affecting later reads.
				List<string> result = new List<string>
				{
					// ------------------ GENERAL GAME PREFABS ------------------
					"Alert",
					"HorizontalOffersCoinStoreScreen",
					"OneClickCoinStoreScreen",
					"ContactUs",
					"Dialog",
					"LoadingScreen",
					"MoreGamesScreen",
					"SalePromoScreen",
					"InterstitialScreen",
					"IconSlider",
					"SinglePackScreen",
					"EmailPromotionScreen",						
					"FPSCounter",
					"SpecialGiftScreen",
					"FBConnectionPromotionScreen",
					"CombinedStore",
					"URLPromotionScreen",
					"InformationPromotionScreen",
					"InboxPromotionScreen",
					"CoinToShootPrefab",
					"PremiumCoinToShootPrefab",
					MachinePromoData.SCREEN_PREFAB_NAME,
					VideoPromoData.SCREEN_PREFAB_NAME
				};

				if (includeMachinePrefabs)
				{
					result.Add("WinScatterScreen");
					result.Add("WinBonusScreen");
					result.Add("StickyWildEffect");
				}
				
				// RateWindow depends only on usesCustomScreens; the big-win, level-up and jackpot
				// screens need both the default screens and the machine prefabs.
				if (!usesCustomScreens)
				{
					result.Add("RateWindow");
					
					if(includeMachinePrefabs)
					{
						result.Add("WinBigScreen");
						result.Add("LevelUpScreen");
						result.Add("JackpotWinScreen");
					}

				}
				
				if (!usesCustomScreens)
				{
					result.Add("RateWindow");
				}

				if (hasStageLoader)
				{
					result.Add("StageLoader");
				}

				if (hasFacebookConnect)
				{
					result.Add("FacebookConnectRewardScreen");
				}

				// Exactly one settings prefab is added: LobbySettingsScreen when the flag is set,
				// otherwise SettingsScreen.
				if (hasSpecialLobbySettingsScreen)
				{
					result.Add("LobbySettingsScreen"); 
				}
				else
				{
					result.Add("SettingsScreen");
				}

				if (hasWhatsNewScreen)
				{
					result.Add("WhatsNewScreen"); 
				}

				if (hasDailyBonus)
				{
					result.Add("DailyBonusScreen"); 
				}

				if (hasRace)
				{
					result.Add("RaceManager"); 
					result.Add("RaceLeaderboard"); 
					result.Add("ActiveCompetitionIndication"); 
				}

				if (hasBonusCollectIndication)
				{
					result.Add("BonusCollectIndication");
				}
				
				if (hasMachinePreviewScreen)
                {
                    result.Add("PreviewScreen");
                }

				// GetComponent returns null when no component on this GameObject implements
				// ITabProvider, so the machine list is optional. When a provider is present, every
				// machine name for the ALL tab is appended.
				ITabProvider tabProvider = (ITabProvider)GetComponent(typeof(ITabProvider));
				if(tabProvider != null)
					result.AddRange(tabProvider.getMachinesListForTab(eTabType.ALL));

				return result; 
			}
		}
		
		public override List<string> requiredSounds
		{
			get 
			{
				_requiredSounds = new List<string>
				{
					"collect_sound"
				};

				if(includeMachinePrefabs)
				{
					_requiredSounds.Add("win_sound_1");
					_requiredSounds.Add("win_sound_2");
					_requiredSounds.Add("win_sound_3");
					_requiredSounds.Add("levelup_sound");
					_requiredSounds.Add("collect_sound");
					_requiredSounds.Add("auto_spin_sound");
					_requiredSounds.Add("fireBallWoosh");
					_requiredSounds.Add("reelStopSound1");
					_requiredSounds.Add("reelStopSound2");
					_requiredSounds.Add("reelStopSound3");
					_requiredSounds.Add("cascade_hit");
					_requiredSounds.Add("collapse_sound");
					_requiredSounds.Add("bigwin_sound");
					_requiredSounds.Add("scatterwin_sound");
					_requiredSounds.Add("bonuswin_sound");
					_requiredSounds.Add("jackpot_win_sound");
				}

				return _requiredSounds;
			}
		}
		
		public override List<string> requiredTextAssets
		{
			get 
			{ 
				// Initialized to an empty list and never filled here, so this returns the same
				// empty instance on every read.
				return _requiredTextAssets; 
			}
		}
		
		public override List<string> extraPrefabs
		{
			get 
			{ 
				return _extraPrefabs; 
			}
		}
		
		public override List<string> extraSounds
		{
			get 
			{ 
				return _extraSounds; 
			}
		}

		public override List<string> requiredScenes
		{
			get 
			{ 
				return _requiredScenes; 
			}
		}
	}
}
