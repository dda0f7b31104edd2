using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbols-to-wild experience: the symbols that may be picked, the item
	/// identifier they become, whether it runs only with a scatter or in free spins, whether it
	/// runs after the win calculation, and its order among ordered side experiences.
	/// </summary>
	[Serializable]
	public class SymbolsToWildConfiguration
	{
		public WeightedSymbol[] weightedSymbols = new WeightedSymbol[0];
		public string swapToIdentifier;
		public bool onlyInScatter;
		public bool runInAfterCalculation;
		public int order;
	}
}
