using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbol population odds: the odds of each symbol item identifier.
	/// </summary>
	[Serializable]
	public class SymbolPopulationOddsSideExperienceConfiguration
	{
		public bool hasSymbolPopulationOddsSideExperience;
		public List<SymbolPopulationOdds> symbolPopulationOddsList = new List<SymbolPopulationOdds>();

		[Serializable]
		public class SymbolPopulationOdds
		{
			public string itemIdentifier;
			public int odds;
		}
	}
}
