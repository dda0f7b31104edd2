/*
 * Carries three display flags from a spin to WonderlandMagicSideExperienceDisplayer, which
 * branches on them. The win reports itself as a side-experience win and pays 0, so it drives
 * visuals without adding to winnings.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class WonderlandMagicSideExperienceWin : IWin, ISideExperienceWin
	{
		public WonderlandMagicSideExperienceWin(bool shouldDisplayMirror, bool shouldDisplayExperience, bool shouldDisplayBar)
		{
			m_ShouldDisplayMirror = shouldDisplayMirror;
			m_ShouldDisplayExperience = shouldDisplayExperience;
			m_ShouldDisplayBar = shouldDisplayBar;
		}

		public bool m_ShouldDisplayMirror
		{
			get;
			private set;
		}

		public bool m_ShouldDisplayExperience
		{
			get;
			private set;
		}

		public bool m_ShouldDisplayBar
		{
			get;
			private set;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return(SIDE_WIN_TYPE.WONDERLAND_MAGIC_WIN);
		}

		public WIN_TYPE getWinType()
		{
			return(WIN_TYPE.SIDE_EXPERIENCE);
		}

		public long getWinAmount()
		{
			return(0);
		}

		/// <summary>
		/// This class never reads or sets this property, so it stays null until assigned.
		/// </summary>
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
	}
}
