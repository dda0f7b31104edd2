using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The additional-free-spins-from-symbol experience on a reel: each shown symbol that gives
	/// extra free spins learns its symbol and reel, so the animation can put the sign on it.
	/// </summary>
	public class ReelAdditionalFreeSpinsFromSymbol : ISideExperienceOnReel
	{
		private Reel m_Reel;

		public ReelAdditionalFreeSpinsFromSymbol(Reel reel)
		{
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				AdditionalFreeSpinsSymbolDataSideExperience typedData = data as AdditionalFreeSpinsSymbolDataSideExperience;
				if (typedData != null)
				{
					typedData.Symbol = symbol;
					typedData.ReelObject = m_Reel;
				}
			}
		}

		public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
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
