using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Cascade rule of the dragon chili machine: besides the line wins, every place where a pattern
	/// of cells holds one and the same regular symbol burns away (cascades). Paid spins look for the
	/// small dragon's patterns; free spins (useFreeSpinsCascade) for the big dragon's, which add a
	/// taller one. The patterns found on the last grid stay in currentPatternsToCascade, each as the
	/// cells (reel, row) it covers, for the side experience to send with the result.
	/// </summary>
	public class CascadePatternExtension : ICascadeLogicExtension
	{
		/// <summary>One cell of a pattern: x the reel, y the row.</summary>
		public class CascadePoint
		{
			public int x;
			public int y;

			public CascadePoint(int x, int y)
			{
				this.x = x;
				this.y = y;
			}
		}

		/// <summary>Shapes of the small dragon, as offsets from their top left cell: a 2x2 square.</summary>
		public static readonly CascadePoint[][] PATTERNS = {
			new[] { new CascadePoint(0, 0), new CascadePoint(1, 0), new CascadePoint(0, 1), new CascadePoint(1, 1) },
		};

		/// <summary>Shapes of the big dragon: the square and a column of three.</summary>
		public static readonly CascadePoint[][] FREE_SPINS_PATTERNS = {
			new[] { new CascadePoint(0, 0), new CascadePoint(1, 0), new CascadePoint(0, 1), new CascadePoint(1, 1) },
			new[] { new CascadePoint(0, 0), new CascadePoint(0, 1), new CascadePoint(0, 2) },
		};

		public bool useFreeSpinsCascade;
		public List<List<CascadePoint>> currentPatternsToCascade = new List<List<CascadePoint>>();

		public bool shouldCascade(CascadingSpinResult results)
		{
			findPatterns(results.resultSet.actualSymbols);
			return currentPatternsToCascade.Count > 0;
		}

		public List<Vector2> getCascadeSymbolsToCascade(ResultSymbolData[][] resultSet)
		{
			List<Vector2> cells = new List<Vector2>();
			foreach (List<CascadePoint> pattern in currentPatternsToCascade)
			{
				foreach (CascadePoint point in pattern)
				{
					Vector2 cell = new Vector2(point.x, point.y);
					if (!cells.Contains(cell))
					{
						cells.Add(cell);
					}
				}
			}
			return cells;
		}

		private void findPatterns(ResultSymbolData[][] symbols)
		{
			currentPatternsToCascade = new List<List<CascadePoint>>();
			foreach (CascadePoint[] shape in useFreeSpinsCascade ? FREE_SPINS_PATTERNS : PATTERNS)
			{
				for (int reel = 0; reel < symbols.Length; reel++)
				{
					for (int row = 0; row < symbols[reel].Length; row++)
					{
						List<CascadePoint> found = match(symbols, shape, reel, row);
						if (found != null)
						{
							currentPatternsToCascade.Add(found);
						}
					}
				}
			}
		}

		/// <summary>The cells of the shape placed at (reel, row), when they all hold the same regular symbol.</summary>
		private static List<CascadePoint> match(ResultSymbolData[][] symbols, CascadePoint[] shape, int reel, int row)
		{
			List<CascadePoint> cells = new List<CascadePoint>();
			string itemIdentifier = null;
			foreach (CascadePoint offset in shape)
			{
				int x = reel + offset.x;
				int y = row + offset.y;
				if (x >= symbols.Length || y >= symbols[x].Length || symbols[x][y] == null)
				{
					return null;
				}
				ResultSymbolData symbol = symbols[x][y];
				if (!((OddsData.SYMBOLS)symbol.symbolIdentifier).ToString().StartsWith("NORMAL_"))
				{
					return null;
				}
				if (itemIdentifier == null)
				{
					itemIdentifier = symbol.itemIdentifier;
				}
				else if (symbol.itemIdentifier != itemIdentifier)
				{
					return null;
				}
				cells.Add(new CascadePoint(x, y));
			}
			return cells;
		}
	}
}
