namespace MelriRia
{
	/// <summary>
	/// Which currency a coin store opens on: the regular coins tab or the premium (diamonds) tab.
	/// </summary>
	public enum StoreCurrencyType
	{
		COINS,
		PREMIUM_COINS
	}
}
