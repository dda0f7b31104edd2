namespace MelriRia
{
	/// <summary>
	/// Reel hook for the free spin number generator. The free spins it draws are added to the spin's
	/// free spins and no symbol of the result changes, so nothing on the reel changes and every reel
	/// animates.
	/// </summary>
	public class ReelFreeSpinNumberGeneratorSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelFreeSpinNumberGeneratorSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}
	}
}
