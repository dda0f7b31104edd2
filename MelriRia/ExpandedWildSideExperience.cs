namespace MelriRia
{
	/// <summary>
	/// Expanded wilds: a wild that lands expands over its whole reel before the win is calculated.
	/// Every cell of an expanded reel carries WildExpandedSideExperienceSymbolData with its original
	/// identifiers (isInTheMiddle marks the cell of the middle row, where the expansion is centred),
	/// and the spin carries the result data when any reel expanded.
	/// </summary>
	public class ExpandedWildSideExperience : SideExperienceHooks
	{
		public ExpandedWildSideExperience(SideExperiencesConfiguration.ExpandedWildsConfiguration configuration, ISymbolsGenerator symbolsGenerator)
		{
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			bool expanded = false;
			for (int column = 0; column < symbols.Length; column++)
			{
				if (symbols[column] == null)
				{
					continue;
				}
				ResultSymbolData wild = System.Array.Find(symbols[column], s => s.symbolIdentifier == (int)OddsData.SYMBOLS.WILD);
				if (wild == null)
				{
					continue;
				}
				expanded = true;
				for (int row = 0; row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					symbol.AddSideExperienceData(new WildExpandedSideExperienceSymbolData(symbol.itemIdentifier, symbol.symbolIdentifier, row == symbols[column].Length / 2, column));
					symbol.setSymbolDimensions(wild);
				}
			}
			if (expanded)
			{
				resultSet.AddSideExperienceResultData(new WildExpandedSideExperienceResultData());
			}
		}
	}
}
