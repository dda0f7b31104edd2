using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Reel hook for the enforce reel state experience. The enforced state is written into the result
	/// set by the spin service, so the reel shows it like any result and nothing else changes.
	/// </summary>
	public class ReelEnforceReelStateExperience : ISideExperienceOnReel
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelEnforceReelStateExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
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
