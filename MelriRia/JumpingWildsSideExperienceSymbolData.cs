namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol that is a jumping wild: the cell it jumped from (-1 when it just
	/// landed) and the cell it is on. symbol and reelObject are set by the reel once the symbol
	/// is shown.
	/// </summary>
	public class JumpingWildsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int previousColumn;
		public int previousRow;
		public int column;
		public int row;
		public string originalItemIdentifier;
		public int originalSymbolIdentifier;
		public Symbol symbol;
		public Reel reelObject;

		public JumpingWildsSideExperienceSymbolData(int previousColumn, int previousRow, int column, int row, string originalItemIdentifier, int originalSymbolIdentifier)
		{
			this.previousColumn = previousColumn;
			this.previousRow = previousRow;
			this.column = column;
			this.row = row;
			this.originalItemIdentifier = originalItemIdentifier;
			this.originalSymbolIdentifier = originalSymbolIdentifier;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.JUMPING_WILDS_EXPERIENCE; }
		}
	}
}
