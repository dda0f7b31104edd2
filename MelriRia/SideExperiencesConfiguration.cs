using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRia
{
	/// <summary>
	/// The side experiences part of a machine's settings (MachineSettingsData.sideExperiencesConfiguration),
	/// read from MachineSettings.xml. Each flag or configuration turns one side experience on for the
	/// machine; everything is off by default, so a plain machine leaves this element empty.
	/// </summary>
	[Serializable]
	public class SideExperiencesConfiguration
	{
		/// <summary>Blank symbols put between the regular symbols of a reel.</summary>
		[Serializable]
		public class BlankSymbolPaddingConfiguration
		{
			public bool hasBlankPadding;
			/// <summary>Item identifier of the blank symbol.</summary>
			public string symbolIdentifier;
			/// <summary>Chance (0..1) that a reel starts with a blank instead of a symbol.</summary>
			public float firstSymbolBlankOnReelOdds;
		}

		[Serializable]
		public class BunnyHopConfiguration
		{
			public bool hasBunnyHopSideExperience;
		}

		[Serializable]
		public class ConsecutiveWinsConfiguration
		{
			public bool hasConsecutiveWinsSideExperience;
			public List<ConsecutiveWinsSymbols> symbolsList = new List<ConsecutiveWinsSymbols>();
		}

		[Serializable]
		public class ExpandedWildsConfiguration
		{
			public bool hasExpandedWilds;
		}

		[Serializable]
		public class MirrorReelsConfiguration
		{
			public bool hasMirrorReelsExperience;
		}

		[Serializable]
		public class PuzzleConfiguration
		{
			public bool hasPuzzleSideExperience;
			public List<string> availablePuzzleAtlases = new List<string>();
		}

		[Serializable]
		public class TallSymbolLockConfiguration
		{
			public bool hasSymbolLockSideExperience;
			public OddsData.SYMBOLS symbolToLock = OddsData.SYMBOLS.WILD;
		}

		[Serializable]
		public class TimeChallengeConfiguration
		{
			/// <summary>When set, each new challenge is picked at random instead of in turn.</summary>
			public bool randomChallenges;
			public TimeChallengeDefinition[] definitions = new TimeChallengeDefinition[0];
			/// <summary>Place of the timed challenge among the ordered side experiences.</summary>
			public int order;
		}

		[Serializable]
		public class WildMultiplierConfiguration
		{
			public bool onlyInScatter;
			public bool sharedMultiplier;
			public WeightedValue[] multiplierValues = new WeightedValue[0];
			public OddsData.SYMBOLS targetSymbol = OddsData.SYMBOLS.WILD;
		}

		/// <summary>Default odds of the wild dragon experience (its JSON odds may replace them).</summary>
		[Serializable]
		public class WildDragonValues
		{
			public bool DisableDuringStickyWilds;
			public float SymbolReplaceOdds;
			public float FreeSpinSymbolReplaceOdds;
			public float BuildupDisplayOdds;
			public float ExperienceDisplayOdds;
			public float FreeSpinExperienceDisplayOdds;
		}

		/// <summary>Default values of the select-constant-reel-by-item experience.</summary>
		[Serializable]
		public class SelectConstReelValues
		{
			public string[] ItemsToCollectNames = new string[0];
			public int[] ThresholdsToChangeReelTag = new int[0];
			public string[] ReelTags = new string[0];
			public string[] ItemsToAnimateEndOfFreeSpinNames = new string[0];
		}

		/// <summary>One feature reel set offered for free spins, with the free spins it gives.</summary>
		[Serializable]
		public class FeatureReel
		{
			public int freeSpins;
		}

		public bool useSideExperienceOrders;

		public bool has3dReelsExperience;
		public bool hasAllWaysWildSideExperience;
		public bool hasCoinRain;
		public bool hasDetectReelStateExperience;
		public bool hasDragonChiliSideExperience;
		public bool hasEnforceReelStateExperience;
		public bool hasFreeSpinsConstReelChangeSideExprerience;
		public bool hasFreeSpinsNumberGeneratorSideExperience;
		public bool HasFrenzyExperience;
		public bool hasGenieSideExperience;
		public bool hasJumpingWildsExperience;
		public bool hasLuckyCallExperience;
		public bool hasMatchAnySideExperience;
		public bool hasNightOfTheWolfExperience;
		public bool hasOddsTableCangeForFreeSpinsExperience;
		public bool hasOnReelsWildSideExperience;
		public bool hasRespinSideExperience;
		public bool hasRespinsLeftIndication;
		public bool hasScatterToStickyWildSideExperience;
		public bool hasSecondStrikeSideExperience;
		public bool hasSelectConstReelSideExprerience;
		public bool hasStickySymbolsSideExperience;
		public bool hasSymbolOddsScatterChangeSideExperience;
		public bool hasSymbolSideBarSideExperience;
		public bool hasSymbolsRewardFreeSpinsExperience;
		public bool hasSymbolsToWildSideExperience;
		public bool hasSymbolSwappingSideExperience;
		public bool hasTeslaCoilExperience;
		public bool hasTimedChallengeExperience;
		public bool hasTornadoSideExperience;
		public bool hasWildDragonSideExperience;
		public bool hasWildMultiplierSideExperience;
		public bool hasWildPathSideExperience;
		public bool hasWildTunesSideExperience;
		public bool useDancingWildSideExperience;
		public bool useNodeSideExperience;
		public bool useSymbolCollectAndRevealSideExperience;
		public bool useSymbolTransformSideExperience;

		/// <summary>Sticky symbols also run on the first spin of a scatter round.</summary>
		public bool stickyOnFirstScatterSpin;
		/// <summary>Sticky symbols also run on spins that show scatters (symbol swapping machines).</summary>
		public bool runStickyOnScatters;
		public bool enableStickyParticleOnReelStop;

		public AdditionalFreeSpinsFromSymbolConfiguration additionalFreeSpinsFromSymbolConfiguration = new AdditionalFreeSpinsFromSymbolConfiguration();
		public BlankSymbolPaddingConfiguration blankSymbolPaddingConfiguration = new BlankSymbolPaddingConfiguration();
		public BunnyHopConfiguration bunnyHopSideExperienceConfiguration = new BunnyHopConfiguration();
		public CluedoSideExperienceConfiguration CluedoSideExperienceConfiguration = new CluedoSideExperienceConfiguration();
		public ConsecutiveWinsConfiguration consecutiveWinsSideExperienceConfiguration = new ConsecutiveWinsConfiguration();
		public DancingWildConfiguration dancingWildConfiguration = new DancingWildConfiguration();
		public DetectReelStateConfiguration detectReelStateConfiguration = new DetectReelStateConfiguration();
		public ExpandedWildsConfiguration expandedWildsConfiguration = new ExpandedWildsConfiguration();
		public FeatureReel[] featureReels = new FeatureReel[0];
		public HotRoadExperienceConfigutarions HotRoadExperienceConfigutarions = new HotRoadExperienceConfigutarions();
		public JackpotSideExperienceConfiguration jackpotSideExperienceConfiguration = new JackpotSideExperienceConfiguration();
		public MirrorReelsConfiguration mirrorReelsConfiguration = new MirrorReelsConfiguration();
		/// <summary>Its graph is an asset the machine's prefab references; it has no XML form.</summary>
		[XmlIgnore]
		public NodeConfiguration nodeConfiguration = new NodeConfiguration();
		public PuzzleConfiguration puzzleSideExperienceConfiguration = new PuzzleConfiguration();
		public RaccoonHoodConfiguration raccoonHoodConfiguration = new RaccoonHoodConfiguration();
		public RewardFromSymbolSideExperienceConfiguration rewardFromSymbolSideExperienceConfiguration = new RewardFromSymbolSideExperienceConfiguration();
		public RewardOnTriggerSideExperienceConfiguration rewardOnTriggerSideExperienceConfiguration = new RewardOnTriggerSideExperienceConfiguration();
		public SelectConstReelValues selectConstReelValues = new SelectConstReelValues();
		/// <summary>Item identifiers the symbol side bar collects.</summary>
		public List<string> sideBarSymbolToCollect = new List<string>();
		public StickyLineWinsDuringRespinSideExperienceConfiguration stickyLineWinsDuringRespinSideExperienceConfiguration = new StickyLineWinsDuringRespinSideExperienceConfiguration();
		public SymbolPopulationOddsSideExperienceConfiguration symbolPopulationOddsSideExperienceConfiguration = new SymbolPopulationOddsSideExperienceConfiguration();
		public SymbolSideBarConfiguration symbolSideBarConfiguration = new SymbolSideBarConfiguration();
		public SymbolsRewardFreeSpinsConfiguration symbolsRewardFreeSpinsConfiguration = new SymbolsRewardFreeSpinsConfiguration();
		public SymbolsToWildConfiguration symbolsToWildConfiguration = new SymbolsToWildConfiguration();
		public SymbolSwappingConfiguration symbolSwappingConfiguration = new SymbolSwappingConfiguration();
		/// <summary>Default chance (0..1) that a spin swaps symbols.</summary>
		public float symbolSwappingOdds;
		/// <summary>Default weights of how many symbols a swap changes (index = count - 1).</summary>
		public int[] oddsPerNumOfSymbolsToSwap = new int[0];
		public SymbolTransformConfiguration symbolTransformConfiguration = new SymbolTransformConfiguration();
		public TallSymbolLockConfiguration tallSymbolLockSideExperienceConfiguration = new TallSymbolLockConfiguration();
		public ThunderCatSideExperienceConfigurations thunderCatSideExperienceConfigurations = new ThunderCatSideExperienceConfigurations();
		public TimeChallengeConfiguration timeChallengeConfiguration = new TimeChallengeConfiguration();
		public WildDragonValues wildDragonValues = new WildDragonValues();
		public WildLineWinMultiplierSideExperienceConfiguration wildLineWinMultiplierSideExperienceConfiguration = new WildLineWinMultiplierSideExperienceConfiguration();
		public WildMultiplierConfiguration wildMultiplierSideExperienceConfiguration = new WildMultiplierConfiguration();
		/// <summary>Item identifier of the symbol the wild path runs to.</summary>
		public string wildPathSpecialSymbol;
		public WonderlandMagicSideExperienceConfigurations wonderlandMagicSideExperienceConfigurations = new WonderlandMagicSideExperienceConfigurations();
	}
}
