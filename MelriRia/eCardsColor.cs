namespace MelriRia
{
	/// <summary>
	/// Colour of a playing card, set from its suit.
	/// </summary>
	public enum eCardsColor
	{
		RED,
		BLACK,
	}
}
