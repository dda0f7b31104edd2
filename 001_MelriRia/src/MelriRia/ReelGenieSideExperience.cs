using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the genie data of its result symbol.
	/// </summary>
	public class ReelGenieSideExperience : ISideExperienceOnReel
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;

		public ReelGenieSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
				{
					GenieSideExperienceSymbolData typedData = data as GenieSideExperienceSymbolData;
					if (typedData == null)
					{
						continue;
					}
					typedData.Symbol = symbol;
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
