namespace MelriRia
{
	/// <summary>
	/// Reel hook for the consecutive wins experience. Its progress lives in the spin's result data,
	/// so nothing on the reel changes and every reel animates.
	/// </summary>
	public class ReelConsecutiveWinsSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelConsecutiveWinsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}
	}
}
