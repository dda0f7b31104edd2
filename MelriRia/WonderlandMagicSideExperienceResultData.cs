/*
 * Carries one immutable record per spin telling the presentation layer what to show: which reels
 * to mirror, whether the mirror, feature and bar are displayed, and whether the mirrored screen
 * appears. Only m_WinPos can change after construction, and the side experience moves it to
 * BEFORE_SPIN_END for its bar and scatter-highlight entries.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class WonderlandMagicSideExperienceResultData : ISideExperienceResultData
    {
		/// <summary>
		/// Callers pass null and -1 when no reels are being mirrored.
		/// </summary>
		public WonderlandMagicSideExperienceResultData(List<int> reelIndices, int mirroredReel, 
													  bool shouldDisplayMirror, bool shouldDisplay = true,
													  bool shouldDisplayBar = true, bool displayMirroredScreen = false) 
		{
			m_ReelsToMirror 		= reelIndices;
			m_MirroredReel 			= mirroredReel;
			m_ShouldDisplayMirror 	= shouldDisplayMirror;
            m_ShouldDisplayExperience = shouldDisplay;
            m_ShouldDisplayBar = shouldDisplayBar;
            m_DisplayMirroredScreen = displayMirroredScreen;
        }

        public SideExperienceDataType type         { get { return SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE; } }
		public List<int> m_ReelsToMirror 		   { get; private set; }
		public int m_MirroredReel 				   { get; private set; }
		public bool m_ShouldDisplayMirror 		   { get; private set; }
        public bool m_ShouldDisplayExperience      { get; private set; }
        public bool m_ShouldDisplayBar             { get; private set; }

        public bool m_DisplayMirroredScreen        { get; private set; }
        public SideExperienceWinPosition m_WinPos = SideExperienceWinPosition.AT_SPIN_START;
    }
}
