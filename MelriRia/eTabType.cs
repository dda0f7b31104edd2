namespace MelriRia
{
	/// <summary>
	/// The tabs of a lobby's machine list.
	/// </summary>
	public enum eTabType
	{
		ALL,
		FAVORITES,
		POPULAR,
		RACE,
		RECENT,
	}
}
