using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A side experience's part on one reel: it dresses the reel's symbols from their result data and
	/// decides whether and how the reel animates between two spin results.
	/// </summary>
	public interface ISideExperienceOnReel
	{
		void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings);
		void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData);
		void Reset();
		void OnReelMovementStop(int reelIndex);
		bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex);
		void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult);
		void HandleStripList(List<Symbol> stripList);
		bool shouldRecalculateReelDefinitions(int reelIndex);
	}
}
