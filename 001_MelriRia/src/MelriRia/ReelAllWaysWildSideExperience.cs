using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the all-ways-wild data of its result symbol.
	/// </summary>
	public class ReelAllWaysWildSideExperience : ISideExperienceOnReel
	{
		private MachineSettings m_MachineSettings;

		public ReelAllWaysWildSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE)
				{
					AllWaysWildSideExperienceSymbolData typedData = data as AllWaysWildSideExperienceSymbolData;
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
