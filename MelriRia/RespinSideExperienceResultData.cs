namespace MelriRia
{
	/// <summary>
	/// Result data of the respin experience: the symbol item identifier that started the respins,
	/// the respins left, and the win gathered over them.
	/// </summary>
	public class RespinSideExperienceResultData : ISideExperienceResultData
	{
		public string respinSymbol;
		public int respinsLeft;
		public long accumulatedWin;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.RESPIN_EXPERIENCE; }
		}
	}
}
