using System.Collections.Generic;
using MelriRia;
using UnityEngine;

/// <summary>
/// Cascade rule where the symbols of every line win (and the cells the extensions name) are cleared,
/// the symbols above fall into the gaps, and new symbols drop in from the top (row 0 is the top).
/// A step cascades again while it has a line win or an extension asks for it.
/// </summary>
public class CascadingLogic : ICascadeLogic
{
	protected List<ICascadeLogicExtension> extensions = new List<ICascadeLogicExtension>();
	/// <summary>Cells (reel, row) cleared from the last grid, handed to the next grid's result set.</summary>
	protected List<Vector2> lastCascadedSymbols = new List<Vector2>();

	public void reset()
	{
		lastCascadedSymbols.Clear();
	}

	public void addExtension(ICascadeLogicExtension extension)
	{
		if (extension != null && !extensions.Contains(extension))
		{
			extensions.Add(extension);
		}
	}

	public bool shouldCollapse(CascadingSpinResult results)
	{
		if (results.lineWinsList != null && results.lineWinsList.Count > 0)
		{
			return true;
		}
		foreach (ICascadeLogicExtension extension in extensions)
		{
			if (extension.shouldCascade(results))
			{
				return true;
			}
		}
		return false;
	}

	public ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] symbols, List<WinningSymbolsCombination> lineWins)
	{
		lastCascadedSymbols.Clear();
		bool[][] cleared = new bool[symbols.Length][];
		for (int reel = 0; reel < symbols.Length; reel++)
		{
			cleared[reel] = new bool[symbols[reel].Length];
		}
		if (lineWins != null)
		{
			foreach (WinningSymbolsCombination win in lineWins)
			{
				foreach (Vector2 cell in win.winningSymbols)
				{
					markCleared(cleared, cell);
				}
			}
		}
		foreach (ICascadeLogicExtension extension in extensions)
		{
			List<Vector2> cells = extension.getCascadeSymbolsToCascade(symbols);
			if (cells == null)
			{
				continue;
			}
			foreach (Vector2 cell in cells)
			{
				markCleared(cleared, cell);
			}
		}
		return layOut(symbols, cleared);
	}

	private void markCleared(bool[][] cleared, Vector2 cell)
	{
		int reel = (int)cell.x;
		int row = (int)cell.y;
		if (reel < 0 || reel >= cleared.Length || row < 0 || row >= cleared[reel].Length || cleared[reel][row])
		{
			return;
		}
		cleared[reel][row] = true;
		lastCascadedSymbols.Add(new Vector2(reel, row));
	}

	/// <summary>Lets the kept symbols of each reel fall to the bottom; the cleared cells end up on top.</summary>
	protected virtual ResultSymbolData[][] layOut(ResultSymbolData[][] symbols, bool[][] cleared)
	{
		ResultSymbolData[][] collapsed = new ResultSymbolData[symbols.Length][];
		for (int reel = 0; reel < symbols.Length; reel++)
		{
			collapsed[reel] = new ResultSymbolData[symbols[reel].Length];
			int target = symbols[reel].Length - 1;
			for (int row = symbols[reel].Length - 1; row >= 0; row--)
			{
				if (!cleared[reel][row])
				{
					collapsed[reel][target] = symbols[reel][row];
					target--;
				}
			}
		}
		return collapsed;
	}

	public void addDataToResultSet(ResultSet resultSet)
	{
		if (lastCascadedSymbols.Count == 0)
		{
			return;
		}
		CascadeSideExperienceData data = new CascadeSideExperienceData();
		data.symbolsToCascade = new List<Vector2>(lastCascadedSymbols);
		resultSet.AddSideExperienceResultData(data);
		lastCascadedSymbols.Clear();
	}
}
