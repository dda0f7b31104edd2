namespace MelriRia.Bonuses
{
	/// <summary>
	/// What a popped balloon shows: a coin prize, a diamond (bonus) prize, or nothing (Lose).
	/// </summary>
	public enum PrizeColorType
	{
		Coin,
		Diamond,
		Lose,
	}
}
