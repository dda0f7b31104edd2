/*
 * Genie animation set up from machine settings and run on a symbol list plus the full symbol list,
 * calling back when done.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IGenieAnimationController
	{
		void SetupGenie(MachineSettings machineSettings);
		void RunGenieAnimation(List<Symbol> symbolsList, List<Symbol> allSymbolsList, System.Action onCompletion);
	}
}
