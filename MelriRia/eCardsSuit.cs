namespace MelriRia
{
	/// <summary>
	/// Suit of a playing card; NONE for a face-down card.
	/// </summary>
	public enum eCardsSuit
	{
		NONE,
		CLUBS,
		DIAMONDS,
		HEARTS,
		SPADES,
	}
}
