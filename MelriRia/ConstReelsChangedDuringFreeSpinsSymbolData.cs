namespace MelriRia
{
	/// <summary>
	/// Marks a wild that the const reels of the free spins put on the reels. symbol and
	/// reelObject are set by the reel once the symbol is shown.
	/// </summary>
	public class ConstReelsChangedDuringFreeSpinsSymbolData : ISideExperienceSymbolData
	{
		public Symbol symbol;
		public Reel reelObject;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CONST_REELS_CHANGED_DATA; }
		}
	}
}
