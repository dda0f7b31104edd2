using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the side bar data of its result symbol, so collected symbols
	/// can fly from the reels to the bar.
	/// </summary>
	public class ReelSymbolSideBarSideExperience : ISideExperienceOnReel
	{
		private string m_ResourceRequestTag;

		public ReelSymbolSideBarSideExperience(string resourceRequestTag)
		{
			m_ResourceRequestTag = resourceRequestTag;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
				{
					SymbolSideBarSideExperienceData typedData = data as SymbolSideBarSideExperienceData;
					if (typedData == null)
					{
						continue;
					}
					typedData.symbol = symbol;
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
