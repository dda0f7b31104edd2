using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol that swaps: its original identifiers, the swapping method, and for a
	/// singular swap the symbol it turns into and the symbol it shows after the transition
	/// (endSymbol). symbol, reelObject and swappingSymbol (the graphics of the original symbol that
	/// fade away) are set by the reel once the symbol is shown.
	/// </summary>
	public class SymbolSwappingSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public bool shouldChangeSymbol;
		public string originalItemIdentifier;
		public int originalSymbolIdentifier;
		public e_swappingMethod swappingMethod;
		public string singularSymbolToTurnTo;
		public string symbolToGoBackToAfterTransition;
		public Symbol symbol;
		public Reel reelObject;
		public GameObject swappingSymbol;

		public SymbolSwappingSideExperienceSymbolData(bool shouldChangeSymbol, string originalItemIdentifier, int originalSymbolIdentifier, e_swappingMethod swappingMethod)
		{
			this.shouldChangeSymbol = shouldChangeSymbol;
			this.originalItemIdentifier = originalItemIdentifier;
			this.originalSymbolIdentifier = originalSymbolIdentifier;
			this.swappingMethod = swappingMethod;
		}

		/// <summary>
		/// The symbol shown once the transition is over: the one to go back to when set, else the
		/// one turned into.
		/// </summary>
		public string endSymbol
		{
			get { return string.IsNullOrEmpty(symbolToGoBackToAfterTransition) ? singularSymbolToTurnTo : symbolToGoBackToAfterTransition; }
		}

		public void setSingularSymbolToTurnTo(string symbolToTurnTo)
		{
			singularSymbolToTurnTo = symbolToTurnTo;
		}

		public void setSymbolToGoBackToAfterTransition(string symbolToGoBackTo)
		{
			symbolToGoBackToAfterTransition = symbolToGoBackTo;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE; }
		}
	}
}
