/*
 * Runs the wild animation for reel symbols changed during free spins and then calls back; machine
 * settings are supplied by a separate setter.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IConstReelsChangedSideExperienceAnimationController
	{
		void SetMachineSettings(MachineSettings settings);
		void RunWildAnimation(List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolsSideExperienceData, System.Action onCompletion);
	}
}
