namespace MelriRia
{
	/// <summary>
	/// Whether a bonus plays out a pre-drawn score (LUCK) or pays what the player earns (SKILL).
	/// </summary>
	public enum BonusType
	{
		LUCK,
		SKILL,
	}
}
