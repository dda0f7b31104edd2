namespace MelriRia.Bonuses
{
	/// <summary>
	/// Colour of a balloon in the balloon bonus: the three prize colours, the grey (Opaque) losing one, and the Bonus one that pays a diamond.
	/// </summary>
	public enum BalloonColorType
	{
		Blue,
		Green,
		Red,
		Opaque,
		Bonus,
	}
}
