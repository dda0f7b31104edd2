using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the wild line win multiplier: for each wild item identifier, a fixed
	/// multiplier or weighted multipliers it may carry (and the item identifier it is shown as
	/// then).
	/// </summary>
	[Serializable]
	public class WildLineWinMultiplierSideExperienceConfiguration
	{
		public bool hasWildWinLineMultiplierExperience;
		public bool shouldCalculateAllWildsInLine;
		public List<WildMultiplier> wildMultiplierList = new List<WildMultiplier>();

		[Serializable]
		public class WildMultiplier
		{
			public string itemIdentifier;
			public int multiplier;
			public bool useMultiplierWeights;
			public List<MultiplierWeight> multiplierWeights = new List<MultiplierWeight>();
		}

		[Serializable]
		public class MultiplierWeight
		{
			public int multiplier;
			public int weight;
			public string newName;
		}
	}
}
