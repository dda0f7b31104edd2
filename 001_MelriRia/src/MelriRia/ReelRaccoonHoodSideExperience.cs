using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the raccoon hood data of its result symbol.
	/// </summary>
	public class ReelRaccoonHoodSideExperience : ISideExperienceOnReel
	{
		private Reel m_Reel;

		public ReelRaccoonHoodSideExperience(Reel reel)
		{
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.RACCOONHOOD_DATA)
				{
					RaccoonHoodSideExperienceSymbolData typedData = data as RaccoonHoodSideExperienceSymbolData;
					if (typedData == null)
					{
						continue;
					}
					typedData.Symbol = symbol;
					typedData.Reel = m_Reel;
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
