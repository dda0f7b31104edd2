namespace MelriRia
{
	/// <summary>
	/// An entry of a weighted random draw; the chance of drawing it is its weight over the total.
	/// </summary>
	public interface IWeightedProperty
	{
		int Weight { get; }
	}
}
