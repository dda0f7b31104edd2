
/*
 * Decides where a second-strike win is produced from a spin's side-experience results.
 * getExperienceWinAfterLines yields an AFTER_LINE_DISPLAY win whenever the data exists.
 * getExperienceWinForPosition yields one at BEFORE_SCATTER_DISPLAY on scatter spins, or at
 * BEFORE_SPIN_END otherwise. SecondStrikeDisplayer animates only the latter two positions and ends
 * the after-line win at once.
 */
namespace MelriRia
{
	public class SecondStrikeDirector : ISideExperienceDirector
	{
		private bool m_AlreadyCalled;

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			SecondStrikeResultData resultData = spinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData match) => match.type == SideExperienceDataType.SECOND_STRIKE_DATA) as SecondStrikeResultData;
			if (resultData != null)
			{
				return new SecondStrikeWin(SideExperienceWinPosition.AFTER_LINE_DISPLAY, resultData);
			}
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			// Example: on a spin with a scatter, a request for BEFORE_SPIN_END returns null and a
			// request for BEFORE_SCATTER_DISPLAY returns the win, so only one of these two
			// positions gets it per spin.
			if ((!spinResult.hasScatter && winPosition == SideExperienceWinPosition.BEFORE_SPIN_END) || (spinResult.hasScatter && winPosition == SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY))
			{
				SecondStrikeResultData resultData = spinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData match) => match.type == SideExperienceDataType.SECOND_STRIKE_DATA) as SecondStrikeResultData;
				if (resultData != null)
				{
					return new SecondStrikeWin(winPosition, resultData);
				}
			}
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}
	}
}
