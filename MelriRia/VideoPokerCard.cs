/*
 * Holds one card's suit and value, fixed at construction, and derives its colour once from the
 * suit.
 */
using UnityEngine;

namespace MelriRia
{
	public class VideoPokerCard
	{
		private eCardsColor m_CardColor;

		public eCardsColor Color
		{
			get {return m_CardColor;}
		}
		
		private eCardsSuit m_CardSuit;
		
		public eCardsSuit Suit
		{
			get { return m_CardSuit; }
		}

		private eCardValue m_CardValue;

		public eCardValue Value
		{
			get { return m_CardValue; }
		}
		
		public VideoPokerCard(eCardsSuit cardSuit, eCardValue cardValue)
		{
			m_CardSuit = cardSuit;
			m_CardValue = cardValue;
		
			// Hearts and diamonds are red; every other suit value, NONE included if passed, falls
			// to black.
			if(m_CardSuit == eCardsSuit.HEARTS || m_CardSuit == eCardsSuit.DIAMONDS)
			{
				m_CardColor = eCardsColor.RED;
			}
			else
			{
				m_CardColor = eCardsColor.BLACK;
			}
		}
	}
}
