namespace MelriRia
{
	/// <summary>
	/// Currency a machine is played with; dollars machines use higher big-win thresholds.
	/// </summary>
	public enum CurrencyType
	{
		COINS,
		PREMIUM_COINS,
		REGULAR_COINS,
		dollars,
	}
}
