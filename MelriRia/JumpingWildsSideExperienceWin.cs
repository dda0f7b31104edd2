using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Jumping wilds event shown at spin start (the wilds jump) or at spin end (new wilds land),
	/// with the wilds involved. It pays nothing by itself.
	/// </summary>
	public class JumpingWildsSideExperienceWin : IWin, ISideExperienceWin
	{
		public enum JumpingWildsSideExperienceWinEvent
		{
			SPIN_START,
			SPIN_END
		}

		public JumpingWildsSideExperienceWinEvent eventType;
		public List<JumpingWildsSideExperienceSymbolData> symbols = new List<JumpingWildsSideExperienceSymbolData>();
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.JUMPING_WILDS_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return 0;
		}
	}
}
