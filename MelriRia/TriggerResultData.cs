namespace MelriRia
{
	/// <summary>
	/// Result data of the detect-reel-state experience: the event of a reel state that the spin
	/// reached.
	/// </summary>
	public class TriggerResultData : ISideExperienceResultData
	{
		public string triggerEvent;

		public TriggerResultData(string triggerEvent)
		{
			this.triggerEvent = triggerEvent;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.DETECT_REEL_STATE; }
		}
	}
}
