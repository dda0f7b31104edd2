namespace MelriRia
{
	/// <summary>
	/// Fixed-option bonuses, whose score is drawn from a set list of options in advance: a
	/// roulette wheel or the fortune frenzy picks.
	/// </summary>
	public enum FixedOptionBonusType
	{
		Roullette,
		FortuneFrenzy,
	}
}
