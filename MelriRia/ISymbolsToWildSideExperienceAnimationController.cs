using System.Collections;

namespace MelriRia
{
	/// <summary>
	/// Shows the symbols-to-wild experience: set up with the machine settings, told when a spin
	/// starts, and given the win before and at the end of the spin.
	/// </summary>
	public interface ISymbolsToWildSideExperienceAnimationController
	{
		void Setup(MachineSettings settings);
		IEnumerator OnSpinStart();
		IEnumerator OnBeforeSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed);
		IEnumerator OnSpinEnd(SymbolsToWildSideExperienceWin win, bool wasStopSpinPressed);
	}
}
