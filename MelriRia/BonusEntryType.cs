namespace MelriRia
{
	/// <summary>
	/// How a BonusResultEntry's value is read: an amount or credits, an int value or bucket index, or an enum marker.
	/// </summary>
	public enum BonusEntryType
	{
		Amount,
		Credits,
		DecimalValue,
		EnumValue,
	}
}
