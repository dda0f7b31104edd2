using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Builds the wild tunes wins of a composite spin: before the lines, the collected wild tunes
	/// symbols (their flight to the bar and the bar fill); after the lines, the bar and bonus state of
	/// the result data. Either is null when the spin has nothing of it.
	/// </summary>
	public class WildTunesSideExperienceDirector : ISideExperienceDirector
	{
		public WildTunesSideExperienceDirector()
		{
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return getExperienceWinForPosition(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return getExperienceWinForPosition(spinResult, SideExperienceWinPosition.AFTER_LINE_DISPLAY);
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			if (winPosition == SideExperienceWinPosition.BEFORE_LINE_DISPLAY)
			{
				List<WildTunesCompositeSideExperienceSymbolData> symbols = new List<WildTunesCompositeSideExperienceSymbolData>();
				foreach (ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList())
				{
					foreach (ISideExperienceSymbolData data in symbol.sideExperiences)
					{
						if (data.type == SideExperienceDataType.WILD_TUNES_EXPERIENCE)
						{
							symbols.Add((WildTunesCompositeSideExperienceSymbolData)data);
						}
					}
				}
				if (symbols.Count == 0)
				{
					return null;
				}
				var win = new WildTunesSideExperienceWin(winPosition);
				win.symbolData = symbols;
				return win;
			}
			if (winPosition == SideExperienceWinPosition.AFTER_LINE_DISPLAY)
			{
				List<ISideExperienceResultData> results = spinResult.resultSet.GetSideExperiencesResultData().FindAll(r => r.type == SideExperienceDataType.WILD_TUNES_EXPERIENCE);
				if (results.Count == 0)
				{
					return null;
				}
				var win = new WildTunesSideExperienceWin(winPosition);
				win.SideExperienceResultData = results;
				return win;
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
