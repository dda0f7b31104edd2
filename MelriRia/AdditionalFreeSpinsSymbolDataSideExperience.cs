namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol that gives extra free spins. Symbol and ReelObject are set by the
	/// reel once the symbol is shown, so the animation can place the free spins sign on it.
	/// </summary>
	public class AdditionalFreeSpinsSymbolDataSideExperience : ISideExperienceSymbolData
	{
		public int AdditionalFreeSpins { get; private set; }
		public Symbol Symbol { get; set; }
		public Reel ReelObject { get; set; }

		public AdditionalFreeSpinsSymbolDataSideExperience(int additionalFreeSpins)
		{
			AdditionalFreeSpins = additionalFreeSpins;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL; }
		}
	}
}
