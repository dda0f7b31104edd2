namespace MelriRia
{
	/// <summary>
	/// Result data of the night of the wolf experience: the moons collected so far, how many fill
	/// the night, and the reward given when it is filled (zero otherwise).
	/// </summary>
	public class NightOfTheWolfSideExperienceResultData : ISideExperienceResultData
	{
		public int collectedMoons;
		public int moonsTarget;
		public long reward;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.NIGHT_OF_THE_WOLF; }
		}
	}
}
