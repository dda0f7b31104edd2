namespace MelriRia
{
	/// <summary>
	/// Result data of the sticky symbols experience: the respins left, whether this spin is the
	/// last one of the experience, and the line win gathered over it.
	/// </summary>
	public class StickySymbolResultData : ISideExperienceResultData
	{
		public int respinsLeft;
		public bool lastSpin;
		public long accumulatedLineWin;

		public StickySymbolResultData(int respinsLeft, bool lastSpin, long accumulatedLineWin)
		{
			this.respinsLeft = respinsLeft;
			this.lastSpin = lastSpin;
			this.accumulatedLineWin = accumulatedLineWin;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE; }
		}
	}
}
