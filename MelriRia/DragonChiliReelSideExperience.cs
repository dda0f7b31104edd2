namespace MelriRia
{
	/// <summary>
	/// Reel hook of the dragon chili experience for one reel (reelIndex is 0-based). The burnt
	/// patterns travel as the spin's result data and cascade like any cleared cell, so the reel's
	/// symbols and its animation stay as the cascade makes them.
	/// </summary>
	public class DragonChiliReelSideExperience : SideExperienceOnReelHooks
	{
		public DragonChiliReelSideExperience(int reelIndex)
		{
		}
	}
}
