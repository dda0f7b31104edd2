using System;

namespace MelriRia
{
	/// <summary>
	/// A symbol, with the item identifier it is shown as, and the weight it is drawn with.
	/// </summary>
	[Serializable]
	public class WeightedSymbolOdds : IWeightedProperty
	{
		public OddsData.SYMBOLS symbol;
		public string itemIdentifier;
		public int weight;

		public int Weight { get { return weight; } }
	}
}
