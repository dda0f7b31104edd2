using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A side experience's part on the whole reel system: it may change the symbol sizes before the
	/// reels are built and the symbols a reel is filled with.
	/// </summary>
	public interface ISideExperienceReelSystem
	{
		void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results);
		void ModifyPopulationBeforeResultPopulation(int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings);
	}
}
