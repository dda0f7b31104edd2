using System.Collections.Generic;
using MelriRia;

/// <summary>
/// Builds a machine's odds tables from its settings, for use until (or unless) the server sends
/// odds. A table has one OddsData per reel. With a symbol odds table in the settings, each symbol
/// type has its own weight on each reel (given to every symbol of that type) and added items their
/// own; without one, every symbol of the machine weighs the same on every reel: its entry in the
/// symbol odds list, else the odds of its dimensions.
/// </summary>
public static class DefaultOddsData
{
	public static OddsTypeData getDefaultOdds(MachineSettings machineSettings)
	{
		OddsTypeData oddsTypeData = createOddsTypeData(machineSettings, OddsType.RegularSpinsOdds);
		if (machineSettings.symbolOddsTable != null && machineSettings.symbolOddsTable.useSymbolOddsTable)
		{
			fillFromTable(oddsTypeData, machineSettings, machineSettings.symbolOddsTable);
		}
		else
		{
			fillFromSymbols(oddsTypeData, machineSettings);
		}
		return oddsTypeData;
	}

	public static OddsTypeData getFreeSpinOdds(MachineSettings machineSettings)
	{
		OddsTypeData oddsTypeData = createOddsTypeData(machineSettings, OddsType.FreeSpinsOdds);
		fillFromTable(oddsTypeData, machineSettings, machineSettings.freeSpinSymbolOddsTable);
		return oddsTypeData;
	}

	/// <summary>
	/// The additional table of the settings with this identifier, or null when the settings have no
	/// such table in use.
	/// </summary>
	public static OddsTypeData getOddsByIdentifier(MachineSettings machineSettings, string identifier)
	{
		if (machineSettings.symbolOddsTables == null)
		{
			return null;
		}
		foreach (SymbolOddsTableData table in machineSettings.symbolOddsTables)
		{
			if (table != null && table.useSymbolOddsTable && table.symbolOddsIdentifier == identifier)
			{
				OddsTypeData oddsTypeData = createOddsTypeData(machineSettings, OddsType.AdditionalOdds);
				fillFromTable(oddsTypeData, machineSettings, table);
				return oddsTypeData;
			}
		}
		return null;
	}

	private static OddsTypeData createOddsTypeData(MachineSettings machineSettings, OddsType type)
	{
		OddsTypeData oddsTypeData = new OddsTypeData((IFlyingSackOdds)machineSettings.data.flyingSackOdds);
		oddsTypeData.Type = type;
		return oddsTypeData;
	}

	private static void fillFromTable(OddsTypeData oddsTypeData, MachineSettings machineSettings, SymbolOddsTableData table)
	{
		HeightConfiguration heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
		int reels = machineSettings.GetMachineTableDimensions().numOfColumns;
		for (int reel = 0; reel < reels; reel++)
		{
			OddsData odds = new OddsData();
			foreach (SymbolOddsPerReel row in table.table)
			{
				if (row == null || row.odds == null || row.odds.Length == 0)
				{
					continue;
				}
				int odd = row.odds[reel < row.odds.Length ? reel : row.odds.Length - 1];
				odds.setOddForAllSymbolsOfType(row.symbol, odd, heightConfiguration);
			}
			if (table.tableAddedOdds != null)
			{
				foreach (CustomSymbolOddsPerReel added in table.tableAddedOdds)
				{
					if (added.odds == null || added.odds.Length == 0 || !heightConfiguration.hasItemID(added.itemName))
					{
						continue;
					}
					int odd = added.odds[reel < added.odds.Length ? reel : added.odds.Length - 1];
					odds.setOddsForSymbol(added.symbol, added.itemName, odd);
				}
			}
			oddsTypeData.Odds.Add(odds);
		}
	}

	private static void fillFromSymbols(OddsTypeData oddsTypeData, MachineSettings machineSettings)
	{
		HeightConfiguration heightConfiguration = machineSettings.HEIGHT_CONFIGURATION;
		List<int> symbolOddsList = machineSettings.SYMBOL_ODDS_LIST;
		int reels = machineSettings.GetMachineTableDimensions().numOfColumns;
		for (int reel = 0; reel < reels; reel++)
		{
			OddsData odds = new OddsData();
			foreach (SymbolDimensions dimensions in heightConfiguration.getFullSymbolDimensionList().Values)
			{
				int symbolIndex = (int)dimensions.symbolIdentifier;
				int odd = (symbolOddsList != null && symbolIndex < symbolOddsList.Count) ? symbolOddsList[symbolIndex] : dimensions.odds;
				odds.setOddsForSymbol(dimensions.symbolIdentifier, dimensions.itemIdentifier, odd);
			}
			oddsTypeData.Odds.Add(odds);
		}
	}
}
