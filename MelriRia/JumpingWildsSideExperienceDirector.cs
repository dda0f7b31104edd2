/*
 * Builds jumping-wilds wins from the per-cell JUMPING_WILDS_EXPERIENCE records on the result set.
 * The same scan runs in two places. It produces a win tagged SPIN_START for the spin-start
 * position and one tagged SPIN_END before line display; the event tag is the only difference
 * between them.
 */
using UnityEngine;


namespace MelriRia{
	public class JumpingWildsSideExperienceDirector: ISideExperienceDirector{

		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}

		public JumpingWildsSideExperienceDirector(){}

		/// <summary>
		/// Always returns a win, even when no cell carries a jumping-wilds record, so on such spins
		/// the displayer receives an empty SPIN_END win.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			var win = new JumpingWildsSideExperienceWin();

			win.eventType = JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_END;

			var resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

			foreach(ResultSymbolData result in resultSymbols)
			{
				foreach (ISideExperienceSymbolData symbolData in result.sideExperiences)
				{
					if (symbolData.type == SideExperienceDataType.JUMPING_WILDS_EXPERIENCE)
					{
						win.symbols.Add((JumpingWildsSideExperienceSymbolData)symbolData);
					}
				}	
			}

			return win;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult,SideExperienceWinPosition winPosition)
		{

			// Every other position yields null.
			if (winPosition == SideExperienceWinPosition.AT_SPIN_START) {
				var win = new JumpingWildsSideExperienceWin();
				win.eventType = JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_START;
				var resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

				foreach (ResultSymbolData result in resultSymbols) {
					foreach (ISideExperienceSymbolData symbolData in result.sideExperiences) {
						if (symbolData.type == SideExperienceDataType.JUMPING_WILDS_EXPERIENCE) {
							win.symbols.Add ((JumpingWildsSideExperienceSymbolData)symbolData);
						}
					}	
				}

				return win;
			}

			return null;	
		}

		public void addExperienceDataToWin(ISpinResult spinResult ,IWin win)
		{ 
		}
	}
}
