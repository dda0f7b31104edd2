using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the raccoon hood experience and of its parts (lucky hammer, lucky
	/// sword, lucky arrows and lucky wild arrows).
	/// </summary>
	[Serializable]
	public class RaccoonHoodConfiguration
	{
		public bool hasRaccoonHoodExperience;
		public LuckyHammerConfiguration luckyHammerConfiguration = new LuckyHammerConfiguration();
		public LuckySwordConfiguration luckySwordConfiguration = new LuckySwordConfiguration();
		public LuckyArrowsConfiguration luckyArrowsConfiguration = new LuckyArrowsConfiguration();
		public LuckyWildArrowsConfiguration luckyWildArrowsConfiguration = new LuckyWildArrowsConfiguration();
	}

	/// <summary>
	/// Lucky hammer: experienceOdds is the chance in percent that it plays on a spin.
	/// </summary>
	[Serializable]
	public class LuckyHammerConfiguration
	{
		public bool hasLuckyHammerExperience;
		public int experienceOdds;
	}

	/// <summary>
	/// Lucky sword: with experienceOdds percent, the low symbols turn into weighted high symbols.
	/// </summary>
	[Serializable]
	public class LuckySwordConfiguration
	{
		public bool hasLuckySwordExperience;
		public int experienceOdds;
		public List<OddsData.SYMBOLS> lowSymbolsList = new List<OddsData.SYMBOLS>();
		public List<WeightedSymbolOdds> HighSymbols = new List<WeightedSymbolOdds>();
	}

	/// <summary>
	/// Lucky arrows: with experienceOdds percent, numberOfSymbolsToTransform of the symbols in
	/// symbolsToSubstituteList (half on each side of the reels) turn into weighted symbols.
	/// </summary>
	[Serializable]
	public class LuckyArrowsConfiguration
	{
		public bool hasLuckyArrowsExperience;
		public int experienceOdds;
		public int numberOfSymbolsToTransform;
		public List<OddsData.SYMBOLS> symbolsToSubstituteList = new List<OddsData.SYMBOLS>();
		public List<WeightedSymbolOdds> SymbolsTransfromIntoList = new List<WeightedSymbolOdds>();
	}

	/// <summary>
	/// Lucky wild arrows: the lucky arrows experience that shoots wilds.
	/// </summary>
	[Serializable]
	public class LuckyWildArrowsConfiguration
	{
		public bool hasLuckyWildArrowsExperience;
		public LuckyArrowsConfiguration luckyArrowsConfiguration = new LuckyArrowsConfiguration();
	}
}
