namespace MelriRia
{
	/// <summary>
	/// Carried by the first result symbol while the symbol odds scatter change is active: the
	/// symbol chosen (an OddsData.SYMBOLS value) and how much its odds grow on the reel strips.
	/// </summary>
	public class SymbolOddsScatterChangeSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int ChosenSymbol { get; private set; }
		public int OddsIncreaseForSymbol { get; private set; }

		public SymbolOddsScatterChangeSideExperienceSymbolData(int chosenSymbol, int oddsIncreaseForSymbol)
		{
			ChosenSymbol = chosenSymbol;
			OddsIncreaseForSymbol = oddsIncreaseForSymbol;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE; }
		}
	}
}
