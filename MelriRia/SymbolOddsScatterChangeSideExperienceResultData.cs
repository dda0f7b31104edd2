namespace MelriRia
{
	/// <summary>
	/// Result data of the symbol odds scatter change: the symbol (an OddsData.SYMBOLS value) whose
	/// odds grow during the free spins.
	/// </summary>
	public class SymbolOddsScatterChangeSideExperienceResultData : ISideExperienceResultData
	{
		public int ChosenSymbol { get; private set; }

		public SymbolOddsScatterChangeSideExperienceResultData(int chosenSymbol)
		{
			ChosenSymbol = chosenSymbol;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE; }
		}
	}
}
