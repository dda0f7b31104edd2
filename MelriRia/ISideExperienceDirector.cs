namespace MelriRia
{
	/// <summary>
	/// Decides, from a spin result, which win of its side experience the machine shows and at which
	/// point of the win display; null means nothing to show there.
	/// </summary>
	public interface ISideExperienceDirector
	{
		IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult);
		IWin getExperienceWinAfterLines(ISpinResult spinResult);
		IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition);
		/// <summary>Adds the experience's data to another win (e.g. a line win) of the same spin.</summary>
		void addExperienceDataToWin(ISpinResult spinResult, IWin win);
		/// <summary>True when the win lines should not be drawn again at the end of the spin.</summary>
		bool disableSpinEndLines(ISpinResult spinResult);
	}
}
