using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the night of the wolf (moon) data of its result
	/// symbol.
	/// </summary>
	public class ReelNightOfTheWolfSideExperience : ISideExperienceOnReel
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelNightOfTheWolfSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.NIGHT_OF_THE_WOLF)
				{
					NightOfTheWolfSideExperienceSymbolData typedData = data as NightOfTheWolfSideExperienceSymbolData;
					if (typedData == null)
					{
						continue;
					}
					typedData.symbol = symbol;
					typedData.reelObject = m_Reel;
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
