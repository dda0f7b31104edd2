/*
 * Produces Wonderland Magic wins at fixed points of a spin and copies its result data onto other
 * wins. getExperienceWinForPosition answers only at spin start and before spin end. It returns a
 * win built from the first Wonderland Magic result entry whose own position matches the one asked
 * for. addExperienceDataToWin replaces a win's side data with the spin's Wonderland Magic entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia{
	public class WonderlandMagicSideExperienceDirector : ISideExperienceDirector
	{
		public WonderlandMagicSideExperienceDirector()
		{
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult){
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			if (winPosition == SideExperienceWinPosition.AT_SPIN_START ||
				winPosition == SideExperienceWinPosition.BEFORE_SPIN_END) {
				List<ISideExperienceResultData> sideExperiences = spinResult.resultSet.GetSideExperiencesResultData();
				foreach (ISideExperienceResultData exp in sideExperiences) {
					if (exp.type == SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE) {
						WonderlandMagicSideExperienceResultData wonderlandMagicExperience =
							(WonderlandMagicSideExperienceResultData)exp;
						// For example, data marked BEFORE_SPIN_END yields no win when asked at
						// AT_SPIN_START, so the loop moves on to the next entry.
						if (winPosition == wonderlandMagicExperience.m_WinPos) {
                            return new WonderlandMagicSideExperienceWin(wonderlandMagicExperience.m_ShouldDisplayMirror,
                               wonderlandMagicExperience.m_ShouldDisplayExperience,
                                wonderlandMagicExperience.m_ShouldDisplayBar);
						}
					}
				}
			}
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
			List<ISideExperienceResultData> sideExperiences = spinResult.resultSet.GetSideExperiencesResultData ();
			// A fresh list is assigned here, so any side data the win held before is dropped.
			win.SideExperienceResultData = new List<ISideExperienceResultData> ();
			foreach (ISideExperienceResultData exp in sideExperiences) {
				if (exp.type == SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE &&
					exp != null) {
					win.SideExperienceResultData.Add (exp);
				}
			}
		}

		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}


	}
}
