namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol that the all ways wild experience made wild, with its original
	/// identifiers. symbol is set by the reel once the symbol is shown.
	/// </summary>
	public class AllWaysWildSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string originalItemIdentifier;
		public int originalSymbolIdentifier;
		public Symbol symbol;

		public AllWaysWildSideExperienceSymbolData(string originalItemIdentifier, int originalSymbolIdentifier)
		{
			this.originalItemIdentifier = originalItemIdentifier;
			this.originalSymbolIdentifier = originalSymbolIdentifier;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE; }
		}
	}
}
