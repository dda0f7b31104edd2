namespace MelriRia
{
	/// <summary>
	/// Marks a side experience odds parser whose odds the debug tools may raise, so the feature can be
	/// seen often while testing.
	/// </summary>
	public interface ISideExperienceOddsDebug
	{
	}
}
