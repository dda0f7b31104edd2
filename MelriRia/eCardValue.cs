namespace MelriRia
{
	/// <summary>
	/// Rank of a playing card. The values are the ranks' numbers (ACE 1 as in an ace-low straight,
	/// TWO to TEN their face numbers, JACK 11 to KING 13), which hand scoring uses as indexes;
	/// NONE is a face-down card and TWO_WILD a deuce played as wild.
	/// </summary>
	public enum eCardValue
	{
		NONE = 0,
		ACE = 1,
		TWO = 2,
		THREE = 3,
		FOUR = 4,
		FIVE = 5,
		SIX = 6,
		SEVEN = 7,
		EIGHT = 8,
		NINE = 9,
		TEN = 10,
		JACK = 11,
		QUEEN = 12,
		KING = 13,
		TWO_WILD = 14,
	}
}
