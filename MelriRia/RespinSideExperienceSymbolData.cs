namespace MelriRia
{
	/// <summary>
	/// Marks a respin symbol that stays on the reels during the respins. symbol and reelObject are
	/// set by the reel once the symbol is shown.
	/// </summary>
	public class RespinSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string itemIdentifier;
		public bool isNew;
		public Symbol symbol;
		public Reel reelObject;

		public RespinSideExperienceSymbolData(string itemIdentifier, bool isNew)
		{
			this.itemIdentifier = itemIdentifier;
			this.isNew = isNew;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.RESPIN_EXPERIENCE; }
		}
	}
}
