namespace MelriRia
{
	/// <summary>
	/// Reel hook for the enforce reel state experience. The enforced state is written into the result
	/// set by the spin service, so the reel shows it like any result and nothing else changes.
	/// </summary>
	public class ReelEnforceReelStateExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelEnforceReelStateExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}
	}
}
