namespace MelriRia
{
	/// <summary>
	/// Currency a machine is played with; dollars machines use higher big-win thresholds.
	/// </summary>
	public enum CurrencyType
	{
		COINS,
		PREMIUM_COINS,
		/// <summary>The regular coins are the coins (the cascading spin service names them so).</summary>
		REGULAR_COINS = COINS,
		dollars = 2,
	}
}
