/*
 * Computes the asset names a slot-machine stage must load, reading the MachineSettings component
 * that RequireComponent keeps on the same GameObject. requiredPrefabs and requiredSounds each
 * start from a copy of a fixed base list and append names for every feature enabled in the
 * settings and their data. Prefabs also get the inspector extras, and both lists drop repeated
 * names with Distinct. extraPrefabs derives sprite-animation prefab names from the symbol sprite
 * and height configuration, and requiredScenes adds five scene names only when scenes replace
 * screens. The computed getters rebuild their lists on every read, so results follow the settings
 * at the time of the call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
	/// <summary>
	/// RequireComponent makes Unity add MachineSettings alongside this component, which every
	/// getter below reads through GetComponent without a null check.
	/// </summary>
	[RequireComponent(typeof(MachineSettings))]
	public class MachineStageSettings : AbstractStageSetting
	{
		/// <summary>
		/// Inspector-set names: m_ExtraPrefabs is merged into requiredPrefabs before deduplication,
		/// while m_ExtraSounds is returned unchanged by extraSounds.
		/// </summary>
		public List<string> m_ExtraPrefabs;
		public List<string> m_ExtraSounds;

		/// <summary>
		/// Base sounds for every machine; requiredSounds copies them into a new list, so this field
		/// is never modified.
		/// </summary>
		List<string> _requiredSounds = new List<string>
		{
			"win_sound_1",
			"win_sound_2",
			"win_sound_3",
			"spin_sound",
			"levelup_sound",
			"collect_sound",
			"auto_spin_sound",
			"fireBallWoosh",
			"reelStopSound1",
			"reelStopSound2",
			"reelStopSound3",
			"scatterwin_sound",
			"bonuswin_sound",
			"jackpot_win_sound"
		};
		
		/// <summary>
		/// Base prefab set; requiredPrefabs copies it with AddRange before adding conditional
		/// names, so repeated reads never grow this list.
		/// </summary>
		List<string> _requiredPrefabs = new List<string>
		{
			"Alert",
			"DynamicNoMoreCoins",
			"HorizontalOffersCoinStoreScreen",
			"OneClickCoinStoreScreen",
			"CombinedStore",
			"ContactUs",
			"Dialog",
			"InfoScreen",
			"JackpotWinScreen",
			"LevelUpScreen",
			"LoadingScreen",
			"MoreGamesScreen",
			"SalePromoScreen",
			"SettingsScreen",
			"Symbol",
			"WinScatterScreen",
			"WinBonusScreen",
			"RateWindow",
			"InterstitialScreen",
			"IconSlider",
			"StickyWildEffect",
			"SinglePackScreen",
			"URLPromotionScreen",
			"InformationPromotionScreen",
			"EmailPromotionScreen",
			"SlidingOfferScreen",
			"FPSCounter",
			"SpecialGiftScreen",
			"FBConnectionPromotionScreen",
			"Effect_LineDraw_trail",
			"InboxPromotionScreen"
		};

		/// <summary>
		/// Returned by reference from requiredTextAssets, so a caller that edits that list changes
		/// it for all later reads.
		/// </summary>
		List<string> _requiredTextAssets = new List<string>
		{
			"MachineSettings"
		};

		/// <summary>
		/// Added only for CASCADE machines, ahead of any numbered cascade_hit variants.
		/// </summary>
		List<string> _requiredSoundsForCascade = new List<string>
		{
			"cascade_hit",
			"collapse_sound"
		};

		List<string> _requiredSoundsForClassic = new List<string>
		{
			"coin_flow_on_win"
		};

		List<string> _requiredSoundsForHuge = new List<string>
		{
			"hugesymbol_sound"
		};

		List<string> _requiredPrefabForFlyingSack = new List<string>
		{
			"flyingSackScreen"
		};

		public override List<string> requiredPrefabs
		{
			get
			{
				// A fresh list per read, seeded from the base set. Later branches may add names
				// already present, and Distinct removes these before returning.
				List<string> requiredPrefabs = new List<string>();
				requiredPrefabs.AddRange(_requiredPrefabs);

				MachineSettings ms = GetComponent<MachineSettings>();

				if (ms.data.bonusConfiguration.hasBonus)
				{
					requiredPrefabs.Add("bonus");
				}

				if (ms.ENABLE_FLYING_SACK)
				{
					requiredPrefabs.AddRange(_requiredPrefabForFlyingSack);
				}

				if (ms.ENABLE_DIAMOND_SACK)
				{
					requiredPrefabs.Add("diamondSackScreen");
				}

				if (ms.HAS_PREVIEW_SCREEN)
				{
					requiredPrefabs.Add("PreviewScreen");

					requiredPrefabs.Add("MachineDescription");
				}

				// Win screens
				requiredPrefabs.Add(ms.WIN_SCREENS_DEFINITIONS.bigWinScreen.mainPrefab);
				// The big, mega and ultra win screen prefab names come from the configuration and
				// are requested for every machine, regardless of feature flags.
				requiredPrefabs.Add(ms.WIN_SCREENS_DEFINITIONS.megaWinScreen.mainPrefab);
				requiredPrefabs.Add(ms.WIN_SCREENS_DEFINITIONS.ultraWinScreen.mainPrefab);

					
				// Bursting explosions apply only when the machine is a cascade and its cascade
				// type is BURSTING; other cascade types get no explosion prefabs.
				if (ms.MACHINE_TYPE == MachineType.CASCADE && ms.CASCADE_TYPE == CascadeType.BURSTING)
				{
					requiredPrefabs.Add("burstingMainExplosion");
					requiredPrefabs.Add("burstingSecondayExplosion");
				}

				if (ms.SpecialEffects.hasExperienceGainAnimation)
				{
					requiredPrefabs.Add("ExperienceGainStar");
				}

				if(ms.data.sideExperiencesConfiguration.hasSymbolSideBarSideExperience)
				{
					requiredPrefabs.Add("SymbolSideBarPrefab");
				}

				if(ms.data.sideExperiencesConfiguration.expandedWildsConfiguration.hasExpandedWilds)
				{
					requiredPrefabs.Add("ExpandedWildsExperience");
				}

				if(ms.data.sideExperiencesConfiguration.hasWildDragonSideExperience)
				{
					requiredPrefabs.Add("WildDragonExperience");
				}

				if(ms.data.sideExperiencesConfiguration.hasCoinRain)
				{
					requiredPrefabs.Add("CoinRainScreen");
				}

				if (ms.data.hasCustomFreeSpinsContainer)
				{
					requiredPrefabs.Add("FreeSpinsContainer");
				}

				if(ms.data.specialEffects.showLineWinAmount)
				{
					requiredPrefabs.Add(LineWinGainAnimator.PREFAB_NAME);
				}
			
				if(ms.data.sideExperiencesConfiguration.hasWildMultiplierSideExperience)
				{
					requiredPrefabs.Add("WildMultiplierExperience");
				}

				if(ms.data.sideExperiencesConfiguration.hasMatchAnySideExperience)
				{
					requiredPrefabs.Add("MatchAnyExperience");
				}

				if(ms.data.sideExperiencesConfiguration.hasStickySymbolsSideExperience)
				{
					requiredPrefabs.Add("StickySymbolsExperience");

					// The particle prefab is considered only inside the sticky-symbols branch, so
					// enableStickyParticleOnReelStop has no effect unless that side experience is
					// enabled.
					if(ms.data.sideExperiencesConfiguration.enableStickyParticleOnReelStop)
					{
						requiredPrefabs.Add("StickySymbolParticle");
					}
				}

				if(ms.data.sideExperiencesConfiguration.hasSymbolSwappingSideExperience)
				{
					requiredPrefabs.Add("SymbolSwappingExperience");
					requiredPrefabs.Add("SwappingSymbol");
				}
				
				if(ms.data.sideExperiencesConfiguration.hasTornadoSideExperience)
				{
					// SwappingSymbol is also added by the symbol-swapping branch; when both
					// features are on, Distinct leaves a single entry.
					requiredPrefabs.Add("SwappingSymbol");
					requiredPrefabs.Add("LightningShootPrefab");
					requiredPrefabs.Add("ShuffleRespinIndicator");
				}
				
				if(ms.data.sideExperiencesConfiguration.hasSymbolsRewardFreeSpinsExperience)
				{
					requiredPrefabs.Add("SymbolsRewardFreeSpinsAnimator");
				}

				if(ms.data.sideExperiencesConfiguration.hasRespinSideExperience)
				{
					requiredPrefabs.Add("RespinExperience");
					requiredPrefabs.Add("ReelAnticipationTrail");
				}

				if(ms.data.sideExperiencesConfiguration.hasSymbolsToWildSideExperience)
				{
					requiredPrefabs.Add("SymbolsToWildSideExperienceAnimationController");
				}

				if (ms.data.sideExperiencesConfiguration.hasFreeSpinsNumberGeneratorSideExperience)
				{
					requiredPrefabs.Add("FreeSpinNumberGeneratorSideExperience");
				}

				if (ms.data.sideExperiencesConfiguration.hasOnReelsWildSideExperience)
				{
					requiredPrefabs.Add("OnReelsWildSideExperience");
				}
				
				if (ms.data.sideExperiencesConfiguration.hasJumpingWildsExperience)
				{
					requiredPrefabs.Add(JumpingWildsSideExperienceDisplayer.ANIMATION_CONTROLLER_PREFAB_NAME);
				}
				
				if (ms.data.sideExperiencesConfiguration.hasFreeSpinsConstReelChangeSideExprerience)
				{
					requiredPrefabs.Add("FreeSpinsConstReelSideExprience");
				}

				if (ms.data.sideExperiencesConfiguration.hasGenieSideExperience)
				{
					requiredPrefabs.Add("GenieSideExperience");
				}

				if (ms.data.sideExperiencesConfiguration.hasWildPathSideExperience)
				{
					requiredPrefabs.Add("WildPathExperience");
				}
				if (ms.data.sideExperiencesConfiguration.hasSelectConstReelSideExprerience)
				{
					requiredPrefabs.Add("SelectConstReelByItemCollectBar");
				}

				if (ms.data.sideExperiencesConfiguration.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
				{
					requiredPrefabs.Add("AdditionalFreeSpinsFromSymbolSideExperience");
				}

				if (ms.data.sideExperiencesConfiguration.tallSymbolLockSideExperienceConfiguration.hasSymbolLockSideExperience)
				{
					requiredPrefabs.Add("TallSymbolLockSideExperience");
				}

				if (ms.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience)
				{
					requiredPrefabs.Add("ConsecutiveWinsSideExperiece");
					// WildPathExperience may already be present from hasWildPathSideExperience;
					// Distinct collapses the repeat.
					requiredPrefabs.Add("WildPathExperience");

					foreach (ConsecutiveWinsSymbols symbolInfo in ms.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.symbolsList)
					{
						// Adds one prefab per listed symbol, named from the enum member's ToString
						// with its case kept, so a symbol named ABC needs ABC_wildAnimation.
						requiredPrefabs.Add(symbolInfo.symbol.ToString() + "_wildAnimation");
					}
				}

				if (ms.data.hasStageUnlockPopup)
				{
					// Exactly one unlock prefab is chosen: SmallStageUnlock when
					// useSmallUnlockPopup is set, otherwise StageUnlockScreen.
					if (ms.data.useSmallUnlockPopup)
					{
						requiredPrefabs.Add("SmallStageUnlock");
					}
					else
					{
						requiredPrefabs.Add("StageUnlockScreen");
					}
				}
				
				if (ms.data.hasScatterBuildup)
				{
					requiredPrefabs.Add("ScatterBuildupExecutor");
				}

				if (ms.data.useMenuPrefab)
				{
					requiredPrefabs.Add("Menu");
				}

				if (ms.data.useMenuPrefab)
				{
					requiredPrefabs.Add("Menu");
				}

				if (ms.data.enable_gamble)
				{
					requiredPrefabs.Add("GambleScreen");
				}

				if (ms.data.hasFiveOfAKindScreen)
				{
					// The five-of-a-kind prefab name comes from data, so whatever name is
					// configured there is requested verbatim.
					requiredPrefabs.Add(ms.data.fiveOfAKindPrefabName);
				}

				if (ms.data.specialEffects.hasResultPatternSymbolAnimations)
				{
					foreach (ResultPatternSymbolAnimationDefinition resultPatternSymbolAnimationDefinition in ms.data.specialEffects.resultPatternSymbolAnimationSetting.resultPatternSymbolAnimationDefinitions)
					{
						requiredPrefabs.Add(resultPatternSymbolAnimationDefinition.getPrefabName());
					}
				}

				// WinScatterScreen is already in the base list, so only a different, custom
				// scatter screen name needs adding here. The comparison is ordinal and
				// case-sensitive.
				if (!ms.SCATTER_CONFIGURATION.scatterScreenName.Equals("WinScatterScreen"))
                {
                    requiredPrefabs.Add(ms.SCATTER_CONFIGURATION.scatterScreenName);
                }

				if (ms.SCATTER_CONFIGURATION.hasRetrigger)
                {
                    requiredPrefabs.Add("RetriggerAnimationScreen");
                }

				if (ms.data.jackpotConfiguration.hasProgressiveJackpots)
				{
					requiredPrefabs.Add("ProgressiveJackpots");
					requiredPrefabs.Add("ProgressiveJackpotsScreen");
					requiredPrefabs.Add("ProgressiveJackpotsLockedScreen");
					requiredPrefabs.Add("PreviewScreenProgressiveJackpotButtonList");
				}

				if (ms.data.jackpotConfiguration.hasQuickHitJackpot)
				{
					requiredPrefabs.Add("QuickHitJackpot");
				}

				// Mystery boxes are read from the height configuration rather than from data, and
				// need both the sprite prefab and the win-screen prefab.
				if (ms.HEIGHT_CONFIGURATION.hasMysteryBox)
				{
					requiredPrefabs.Add("mysteryBoxSpritePrefab");
					requiredPrefabs.Add(MysteryBoxWinScreen.PREFAB_NAME);
				}

				
				if(ms.data.sideExperiencesConfiguration.CluedoSideExperienceConfiguration.hasCluedoSideExperience)
				{
					requiredPrefabs.Add("CluedoAnimationController");
				}
				
				if(ms.data.sideExperiencesConfiguration.hasRespinsLeftIndication)
				{
					requiredPrefabs.Add("RespinIndication");
				}

				if(ms.data.sideExperiencesConfiguration.rewardOnTriggerSideExperienceConfiguration.hasRewardOnTriggerSideExperience)
				{
					requiredPrefabs.Add("RewardOnTriggerAnimator");
				}

				// A null symbols list skips the stop-particle pass entirely; an empty one simply
				// adds nothing.
				if (ms.SYMBOL_STOP_DEFINITIONS.symbolsList != null)
				{
					foreach (SymbolStopDefinition symbolStoppedDefinition in ms.SYMBOL_STOP_DEFINITIONS.symbolsList)
					{
						if (symbolStoppedDefinition.hasParticleEffect)
						{
							// When spriteSymmbols lists symbols, each gets its own particle prefab
							// and the definition's own symbol is ignored; otherwise the
							// definition's symbol is used. Names are lowercased, so a symbol ABC
							// yields abc_stopped_particle.
							if(symbolStoppedDefinition.spriteSymmbols != null && symbolStoppedDefinition.spriteSymmbols.Length > 0)
							{
								foreach(OddsData.SYMBOLS symbol in symbolStoppedDefinition.spriteSymmbols)
								{
									requiredPrefabs.Add(string.Format("{0}_stopped_particle", symbol.ToString().ToLower()));
								}
							}
							else
							{
								requiredPrefabs.Add(string.Format("{0}_stopped_particle", symbolStoppedDefinition.symbol.ToString().ToLower()));
							}
						}
					}
				}

				if (ms.SCATTER_CONFIGURATION.hasScatterSummaryScreen)
				{
					requiredPrefabs.Add("FreeSpinsSummaryScreen");
				}

				if (ms.data.sideExperiencesConfiguration.rewardFromSymbolSideExperienceConfiguration.hasRewardFromSymbolSideExperience)
				{
					requiredPrefabs.Add("RewardFromSymbolSideExperienceAnimator");
				}

				if (ms.data.sideExperiencesConfiguration.thunderCatSideExperienceConfigurations.hasThunderCatSideExperience)
				{
					requiredPrefabs.Add("ThundercatAnimationController");
				}
					
				if(ms.data.specialEffects.symbolLineAnimationsConfig.useSymbolLineAnimations)
				{
					foreach(SymbolLineAnimationSettings setting in ms.data.specialEffects.symbolLineAnimationsConfig.animations)
					{
						// Each configured animation contributes its itemIdentifier followed by the
						// shared PREFAB_NAME_SUFFIX.
						requiredPrefabs.Add(setting.itemIdentifier + SymbolLineAnimationsConfig.PREFAB_NAME_SUFFIX);
					}
				}

				if(ms.SpecialEffects.lineAnimatorType == SpecialEffectsConfiguration.LineAnimatorType.VEGAS)
				{
					// The VEGAS line animator requests its 2D and 3D line-win prefabs plus the
					// scatter line-win sound name, all through this prefab list.
					requiredPrefabs.Add(ParticleDistanceTrailLineAnimator.LINE_WIN_ANIMATION_PREFAB_NAME);
					requiredPrefabs.Add(ParticleDistanceTrailLineAnimator.LINE_WIN_ANIMATION_3D_PREFAB_NAME);	
					requiredPrefabs.Add(ParticleDistanceTrailLineAnimator.SCATTER_LINE_WIN_SOUND_NAME);
				}

				// Inspector extras are appended last, so they go through the same Distinct pass as
				// the computed names.
				requiredPrefabs.AddRange(m_ExtraPrefabs);

				// Distinct removes names added by more than one branch, and ToList hands the
				// caller a new list.
				return requiredPrefabs.Distinct().ToList();
			}
		}
		
		public override List<string> requiredSounds
		{
			get 
			{ 
				// A fresh list per read, seeded from the base sounds and deduplicated with
				// Distinct before returning, as in requiredPrefabs.
				List<string> requiredSounds = new List<string>();
				requiredSounds.AddRange(_requiredSounds);
				
				MachineSettings ms = GetComponent<MachineSettings>();

				if (ms.MACHINE_TYPE == MachineType.CASCADE)
				{
					requiredSounds.AddRange(_requiredSoundsForCascade);

					// With numberOfCascadeHitSounds N above 1, the loop adds cascade_hit_1 through
					// cascade_hit_(N-1) next to the plain cascade_hit. For example, N of 3 gives
					// cascade_hit_1 and cascade_hit_2, so N names in all; 1 or less adds none.
					if (ms.data.cascadeAnimationSettings.numberOfCascadeHitSounds > 1)
					{
						for (int i = 1; i < ms.data.cascadeAnimationSettings.numberOfCascadeHitSounds; i++)
						{
							requiredSounds.Add("cascade_hit_" + i);
						}
					}
				}

				if (ms.MACHINE_TYPE == MachineType.CLASSIC)
				{
					requiredSounds.AddRange(_requiredSoundsForClassic);
				}

				if (ms.MACHINE_TABLE_TYPE == MachineTableType.TABLE_3X4X4X4X3)
				{
					requiredSounds.AddRange(_requiredSoundsForHuge);
				}

				if (ms.HAS_REAL_SPIN_SOUND)
				{
					requiredSounds.Add("reel_spin_sound");
				}

				if(ms.HAS_SPIN_START_SOUND)
				{
					requiredSounds.Add("spin_start_sound");
				}

				if (ms.HAS_SCATTER_SOUND)
				{
					requiredSounds.Add("scatter_spin_sound");
				}

				if (ms.HAS_SCATTER_BUILD_UP)
				{
					// Build-up sounds are numbered from 1: a numberOfSounds of 2 adds
					// scatter_build_up_1 and scatter_build_up_2, and 0 adds none.
					for (int i = 0; i < ms.data.scatterBuildupConfiguration.numberOfSounds; i++)
					{
						requiredSounds.Add("scatter_build_up_" + (i + 1));
					}
					if(ms.data.scatterBuildupConfiguration.hasAnticipationStartSound)
					{
						requiredSounds.Add(ScatterBuildupConfiguration.AnticipationStartSoundName);
					}
				}

				if (ms.ENABLE_STICKY_WILDS)
				{
					requiredSounds.Add("sticky_wild_sound");
				}

				if(ms.data.sideExperiencesConfiguration.hasRespinSideExperience)
				{
					requiredSounds.Add("anticipation_sound");
				}

				if(ms.data.sideExperiencesConfiguration.hasTornadoSideExperience)
				{
					requiredSounds.Add("whirlwind_explosion");
					requiredSounds.Add("whirlwind_sound");
					requiredSounds.Add("lightning_strike");
				}

				if(ms.SpecialEffects.resultPatternSymbolAnimationSetting.shouldPlayAnimationSound)
				{
					requiredSounds.Add("animation_pattern_sound");
				}

				if (ms.SYMBOL_STOP_DEFINITIONS.symbolsList != null)
				{
					foreach (SymbolStopDefinition symbolStoppedDefinition in ms.SYMBOL_STOP_DEFINITIONS.symbolsList)
					{
						if (symbolStoppedDefinition.hasSymbolStoppedSound)
						{
							// Stop sounds are lowercased symbol names numbered from 1; a symbol
							// ABC with numberOfStopSounds 2 adds abc_stopped_sound_1 and
							// abc_stopped_sound_2.
							for (int i = 0; i < symbolStoppedDefinition.numberOfStopSounds; i++)
							{
								int numberOfStop = i + 1;
								requiredSounds.Add(string.Format("{0}_stopped_sound_{1}", symbolStoppedDefinition.symbol.ToString().ToLower(), numberOfStop.ToString()));
							}
						}
					}
				}
				
				if (ms.data.RandomSpinSounds.Count > 0)
				{
					for (int index = 0; index < ms.data.RandomSpinSounds.Count; index ++)
					{
						requiredSounds.Add(ms.data.RandomSpinSounds[index]);
					}
				}

				// Bet sounds from data are requested only when HAS_BET_SOUND is set; otherwise a
				// non-empty list is ignored.
				if (ms.HAS_BET_SOUND && ms.data.BetSoundsList.Count > 0)
				{
					for (int index = 0; index < ms.data.BetSoundsList.Count; index ++)
					{
						requiredSounds.Add(ms.data.BetSoundsList[index]);
					}
				}

				// Win screen sound names are added for every machine, matching the unconditional
				// main prefabs in requiredPrefabs.
				requiredSounds.Add(ms.WIN_SCREENS_DEFINITIONS.bigWinScreen.soundPrefab);
				requiredSounds.Add(ms.WIN_SCREENS_DEFINITIONS.megaWinScreen.soundPrefab);
				requiredSounds.Add(ms.WIN_SCREENS_DEFINITIONS.ultraWinScreen.soundPrefab);
				// Random win sounds require both the data flag and at least one entry in
				// RANDOM_SOUNDS_LIST.
				if (ms.data.useRandomWinSounds && ms.RANDOM_SOUNDS_LIST.Count > 0)
				{
					foreach (string sound in ms.RANDOM_SOUNDS_LIST)
					{
						requiredSounds.Add(sound);
					}
				}

				// Distinct removes names supplied by more than one source before returning a new
				// list.
				return requiredSounds.Distinct().ToList();
			}
		}
		
		public override List<string> requiredTextAssets
		{
			get 
			{ 
				return _requiredTextAssets; 
			}
		}
		
		public override List<string> extraSounds
		{
			get 
			{ 
				// Returns the inspector list itself, with no machine-based additions and no
				// Distinct pass.
				return m_ExtraSounds; 
			}
		}
		
		public override List<string> extraPrefabs
		{
			get 
			{
				// Collects every generated symbol graphic name first, then sprite-animation prefab
				// names from two passes over the symbols.
				List<string> extraPrefabs = new List<string>();

				MachineSettings machineSettings = GetComponent<MachineSettings>();

				foreach(SymbolGeneratedGraphicPrefabNames symbolGeneratedGraphicPrefabNames in machineSettings.SYMBOL_GENERATED_GRAPHIC_PREFAB_DEFINATIONS.symbolsList)
				{
					foreach(string prefabName in symbolGeneratedGraphicPrefabNames.GeneratedSymbolPrefabGraphicNames)
					{
						extraPrefabs.Add(prefabName);
					}
				}

				// Adding Sprite Animation prefabs
				List<string> symbolsList = new List<string>();

				// The first pass walks every value of the OddsData.SYMBOLS enum, keeping only
				// symbols whose sprite definitions report a SPRITE_ANIMATION type.
				foreach (OddsData.SYMBOLS item in System.Enum.GetValues(typeof(OddsData.SYMBOLS)))
				{
					bool hasSpriteAnimation = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(item, AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION);

					if (!hasSpriteAnimation)
					{
						continue;
					}

					List<string> symbolSprites = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(item);
					List<string> tallSymbolSprites = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetTallSymbolSpriteNames(item);

					// Tall sprite names take precedence whenever the symbol has any; regular names
					// are used only when the tall list is empty.
					List<string> spritesToUse = tallSymbolSprites.Count > 0 ? tallSymbolSprites : symbolSprites;

					symbolsList.AddRange(spritesToUse);

					foreach (string spriteName in spritesToUse)
					{
						symbolsList.Add(spriteName);
					}
				}
				//reffresh the height configuration and request it for all the symbol
				machineSettings.HEIGHT_CONFIGURATION.Refreash();
				// The second pass covers the string-keyed symbols from the refreshed height
				// configuration's dimension list, using the string overloads of the same sprite
				// lookups.
				List<string> symbolNames = machineSettings.HEIGHT_CONFIGURATION.getFullSymbolDimensionList().Keys.ToList();

				foreach (string symbol in symbolNames)
				{
					bool hasSpriteAnimation = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(symbol, AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION);

					if (!hasSpriteAnimation)
					{
						continue;
					}

					List<string> symbolSprites = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(symbol);

					foreach (string spriteName in symbolSprites)
					{
						// The Contains check skips names the first pass already added, so a symbol
						// reached through both passes is not listed again from here.
						if (!symbolsList.Contains(spriteName))
						{
							symbolsList.Add(spriteName);
						}
					}
				}

				// Create list with prefabs based on the sprite names
				foreach (string spriteName in symbolsList)
				{
					// The blank sprite gets no animation prefab; any other name abc becomes
					// abc_symbol_spriteAnimationPrefab.
					if (spriteName != "blank")
					{
						extraPrefabs.Add(spriteName + "_symbol_spriteAnimationPrefab");
					}
				}

				// Unlike requiredPrefabs, this list is returned without a Distinct pass.
				return extraPrefabs; 
			}
		}
		
		public override List<string> requiredScenes
		{
			get
			{
				List<string> requiredScenes = new List<string>();

				MachineSettings ms = GetComponent<MachineSettings>();

				// Scenes are requested only when data asks for scenes instead of screens;
				// otherwise an empty list is returned, never null.
				if(ms.data.useScenesInsteadOfScreens)
				{
					requiredScenes.Add("SceneLevelUp");
					requiredScenes.Add("SceneWinScatter");
					requiredScenes.Add("SceneWinBig");
					requiredScenes.Add("SceneWinMega");
					requiredScenes.Add("SceneWinUltra");
				}

				return requiredScenes;
			}
		}
	}
}
