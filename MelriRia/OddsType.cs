namespace MelriRia
{
	/// <summary>
	/// Which odds table the odds service holds: regular spins, free spins, additional tables, or an overriding table.
	/// </summary>
	public enum OddsType
	{
		RegularSpinsOdds,
		FreeSpinsOdds,
		AdditionalOdds,
		OverridingOdds,
	}
}
