namespace MelriRia
{
	/// <summary>
	/// Which timed bonus a CollectComponent counts down to: the regular hourly collect, or the daily
	/// bonus offered in the coin store.
	/// </summary>
	public enum eCollectComponentType
	{
		REGULAR_COLLECT,
		COIN_STORE_COLLECT
	}
}
