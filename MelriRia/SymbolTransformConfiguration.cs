using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbol transform experience: the item identifiers that transform
	/// (targets) and the weighted symbols they become, with a separate list for free spins.
	/// </summary>
	[Serializable]
	public class SymbolTransformConfiguration
	{
		public string[] targets = new string[0];
		public WeightedSymbol[] symbolsToTransform = new WeightedSymbol[0];
		public WeightedSymbol[] symbolsToTransformInFreespins = new WeightedSymbol[0];
	}
}
