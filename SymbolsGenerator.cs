using System.Collections.Generic;
using MelriRia;

/// <summary>
/// Draws a spin's grid from the symbol odds of each reel (reels past the last odds entry use the
/// last one). Each cell gets an item by weight among the items the machine has (and, for items kept
/// to some reels, that this reel allows). A symbol taller than one cell fills as many cells of the
/// reel. Special symbols (scatter, bonus, jackpot, mystery box) stay within the machine's limit per
/// spin and, where the settings say so, to one per reel.
/// </summary>
public class SymbolsGenerator : ISymbolsGenerator
{
	private static readonly OddsData.SYMBOLS[] SPECIAL_SYMBOLS =
	{
		OddsData.SYMBOLS.SCATTER, OddsData.SYMBOLS.BONUS, OddsData.SYMBOLS.JACKPOT, OddsData.SYMBOLS.MYSTERY_BOX
	};

	protected MachineSettings machineSettings;
	protected bool isFreeSpin;

	public SymbolsGenerator(MachineSettings machineSettings)
	{
		this.machineSettings = machineSettings;
	}

	public void setIsFreeSpin(bool isFreeSpin)
	{
		this.isFreeSpin = isFreeSpin;
	}

	public string[][] generate(int columns, int rows, List<OddsData> oddsList)
	{
		HeightConfiguration heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
		Dictionary<OddsData.SYMBOLS, int> specialCounts = new Dictionary<OddsData.SYMBOLS, int>();
		string[][] reels = new string[columns][];

		for (int reel = 0; reel < columns; reel++)
		{
			reels[reel] = new string[rows];
			OddsData odds = (oddsList != null && oddsList.Count > 0) ? oddsList[reel < oddsList.Count ? reel : oddsList.Count - 1] : null;
			HashSet<OddsData.SYMBOLS> specialsOnReel = new HashSet<OddsData.SYMBOLS>();

			int row = 0;
			while (row < rows)
			{
				SymbolOddsData picked = pick(odds, reel, heightConfiguration, specialCounts, specialsOnReel);
				string itemIdentifier;
				int height = 1;
				if (picked == null)
				{
					itemIdentifier = heightConfiguration.getDefaultIdentifierForType(OddsData.SYMBOLS.NORMAL_1);
				}
				else
				{
					itemIdentifier = picked.itemIdentifier;
					SymbolDimensions dimensions = heightConfiguration.getSymbolDimensionByItemId(itemIdentifier);
					height = dimensions != null && dimensions.height > 1 ? dimensions.height : 1;
					if (isSpecial(picked.symbolIdentifier))
					{
						int count;
						specialCounts.TryGetValue(picked.symbolIdentifier, out count);
						specialCounts[picked.symbolIdentifier] = count + 1;
						specialsOnReel.Add(picked.symbolIdentifier);
					}
				}
				for (int i = 0; i < height && row < rows; i++, row++)
				{
					reels[reel][row] = itemIdentifier;
				}
			}
		}
		return reels;
	}

