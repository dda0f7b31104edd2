namespace MelriRia
{
	/// <summary>
	/// Point of the win display at which a side experience director is asked for its win.
	/// </summary>
	public enum SideExperienceWinPosition
	{
		AT_SPIN_START,
		BEFORE_LINE_DISPLAY,
		AFTER_LINE_DISPLAY,
		BEFORE_SCATTER_DISPLAY,
		AFTER_SCATTER_DISPLAY,
		BEFORE_SPIN_END,
	}
}
