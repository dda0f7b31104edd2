/*
 * Solitaire card pile that attaches and detaches cards, returns its top card and can be reset. It
 * also positions a card GUI, with an optional tween, checks whether a move is legal and reports
 * its pile type.
 */
namespace MelriRia
{
	public interface ICardPile
	{
		void AttachCardToPile(SolitaireCard i_Card);
		SolitaireCard DetachCardFromPile(SolitaireCard i_Card);
		SolitaireCard GetTopCard();
		void Reset();
		void SetCardPosition(SolitaireCardGUI i_Card, bool isTween = false);
		bool IsLegalMove(SolitaireCard i_Card);
		eCardPileType GetPileType();
	}
}
