namespace MelriRia.Bonuses
{
	/// <summary>
	/// What a fortune cookie holds: a score, a VIP (level-up) cookie, or the end of the bonus.
	/// </summary>
	public enum CookieType
	{
		SCORE,
		VIP,
		END,
	}
}
