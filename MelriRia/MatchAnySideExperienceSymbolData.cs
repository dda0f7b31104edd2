namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol turned into a wild by the match-any experience: which kind of wild
	/// it became and whether its identifier was changed. symbol and reelObject are set by the
	/// reel once the symbol is shown.
	/// </summary>
	public class MatchAnySideExperienceSymbolData : ISideExperienceSymbolData
	{
		public enum matchExperienceType
		{
			WILD,
			NORMAL_WILD,
			SPECIAL_WILD
		}

		public matchExperienceType experienceType;
		public bool identifierWasChanged;
		public string originalItemIdentifier;
		public int originalSymbolIdentifier;
		public Symbol symbol;
		public Reel reelObject;

		public MatchAnySideExperienceSymbolData(matchExperienceType experienceType, bool identifierWasChanged, string originalItemIdentifier, int originalSymbolIdentifier)
		{
			this.experienceType = experienceType;
			this.identifierWasChanged = identifierWasChanged;
			this.originalItemIdentifier = originalItemIdentifier;
			this.originalSymbolIdentifier = originalSymbolIdentifier;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.MATCH_ANY_EXPERIENCE; }
		}
	}
}
