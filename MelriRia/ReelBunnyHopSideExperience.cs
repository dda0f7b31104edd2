/*
 * Attaches each displayed reel symbol to its bunny hop symbol data. Anything that later reads that
 * data object can then reach the on-screen symbol. The other reel hooks are no-ops or return fixed
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelBunnyHopSideExperience : ISideExperienceOnReel
	{ 
		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
            // Symbols without bunny hop data are left untouched.
            BunnyHopSideExperienceSymbolData bunnySideData = symbolData.sideExperiences.Find(x =>  x.type == SideExperienceDataType.BUNNY_HOP_DATA) as BunnyHopSideExperienceSymbolData;
			if (bunnySideData != null)
			{
				bunnySideData.symbol = symbol;
			}
		}

		public void Reset() { }

		public void OnReelMovementStop(int reelIndex) { }

		/// <summary>
		/// Always true, so every reel is animated whatever the previous and current results are.
		/// </summary>
		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) { }

		public void HandleStripList(List<Symbol> stripList) { }

		public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings) { }

		public bool shouldRecalculateReelDefinitions(int reelIndex)
		{
			return false;
		}
	}
}
