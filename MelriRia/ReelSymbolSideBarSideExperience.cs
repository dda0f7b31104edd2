namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the side bar data of its result symbol, so collected symbols
	/// can fly from the reels to the bar.
	/// </summary>
	public class ReelSymbolSideBarSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;

		public ReelSymbolSideBarSideExperience(string resourceRequestTag)
		{
			m_ResourceRequestTag = resourceRequestTag;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<SymbolSideBarSideExperienceData>(symbolData, SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE, typedData => typedData.symbol = symbol);
		}
	}
}
