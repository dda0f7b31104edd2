using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Size of a machine's reel grid: rows and columns, and the number of visible symbols on each
	/// reel (shorter than numOfRows on ragged layouts).
	/// </summary>
	public class MachineTableDimensions
	{
		public int numOfRows;
		public int numOfColumns;
		public List<int> reelLengths = new List<int>();
	}
}
