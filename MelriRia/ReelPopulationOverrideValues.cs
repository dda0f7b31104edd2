using System;

namespace MelriRia
{
	/// <summary>
	/// Per reel number of symbols to populate, replacing the machine's default when
	/// hasPopulationOverride is set.
	/// </summary>
	[Serializable]
	public class ReelPopulationOverrideValues
	{
		public bool hasPopulationOverride;
		public int[] reelsNumberOfSymbols = new int[0];
	}
}
