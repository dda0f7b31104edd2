using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One win found on the grid: the pay line it lies on (0 for scatter, ways and other special wins),
	/// the cells that make it up as (reel, row), the amount it pays (for a scatter, the free spins it
	/// gives) and the symbol that pays.
	/// </summary>
	public class WinningSymbolsCombination
	{
		public int winningLine;
		public List<Vector2> winningSymbols;
		public long winAmount;
		public OddsData.SYMBOLS symbolType;
		/// <summary>Cells of the win that the line drawing skips.</summary>
		public List<Vector2> winningSymbolsToIgnoreOnLineDrawing = new List<Vector2>();
		/// <summary>Set when the win is shown without drawing its line.</summary>
		public bool doNotShowWinningLine;

		public WinningSymbolsCombination(int winningLine, List<Vector2> winningSymbols, long winAmount, OddsData.SYMBOLS symbolType)
		{
			this.winningLine = winningLine;
			this.winningSymbols = winningSymbols ?? new List<Vector2>();
			this.winAmount = winAmount;
			this.symbolType = symbolType;
		}
	}
}
