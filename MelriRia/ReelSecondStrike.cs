/*
 * Reel hook for the second-strike side experience. For each result symbol that carries
 * second-strike data, it records the on-screen Symbol into that data, and SecondStrikeDisplayer
 * later flies to it and re-skins it. shouldAnimateReel keeps reels still on the spin that follows
 * a second-strike result with symbol data.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ReelSecondStrike : ISideExperienceOnReel
	{
		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			// Only the first SECOND_STRIKE_DATA entry is used; the as-cast yields null if that
			// entry is a different class, and the symbol is then not recorded.
			SecondStrikeSymbolData gotSymbolData = symbolData.sideExperiences.Find((ISideExperienceSymbolData match) => match.type == SideExperienceDataType.SECOND_STRIKE_DATA) as SecondStrikeSymbolData;
			if (gotSymbolData != null)
			{
				gotSymbolData.symbol = symbol;
			}
		}

		public void Reset()
		{
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
		{
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			SecondStrikeResultData resultData = previousSpinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData match) => match.type == SideExperienceDataType.SECOND_STRIKE_DATA) as SecondStrikeResultData;
			// Example: the previous spin had second-strike data with two symbols, so this returns
			// false and the reel is not animated. With no data or an empty array it returns true.
			if (resultData != null && resultData.symbolData.Length > 0)
			{
				return false;
			}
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
