using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbol side bar: the number of collected symbols that fills the bar
	/// (goal), the factor applied to the bets collected along the way (totalBetModifier), and the
	/// settings of a bar that collects symbol combinations.
	/// </summary>
	[Serializable]
	public class SymbolSideBarConfiguration
	{
		public int goal;
		public float totalBetModifier;
		public SymbolCombinationSideBarConfiguration SymbolCombinationSideBarConfig = new SymbolCombinationSideBarConfiguration();

		/// <summary>
		/// A bar filled by combinations of SymbolsToCollect. It may give a reward per spin of
		/// AvgBetMultiplier times the average bet, and may multiply the bar win by a weighted
		/// multiplier.
		/// </summary>
		[Serializable]
		public class SymbolCombinationSideBarConfiguration
		{
			public bool ShouldCollectCombination;
			public bool ShouldDisableDuringFreeSpins;
			public List<OddsData.SYMBOLS> SymbolsToCollect = new List<OddsData.SYMBOLS>();
			public bool HasAvgBetRewardPerSpin;
			public float AvgBetMultiplier;
			public bool shouldMultiplyWin;
			public List<WeightedValue> multiplierValues = new List<WeightedValue>();
		}
	}
}
