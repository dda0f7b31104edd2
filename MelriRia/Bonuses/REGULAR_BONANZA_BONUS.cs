namespace MelriRia.Bonuses
{
	/// <summary>
	/// The bonus games the regular chest picks from; each name is the bonus's asset bundle, its
	/// prefab and the start of its icon sprite.
	/// </summary>
	public enum REGULAR_BONANZA_BONUS
	{
		BalloonBonus,
		CatBonus,
		DiscusBonus,
		DrumHero,
		MegaBallBonus,
		MythologyBonus,
	}
}
