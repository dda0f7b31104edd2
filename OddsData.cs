/*
 * Holds a slot machine's per-symbol probabilities plus two flying-sack settings, keyed by item
 * identifier strings. Symbol odds are added or updated through setOddsForSymbol, either directly,
 * by enum name, or for every symbol of a type listed in a height configuration. Copy and Clone
 * give an independent list whose length matches the source.
 */
using System.Collections.Generic;
using System;

public class OddsData
{
	public static readonly int SYMBOLS_NUM = 17;

	public enum SYMBOLS
	{
		NORMAL_1 = 0,
		NORMAL_2 = 1,
		NORMAL_3 = 2,
		NORMAL_4 = 3,
		NORMAL_5 = 4,
		NORMAL_6 = 5,
		NORMAL_7 = 6,
		NORMAL_8 = 7,
		SCATTER = 8,
		BONUS = 9,
		WILD = 10,
		JACKPOT = 11,
		NORMAL_9 = 12,
		NORMAL_10 = 13,
		NORMAL_11 = 14,
		MYSTERY_BOX = 15,
		NORMAL_12 = 16
	};

	public OddsData() 
	{
		odds = new List<SymbolOddsData>();
	}

	/// <summary>
	/// Leaves odds null until Copy runs, which is why Copy creates the list when it is missing.
	/// </summary>
	public OddsData(OddsData oddsConstuctor) 
	{
		Copy(oddsConstuctor);
	}
	
	public List<SymbolOddsData> odds { get; private set; }
	public int flyingSackOdds { get; private set; }
	public int minIntervalBetweenFlyingSacks { get; private set; }


	/// <summary>
	/// The returned strings equal the enum member names, so they match the identifiers
	/// setOddForSymbol stores.
	/// </summary>
	public static string getItemIdentifierString(SYMBOLS symbolEnum)
	{
		switch (symbolEnum)
		{
		case SYMBOLS.NORMAL_1:
			return "NORMAL_1";
		case SYMBOLS.NORMAL_2:
			return "NORMAL_2";
		case SYMBOLS.NORMAL_3:
			return "NORMAL_3";
		case SYMBOLS.NORMAL_4:
			return "NORMAL_4";
		case SYMBOLS.NORMAL_5:
			return "NORMAL_5";
		case SYMBOLS.NORMAL_6:
			return "NORMAL_6";
		case SYMBOLS.NORMAL_7:
			return "NORMAL_7";
		case SYMBOLS.NORMAL_8:
			return "NORMAL_8";
		case SYMBOLS.SCATTER:
			return "SCATTER";
		case SYMBOLS.BONUS:
			return "BONUS";
		case SYMBOLS.WILD:
			return "WILD";
		case SYMBOLS.JACKPOT:
			return "JACKPOT";
		case SYMBOLS.NORMAL_9:
			return "NORMAL_9";
		case SYMBOLS.NORMAL_10:
			return "NORMAL_10";
		case SYMBOLS.NORMAL_11:
			return "NORMAL_11";
		case SYMBOLS.NORMAL_12:
			return "NORMAL_12";
		case SYMBOLS.MYSTERY_BOX:
			return "MYSTERY_BOX";
		// Any unlisted value falls through to NORMAL_1.
		default:
			return "NORMAL_1";
		}
	}

	/// <summary>
	/// Resizes this list to the source's length before copying element by element: with 5 local
	/// entries and 3 in the source, RemoveRange(3, 2) trims two; with 2 local and 4 in the source,
	/// two NORMAL_1 placeholders are appended and then overwritten.
	/// </summary>
	public void Copy(OddsData oddsConstuctor)
	{
		if (odds == null)
		{
			odds = new List<SymbolOddsData>();
		}
		if (oddsConstuctor.odds.Count < odds.Count)
		{
			odds.RemoveRange(oddsConstuctor.odds.Count, odds.Count - oddsConstuctor.odds.Count);
		}

		for (int i = 0; i < oddsConstuctor.odds.Count; i++)
		{
			SymbolOddsData symbolOddsCopy = oddsConstuctor.odds[i];
			if (odds.Count <= i)
			{
				odds.Add(new SymbolOddsData(OddsData.SYMBOLS.NORMAL_1));
			}
			// Existing element objects stay in this list and receive the source data through their
			// own Copy.
			odds[i].Copy(symbolOddsCopy);
		}
		flyingSackOdds = oddsConstuctor.flyingSackOdds;
		minIntervalBetweenFlyingSacks = oddsConstuctor.minIntervalBetweenFlyingSacks;
	}

	/// <summary>
	/// Returns the first entry whose itemIdentifier matches, or null when none does.
	/// </summary>
	public SymbolOddsData getOddForSymbol(string itemId)
	{
		return odds.Find(x => x.itemIdentifier == itemId);
	}

	public OddsData Clone()
	{
		OddsData clone = new OddsData(this);
		return clone;
	}

	// Notice use of ItemIdentifier over symbolIdentifier
	// Can cause cross contamination errors if multiple symbols are the same type
	public void setOddForAllSymbolsOfType(OddsData.SYMBOLS symbolToSet, int odd, MelriRia.HeightConfiguration heightConfig)
	{
		foreach (MelriRia.SymbolDimensions symbolData in heightConfig.getAllSymbolsWithType(symbolToSet))
		{
			setOddsForSymbol(symbolData.symbolIdentifier, symbolData.itemIdentifier, odd);
		}
	}

	public void setOddForSymbol(OddsData.SYMBOLS symbolToSet, int odd)
	{
		// Uses the symbol enum name as the item identifier
		setOddsForSymbol(symbolToSet, symbolToSet.ToString(), odd);
	}
	public void setOddsForSymbol(OddsData.SYMBOLS symbolType, string itemIdentifier, int probability)
	{
		// Matching is by itemIdentifier alone; symbolType is used only when a new entry has to be
		// appended.
		SymbolOddsData symbolOdd = odds.Find(x => x.itemIdentifier == itemIdentifier);
		if (symbolOdd != null)
		{
			symbolOdd.probability = probability;
		}
		else
		{
			SymbolOddsData newSymbolOdd = new SymbolOddsData(symbolType, probability, itemIdentifier);
			odds.Add(newSymbolOdd);
		}
	}

	public override string ToString()
	{
		string oddsString = string.Empty;
		foreach (SymbolOddsData oddsData in odds)
		{
			// Each entry becomes a newline-separated "identifier probability" pair inside the
			// formatted summary.
			oddsString += " \n " + oddsData.itemIdentifier + " " + oddsData.probability;
		}

		return string.Format("[OddsData: odds={0}\n, flyingSackOdds={1}, minIntervalBetweenFlyingSacks={2}]", oddsString, flyingSackOdds, minIntervalBetweenFlyingSacks);
	}
}
