namespace MelriRia
{
	/// <summary>
	/// Marker entries of an unlimited length strip: AGAIN starts a new round with every item, X2 doubles the values after it.
	/// </summary>
	public enum UnlimitedLengthEnum
	{
		AGAIN,
		X2,
	}
}
