using System;

namespace MelriRia
{
	/// <summary>
	/// A symbol item identifier with the weight it is drawn with.
	/// </summary>
	[Serializable]
	public class WeightedSymbol : IWeightedProperty
	{
		public string symbol;
		public int weight;

		public int Weight { get { return weight; } }
	}
}
