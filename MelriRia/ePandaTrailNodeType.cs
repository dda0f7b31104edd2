namespace MelriRia
{
	/// <summary>
	/// A trail node is a stage played on a machine, or a treasure chest that pays once when opened.
	/// </summary>
	public enum ePandaTrailNodeType
	{
		REGULAR,
		TREASURE_CHEST,
	}
}
