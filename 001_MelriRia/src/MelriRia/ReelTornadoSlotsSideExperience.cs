using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the tornado data of its result symbol (the tornado symbols and
	/// the sticky transition symbols), so the displayer can animate them on the reels.
	/// </summary>
	public class ReelTornadoSlotsSideExperience : ISideExperienceOnReel
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelTornadoSlotsSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.TORNADO_EXPERIENCE_DATA && data is TornadoSlotsSymbolData)
				{
					((TornadoSlotsSymbolData)data).symbol = symbol;
				}
				else if (data.type == SideExperienceDataType.TORNADO_STICKY_DATA && data is TornadoSlotsStickyTransitionSymbolData)
				{
					((TornadoSlotsStickyTransitionSymbolData)data).symbol = symbol;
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
