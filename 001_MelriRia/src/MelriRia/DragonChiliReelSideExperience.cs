using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Reel hook of the dragon chili experience for one reel (reelIndex is 0-based). The burnt
	/// patterns travel as the spin's result data and cascade like any cleared cell, so the reel's
	/// symbols and its animation stay as the cascade makes them.
	/// </summary>
	public class DragonChiliReelSideExperience : ISideExperienceOnReel
	{
		public DragonChiliReelSideExperience(int reelIndex)
		{
		}

		public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
		{
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
		}

		public void Reset()
		{
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
		{
		}

		public void HandleStripList(List<Symbol> stripList)
		{
		}

		public bool shouldRecalculateReelDefinitions(int reelIndex)
		{
			return false;
		}
	}
}
