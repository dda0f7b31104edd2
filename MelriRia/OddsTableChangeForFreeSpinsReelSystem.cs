using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The reel system part of the odds-table-change-for-free-spins experience. The picked table
	/// changes the drawn results (through the odds), not the symbol sizes or the reel population,
	/// so both hooks leave the reels as generated.
	/// </summary>
	public class OddsTableChangeForFreeSpinsReelSystem : ISideExperienceReelSystem
	{
		private MachineSettings m_MachineSettings;

		public OddsTableChangeForFreeSpinsReelSystem(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results)
		{
		}

		public void ModifyPopulationBeforeResultPopulation(int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings)
		{
		}
	}
}