	/// <summary>
	/// Fills the empty (null) cells of a collapsed cascade grid with new symbols drawn from the odds;
	/// the new cells are also returned as the cascaded symbols.
	/// </summary>
	public CascadeGenerateResultContainer generate(ResultSymbolData[][] collapsedSymbols, List<OddsData> oddsList)
	{
		HeightConfiguration heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
		Dictionary<OddsData.SYMBOLS, int> specialCounts = new Dictionary<OddsData.SYMBOLS, int>();
		List<ResultSymbolData> cascadedSymbols = new List<ResultSymbolData>();
		ResultSymbolData[][] filled = new ResultSymbolData[collapsedSymbols.Length][];

		for (int reel = 0; reel < collapsedSymbols.Length; reel++)
		{
			filled[reel] = new ResultSymbolData[collapsedSymbols[reel].Length];
			HashSet<OddsData.SYMBOLS> specialsOnReel = new HashSet<OddsData.SYMBOLS>();
			for (int row = 0; row < collapsedSymbols[reel].Length; row++)
			{
				ResultSymbolData kept = collapsedSymbols[reel][row];
				if (kept != null)
				{
					filled[reel][row] = kept;
					OddsData.SYMBOLS keptType = (OddsData.SYMBOLS)kept.symbolIdentifier;
					if (isSpecial(keptType))
					{
						int count;
						specialCounts.TryGetValue(keptType, out count);
						specialCounts[keptType] = count + 1;
						specialsOnReel.Add(keptType);
					}
				}
			}
			OddsData odds = (oddsList != null && oddsList.Count > 0) ? oddsList[reel < oddsList.Count ? reel : oddsList.Count - 1] : null;
			for (int row = 0; row < filled[reel].Length; row++)
			{
				if (filled[reel][row] != null)
				{
					continue;
				}
				SymbolOddsData picked = pick(odds, reel, heightConfiguration, specialCounts, specialsOnReel);
				string itemIdentifier = picked != null ? picked.itemIdentifier : heightConfiguration.getDefaultIdentifierForType(OddsData.SYMBOLS.NORMAL_1);
				SymbolDimensions dimensions = heightConfiguration.getSymbolDimensionByItemId(itemIdentifier);
				ResultSymbolData symbol = new ResultSymbolData(itemIdentifier, (int)dimensions.symbolIdentifier, dimensions.secondaryIdentifiers);
				if (isSpecial(dimensions.symbolIdentifier))
				{
					int count;
					specialCounts.TryGetValue(dimensions.symbolIdentifier, out count);
					specialCounts[dimensions.symbolIdentifier] = count + 1;
					specialsOnReel.Add(dimensions.symbolIdentifier);
				}
				filled[reel][row] = symbol;
				cascadedSymbols.Add(symbol);
			}
		}

		CascadeGenerateResultContainer container = new CascadeGenerateResultContainer();
		container.resultSymbols = filled;
		container.cascadedSymbols = cascadedSymbols;
		return container;
	}

	private static bool isSpecial(OddsData.SYMBOLS symbol)
	{
		return System.Array.IndexOf(SPECIAL_SYMBOLS, symbol) >= 0;
	}

	/// <summary>
	/// Weighted draw among the allowed items with a positive weight; null when none is left.
	/// </summary>
	private SymbolOddsData pick(OddsData odds, int reel, HeightConfiguration heightConfiguration,
		Dictionary<OddsData.SYMBOLS, int> specialCounts, HashSet<OddsData.SYMBOLS> specialsOnReel)
	{
		if (odds == null)
		{
			return null;
		}
		List<SymbolOddsData> allowed = new List<SymbolOddsData>();
		int totalWeight = 0;
		foreach (SymbolOddsData symbolOdds in odds.odds)
		{
			if (symbolOdds.probability <= 0 || !heightConfiguration.hasItemID(symbolOdds.itemIdentifier))
			{
				continue;
			}
			SymbolDimensions dimensions = heightConfiguration.getSymbolDimensionByItemId(symbolOdds.itemIdentifier);
			if (dimensions.isLimitedToSpecificReels && !dimensions.specificReelsList.Contains(reel))
			{
				continue;
			}
			if (isSpecial(symbolOdds.symbolIdentifier))
			{
				int count;
				specialCounts.TryGetValue(symbolOdds.symbolIdentifier, out count);
				if (count >= machineSettings.getLimitOfSpecialSymbol(symbolOdds.symbolIdentifier))
				{
					continue;
				}
				if (specialsOnReel.Contains(symbolOdds.symbolIdentifier) && machineSettings.ShouldLimitSpecailSymbolOnePerReel(symbolOdds.symbolIdentifier))
				{
					continue;
				}
			}
			allowed.Add(symbolOdds);
			totalWeight += symbolOdds.probability;
		}
		if (totalWeight <= 0)
		{
			return null;
		}
		int draw = UnityEngine.Random.Range(0, totalWeight);
		foreach (SymbolOddsData symbolOdds in allowed)
		{
			draw -= symbolOdds.probability;
			if (draw < 0)
			{
				return symbolOdds;
			}
		}
		return allowed[allowed.Count - 1];
	}
}
