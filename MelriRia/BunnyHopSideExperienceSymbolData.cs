namespace MelriRia
{
	/// <summary>
	/// Marks the dice symbol that moves the bunny. symbol is set by the reel once the symbol is
	/// shown.
	/// </summary>
	public class BunnyHopSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.BUNNY_HOP_DATA; }
		}
	}
}
