namespace MelriRia
{
	/// <summary>
	/// Number of pay lines of a machine; the value is the line count.
	/// </summary>
	public enum LineQuantity
	{
		TWENTY_FIVE = 25,
	}
}
