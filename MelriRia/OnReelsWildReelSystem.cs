using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The reel system part of the on-reels wild experience. The wilds it drops are the result's own
	/// symbols, so each reel shows them where they dropped as it loads its result; the symbol sizes
	/// and the reel population stay as generated.
	/// </summary>
	public class OnReelsWildReelSystem : ISideExperienceReelSystem
	{
		private string m_MachineTag;
		private MachineSettings m_MachineSettings;
		private ReelSystem m_ReelSystem;

		public OnReelsWildReelSystem(string machineTag, MachineSettings machineSettings, ReelSystem reelSystem)
		{
			m_MachineTag = machineTag;
			m_MachineSettings = machineSettings;
			m_ReelSystem = reelSystem;
		}

		public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results)
		{
		}

		public void ModifyPopulationBeforeResultPopulation(int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings)
		{
		}
	}
}
