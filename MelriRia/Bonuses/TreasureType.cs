namespace MelriRia.Bonuses
{
	/// <summary>
	/// What a revealed card holds: a score, another round (AGAIN), or the end of the bonus.
	/// </summary>
	public enum TreasureType
	{
		SCORE,
		AGAIN,
		END,
	}
}
