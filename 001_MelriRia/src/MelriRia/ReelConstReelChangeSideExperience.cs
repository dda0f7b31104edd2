using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the data of the const-reel change made during
	/// free spins.
	/// </summary>
	public class ReelConstReelChangeSideExperience : ISideExperienceOnReel
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelConstReelChangeSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.CONST_REELS_CHANGED_DATA)
				{
					ConstReelsChangedDuringFreeSpinsSymbolData typedData = data as ConstReelsChangedDuringFreeSpinsSymbolData;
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
