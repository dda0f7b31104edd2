namespace MelriRia.Bonuses
{
	/// <summary>
	/// The short bonus games the quick chest picks from; each name is the bonus's asset bundle, its
	/// prefab and the start of its icon sprite.
	/// </summary>
	public enum QUICK_BONANZA_BONUS
	{
		FortuneCookies,
		MoneyJar,
		TwoButtonsBonus,
	}
}
