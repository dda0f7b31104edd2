namespace MelriRia
{
	/// <summary>
	/// Marks a cell the consecutive wins streak turned wild, with the symbol it was (whose wild
	/// animation the reel shows over it).
	/// </summary>
	public class ConsecutiveWinsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public OddsData.SYMBOLS originalSymbol;

		public ConsecutiveWinsSideExperienceSymbolData(OddsData.SYMBOLS originalSymbol)
		{
			this.originalSymbol = originalSymbol;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CONSECUTIVE_WINS; }
		}
	}
}
