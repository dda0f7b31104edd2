/*
 * Takes the lobby machine buttons in Init and runs stage enter and exit sequences with completion
 * callbacks.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface ILobbyInOutAnimationController
	{
		void Init(List<PandaSlotsLobbyMachineButton> machineButtons);
		void RunStageEnterAnimationSequence(System.Action onCompletion);
		void RunStageExitAnimationSequence(System.Action onCompletion);
	}
}
