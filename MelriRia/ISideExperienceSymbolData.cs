namespace MelriRia
{
	/// <summary>
	/// Data a side experience puts on one result symbol; type tells which experience wrote it.
	/// </summary>
	public interface ISideExperienceSymbolData
	{
		SideExperienceDataType type { get; }
	}
}
