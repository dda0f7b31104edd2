namespace MelriRia
{
	/// <summary>
	/// A card of the solitaire mini-game, as the piles (ICardPile) attach, detach and check it.
	/// </summary>
	public class SolitaireCard
	{
	}
}
