namespace MelriRia
{
	/// <summary>
	/// Role of a pile in the solitaire mini-game: the face-down stock, the waste it deals to, a
	/// foundation built up by suit, or a tableau column.
	/// </summary>
	public enum eCardPileType
	{
		STOCK,
		WASTE,
		FOUNDATION,
		TABLEAU,
	}
}
