namespace MelriRia
{
	/// <summary>
	/// Marks a spin whose free spins summary is shown in the mirrored layout.
	/// </summary>
	public class FreeSpinsSummaryResultData : ISideExperienceResultData
	{
		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.FREE_SPINS_SUMMARY_DATA; }
		}
	}
}
