namespace MelriRia
{
	/// <summary>
	/// The kind of coin store screen; its name is reported as the purchase source.
	/// </summary>
	public enum CoinStoreType
	{
		REGULAR_COIN_STORE,
		ONE_CLICK_COIN_STORE,
		COMBINED_STORE,
		HORIZONTAL_OFFERS_COIN_STORE
	}
}
