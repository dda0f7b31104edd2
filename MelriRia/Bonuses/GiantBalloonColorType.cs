namespace MelriRia.Bonuses
{
	/// <summary>
	/// Colour of a giant balloon in the balloon bonus; only the grey (Opaque) one pops into its balloons.
	/// </summary>
	public enum GiantBalloonColorType
	{
		Opaque,
	}
}
