using UnityEngine;

namespace MelriRia
{
	public class VideoPokerHand : MonoBehaviour
	{
		/// <summary>
		/// Every hand has exactly five cards; the setter and constructor reject any other size and
		/// keep the previous array.
		/// </summary>
		private const int HAND_SIZE = 5;

		private VideoPokerCard[] m_hand;
		private bool[] m_winIndexes;

		public VideoPokerHand(VideoPokerCard[] hand)
		{
			if(hand.Length == HAND_SIZE)
			{
				m_hand = hand;
			}
			else
			{
				Debug.LogError("hand size is different than " + HAND_SIZE);
			}
		}

		public VideoPokerCard[] Hand
		{
			get { return m_hand; }
			
			set 
			{
				if(value.Length == HAND_SIZE)
				{
					m_hand = value;
				}
				else
				{
					Debug.LogError("hand size is different than " + HAND_SIZE);
				}
			}
		}

		public bool[] WininngCards
		{
			get
			{
				return m_winIndexes;
			}
		}
        
		/// <summary>
		/// Scores the hand with deuces wild and fills WininngCards with the cards that take part in
		/// the win. Later checks overwrite earlier results, so the order of the blocks sets the
		/// ranking.
		/// </summary>
		public ePokerResult findPokerMatches()
		{ 
			ePokerResult result = ePokerResult.POKER_RESULT_NONE;
			eCardValue highestCardInPair = eCardValue.NONE;

			// Indexed by the card value's int, so every non-wild value must be below 14.
			int[] cardsTypes = new int[14];
			
			int numOfWilds = 0;
			for (int i = 0; i < HAND_SIZE; i++)
			{	
				// Wild deuces are only counted, never put into cardsTypes, so all the kind checks
				// below add numOfWilds by hand.
				if(m_hand[i].Value == eCardValue.TWO_WILD)
				{
					numOfWilds++;
					continue;
				}
				
				int cardValue = (int)m_hand[i].Value;
				cardsTypes[cardValue]++;
				// it's important the highestCardInPair saves the highest card with the combination (2 of a kind, 3 of a kind, 4 of a kind) 
				// and ignores the rest.
				if ((int)m_hand[i].Value > (int)highestCardInPair
				    && highestCardInPair != eCardValue.ACE)
				{
					highestCardInPair = m_hand[i].Value;
				}
				
				// ace is always the highest
				if(m_hand[i].Value == eCardValue.ACE)
				{
					highestCardInPair = eCardValue.ACE;
				}
			}
			
			int numberOfJacks         =  cardsTypes[(int)eCardValue.JACK];
			int numberOfQueens        =  cardsTypes[(int)eCardValue.QUEEN];
			int numberOfKings         =  cardsTypes[(int)eCardValue.KING];
			int numberOfAces          =  cardsTypes[(int)eCardValue.ACE];
			
			// Jack or higher
			if(numberOfJacks == 2
                || numberOfQueens == 2
                || numberOfKings == 2
                || numberOfAces == 2)
			{
				result = ePokerResult.POKER_RESULT_JACKORHIGHER;
			}
			
			int numOfPairs = 0;
			// 2 pair and triple
			int numOfCardsNeeded = numOfWilds;
			// Starts at ACE, so values below it are skipped for pairs and kinds; five and four of
			// a kind break at once because nothing later can outrank them in this loop.
			for(int i = (int) eCardValue.ACE ; i < cardsTypes.Length; ++i)
			{
				// A single wild can complete at most one extra pair; numOfCardsNeeded counts how
				// many wilds are still free.
				if(cardsTypes[i] == 2 || (cardsTypes[i] == 1 && numOfCardsNeeded == 1))
				{
					numOfPairs++;
					numOfCardsNeeded--;

				}
				
				// Three of a kind
				if(cardsTypes[i] == 3 ||
					(cardsTypes[i] == 2 && numOfWilds == 1) ||
					(cardsTypes[i] == 1 && numOfWilds == 2))
				{
					result = ePokerResult.POKER_RESULT_THREEOFAKIND;
					
				}
				
				// Five of a kind
				if(cardsTypes[i] == 4 && numOfWilds == 1 ||
					(cardsTypes[i] == 3 && numOfWilds == 2) ||
					(cardsTypes[i] == 2 && numOfWilds == 3))
				{
					result = ePokerResult.POKER_RESULT_FIVEOFAKIND;
					break;
				}
				// Four of a kind
				else if(cardsTypes[i] == 4 ||
					(cardsTypes[i] == 3 && numOfWilds == 1) ||
					(cardsTypes[i] == 2 && numOfWilds == 2 ) ||
					(cardsTypes[i] == 1 && numOfWilds == 3))
				{
					result = ePokerResult.POKER_RESULT_FOUROFAKIND;
					break;
				}
			}

            // Two pair only when nothing stronger has been found; three of a kind and above are
            // left alone.
            if(result < ePokerResult.POKER_RESULT_THREEOFAKIND && numOfPairs == 2)
            {
                result = ePokerResult.POKER_RESULT_TWOPAIR;
            }

			// FullHouse
			if (numOfWilds < 3)
			{
				// Counts matching pairs among all five cards: a natural full house gives 3 pairs
				// from the triple plus 1 from the pair, giving 4. Each wild adds weight to every
				// matching pair, so two natural pairs plus one wild give 2+2 = 4.
				int numOfSameCards = 0;
				numOfCardsNeeded = numOfWilds;
				
				for (int i = 0; i < HAND_SIZE; i++)
				{
					for (int j = i + 1;	j < HAND_SIZE; j++)
					{
						if (m_hand[i].Value == m_hand[j].Value && numOfWilds == 2)
						{
							numOfSameCards = numOfSameCards + 3;
							numOfCardsNeeded = 0;
						}
						else if (m_hand[i].Value == m_hand[j].Value && numOfWilds == 1)
						{
							numOfSameCards = numOfSameCards + 2;
							numOfCardsNeeded = 0;
						}
						else if (m_hand[i].Value == m_hand[j].Value)
						{
							numOfSameCards++;
						}
					}
				}
				
				if (numOfSameCards == 4)
				{
					result = ePokerResult.POKER_RESULT_FULLHOUSE;
				}
			}
			
			// Straight
			int[] foundCardsBetween = new int[15];
			int numSuitTypes = 0;
			eCardsSuit suit = eCardsSuit.NONE;
			
			for (int i = 0; i < HAND_SIZE; i++)
			{
				if(m_hand[i].Value != eCardValue.TWO_WILD)
				{
					// Takes the suit of the last non-wild card; a flush then needs every non-wild
					// card to match it.
					suit = m_hand[i].Suit;
				}
			}
			
			// Sets up an array, where the index of the array is directly
			// translated to a straight card (ace high & ace low).
			for (int i = 0; i < 15; i++)
			{
				foundCardsBetween[i] = 0;
			}
			
			for (int i = 0; i < HAND_SIZE; i++)
			{
				VideoPokerCard card = m_hand[i];
				if (m_hand[i].Value != eCardValue.TWO_WILD)
				{
					// Set index number 14 to 1, if the card is an ace. This enables ace
					// high straight.
					if (m_hand[i].Value ==  eCardValue.ACE)
					{
						foundCardsBetween[14]++;
						// Set index number 1 to 1, if the card is an ace. This enables ace low
						// straight.
						foundCardsBetween[(int) eCardValue.ACE]++;
					}
					else
					{
						foundCardsBetween[(int)m_hand[i].Value]++;
					}
					
					// if current card suit is the same as the one we found for this hand,
					// add it to the count.
					if (m_hand[i].Suit == suit)
					{
						numSuitTypes++;
					}
				}
			}
			
			// Checks to see if the hand is a possible straight.
			// + numOfWilds
			numSuitTypes = numSuitTypes + numOfWilds;

			// 0 = no, 1 = straight, 2 = royal
			int straightType = calcIsStraight(foundCardsBetween, numOfWilds);
			
			// Straights with three or more wilds are ignored here because four of a kind already
			// scores higher in that case.
			if (straightType > 0 && numOfWilds < 3)
			{
				result = ePokerResult.POKER_RESULT_STRAIGHT;
			}
			
			
			// Flush
			if (numSuitTypes == HAND_SIZE)
			{
				// If the value of result is less than the value of POKER_RESULT_FLUSH,
				// enum will be set to POKER_RESULT_FLUSH.
				if (result < ePokerResult.POKER_RESULT_FLUSH)
				{
					result = ePokerResult.POKER_RESULT_FLUSH;
				}
				
				// Straight Flush
				if (straightType == 1)
				{
					result = ePokerResult.POKER_RESULT_STRAIGHTFLUSH;
				}
				
				// Royal Flush
				if (straightType == 2)
				{
					if (numOfWilds > 0)
					{
						result = ePokerResult.POKER_RESULT_WILDROYALFLUSH;
					}
					else
					{
						result = ePokerResult.POKER_RESULT_ROYALFLUSH;
					}
				}
			}
			
			// Four duces
			if (numOfWilds == HAND_SIZE - 1 && result != ePokerResult.POKER_RESULT_ROYALFLUSH)
			{
				result = ePokerResult.POKER_RESULT_FOURDUCES;
			}
			
			// Reset on every call, so the array from an earlier call is not updated afterwards.
			m_winIndexes = new bool[HAND_SIZE];
			if(result == ePokerResult.POKER_RESULT_NONE)
			{
				return result;
			}
			
			if (result == ePokerResult.POKER_RESULT_JACKORHIGHER)
			{
                for(int i = 0; i < HAND_SIZE; i++)
                {
				    if (((m_hand[i].Value == eCardValue.JACK && numberOfJacks == 2)
					||
					(m_hand[i].Value == eCardValue.QUEEN && numberOfQueens == 2)
					||
					(m_hand[i].Value == eCardValue.KING && numberOfKings == 2)
					||
					(m_hand[i].Value == eCardValue.ACE && numberOfAces == 2))
				    )
				    {
				    	m_winIndexes[i] = true;
				    }
                }
			}
			else if(result == ePokerResult.POKER_RESULT_FOURDUCES )
			{
				for(int i = 0; i < HAND_SIZE; i++)
				{
					if(m_hand[i].Value == eCardValue.TWO_WILD)
					{
						m_winIndexes[i] = true;
					}
				}
			}
			else if(result > ePokerResult.POKER_RESULT_JACKORHIGHER && result <= ePokerResult.POKER_RESULT_THREEOFAKIND
					||
					result == ePokerResult.POKER_RESULT_FOUROFAKIND)
			{
				// Loop through all the cards
				for(int i = 0; i < HAND_SIZE; i++)
				{
					if(m_hand[i].Value == eCardValue.TWO_WILD)
					{
						m_winIndexes[i] = true;
						continue;
					}
					
					int currentCardValue = (int)m_hand[i].Value;
					// compare how many cards with the same value we found (besides wilds).
					// if there are 2 or more of the same value set this card as "win"
					if(cardsTypes[currentCardValue] > 1)
					{
						m_winIndexes[i] = true;
					}
					else if( result == ePokerResult.POKER_RESULT_FOUROFAKIND
						&&
						currentCardValue == (int)highestCardInPair
						&&
						cardsTypes[currentCardValue] == 1
						&&
						numOfWilds == 3)
					{
						m_winIndexes[i] = true;
					}
				}

				// for 3 of a kind, to make it look in an intuitive way (if you have 2 wilds +3 of a kind you also have a pair) 
				//we'll gral the only card that's not a wild as the matching card.
				if(result == ePokerResult.POKER_RESULT_THREEOFAKIND && numOfWilds == 2)
				{
					for(int i = 0; i < HAND_SIZE; i++)
					{
						if(m_hand[i].Value == highestCardInPair)
						{
							m_winIndexes[i] = true;
						}
					}
				}
			}
			else if(result > ePokerResult.POKER_RESULT_NONE)
			{
				for(int i = 0; i < m_winIndexes.Length; i++)
				{
					m_winIndexes[i] = true;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns 0 for no straight, 1 for a straight, 2 for a run that ends on the ace-high slot.
		/// Each wild fills one gap and the next level is tried; a slot already counted twice (a
		/// pair) never matches the "== 1" test, so paired hands are never straights.
		/// </summary>
		public int calcIsStraight(int[] foundCardsBetween, int numOfWilds)
		{
			// WIN NONE STRAIGHT?
			// NO WILDS:
			if(numOfWilds == 0)
			{
				int foundSequence = 0;
				int returnValue = 0;
				
				// loop trough all the cards
				for (int i = 0; i < 15; i++)
				{
					if (foundCardsBetween[i] == 1)
					{
						foundSequence++;
					}
					else
					{
						foundSequence = 0;
					}
					
					// sequence found!
					if (foundSequence == 5)
					{
						// A run ending at index 14 is 10-J-Q-K-A, which counts as royal.
						if (i == 14)
						{
							//Returns 2 for royal
							returnValue = 2;
						}
						else
						{
							returnValue = 1;
						}
						break;
					}
				}
				return returnValue;
			}
			
			// ONE WILD
			if(numOfWilds == 1)
			{
				int returnValue = 0;
				// loop through all cards.
				for (int i = 1; i < 15; i++)
				{
					// find a card
					if (foundCardsBetween[i] == 0)
					{
						int[] newFoundCards = (int[])foundCardsBetween.Clone();
						
						// Sets the found wild card to 1 and tries to match or
						// create a 5 sized sequence.
						newFoundCards[i] = 1;
						returnValue = Mathf.Max(returnValue, calcIsStraight(newFoundCards, 0));
						if (returnValue == 2)
						{
							break;
						}
					}
				}
				return returnValue;
			}
			
			//TWO WILDS
			if(numOfWilds == 2)
			{
				int returnValue = 0;
				// loop through all cards.
				for (int i = 1; i < 15; i++)
				{
					// find a card
					if (foundCardsBetween[i] == 0)
					{
						int[] newFoundCards = (int[])foundCardsBetween.Clone();
						
						// Sets the found wild card to 1 and tries to match or
						// create a 5 sized sequence.
						newFoundCards[i] = 1;
						returnValue = Mathf.Max(returnValue, calcIsStraight(newFoundCards, 1));
						if (returnValue == 2)
						{
							break;
						}
					}
				}
				return returnValue;
			}
			
			//THREE WILDS
			if(numOfWilds == 3)
			{
				int returnValue = 0;
				// loop through all cards.
				for (int i = 1; i < 15; i++)
				{
					// find a card
					if (foundCardsBetween[i] == 0)
					{
						int[] newFoundCards = (int[])foundCardsBetween.Clone();
						
						// Sets the found wild card to 1 and tries to match or
						// create a 5 sized sequence.
						newFoundCards[i] = 1;
						returnValue = Mathf.Max(returnValue, calcIsStraight(newFoundCards, 2));
						if (returnValue == 2)
						{
							break;
						}
					}
				}
				return returnValue;
			}
			
			//FOUR WILDS
			// Tests ace high manually, like a boss.
			if (foundCardsBetween[10] == 1 ||
				foundCardsBetween[11] == 1 ||
				foundCardsBetween[12] == 1 ||
				foundCardsBetween[13] == 1 ||
				foundCardsBetween[14] == 1)
			{
				//Royal
				return 2;
			}
			else
			{
				//Straight
				return 1;
			}
		}
	}
}
