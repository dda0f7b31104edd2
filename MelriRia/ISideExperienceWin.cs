namespace MelriRia
{
	/// <summary>
	/// A win of the SIDE_EXPERIENCE kind; the side win type tells which experience's displayer shows it.
	/// </summary>
	public interface ISideExperienceWin : IWin
	{
		SIDE_WIN_TYPE getSideWinType();
	}
}
