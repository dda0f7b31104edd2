using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbol swapping experience: the swapping method used in normal
	/// spins, free spins and respins, and the single symbol swapped in singular mode with the
	/// symbols it may not turn into.
	/// </summary>
	[Serializable]
	public class SymbolSwappingConfiguration
	{
		public e_swappingMethod swappingNormalType = e_swappingMethod.NONE;
		public e_swappingMethod swappingScatterType = e_swappingMethod.NONE;
		public e_swappingMethod swappingRespinType = e_swappingMethod.NONE;
		public string singularSymbolToChange;
		public string[] symbolsToExcludeFromSingularTransition = new string[0];
	}
}
