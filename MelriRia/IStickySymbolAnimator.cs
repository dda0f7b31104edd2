using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Shows the sticky symbols side experience: symbols becoming sticky, the stickies after the line
	/// display, and their removal when the spins end.
	/// </summary>
	public interface IStickySymbolAnimator
	{
		void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion);
		IEnumerator OnAfterLinesDisplay(StickySymbolsSideExperienceWin win);
		void OnSpinEnd();
		void SetMachineSettings(MachineSettings machineSettings);
		void setReelSystemForAnimation(ReelSystem reelSystem);
	}
}
