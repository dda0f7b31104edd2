/*
 * Pairs a symbol with an int previousSymbol, tagged as dancing-wild data.
 */
namespace MelriRia {
	public sealed class DancingWildSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int previousSymbol;

		public Symbol symbol;

		public SideExperienceDataType type
		{
			get{return SideExperienceDataType.DANCINGWILD_DATA;}
		}
	}
}
