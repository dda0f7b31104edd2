namespace MelriRia
{
	/// <summary>
	/// Data a side experience adds to a whole result set (or to a win); type tells which experience
	/// wrote it.
	/// </summary>
	public interface ISideExperienceResultData
	{
		SideExperienceDataType type { get; }
	}
}
