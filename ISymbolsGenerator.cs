using System.Collections.Generic;

/// <summary>
/// Draws the item identifiers of a spin's grid, indexed [reel][row].
/// </summary>
public interface ISymbolsGenerator
{
	/// <summary>The grid of a spin; oddsList holds the symbol odds of each reel.</summary>
	string[][] generate(int columns, int rows, List<OddsData> oddsList);
	/// <summary>Tells the generator whether the coming spins are free spins.</summary>
	void setIsFreeSpin(bool isFreeSpin);
}
