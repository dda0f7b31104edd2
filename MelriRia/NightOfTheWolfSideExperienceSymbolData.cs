namespace MelriRia
{
	/// <summary>
	/// Marks a moon symbol of the night of the wolf experience and the coins it carries. symbol
	/// and reelObject are set by the reel once the symbol is shown.
	/// </summary>
	public class NightOfTheWolfSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public long moonValue;
		public Symbol symbol;
		public Reel reelObject;

		public NightOfTheWolfSideExperienceSymbolData(long moonValue)
		{
			this.moonValue = moonValue;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.NIGHT_OF_THE_WOLF; }
		}
	}
}
