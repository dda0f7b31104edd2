namespace MelriRia
{
	/// <summary>
	/// Big-win tier of a spin, ranked from none to ultra; the win screens compare tiers by this order.
	/// </summary>
	public enum BIG_WIN_TYPE
	{
		NONE,
		BIG_WIN,
		MEGA_WIN,
		ULTRA_WIN,
	}
}
