using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the sticky line wins during respin experience: what starts the respins
	/// in which the winning lines stay on the reels.
	/// </summary>
	[Serializable]
	public class StickyLineWinsDuringRespinSideExperienceConfiguration
	{
		public enum eStickyLineWinsTrigger
		{
			ANY_LINE_WIN,
			WILD_IN_THE_MIDDLE
		}

		public bool hasStickyLineWinsDuringRespinSideExperience;
		public eStickyLineWinsTrigger Trigger = eStickyLineWinsTrigger.ANY_LINE_WIN;
	}
}
