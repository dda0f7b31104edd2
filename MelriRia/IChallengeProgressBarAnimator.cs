/*
 * Challenge progress bar created from challenge data and machine settings. Each win is animated
 * through an IEnumerator, which also receives the stop-spin state.
 */
using System.Collections;

namespace MelriRia
{
	public interface IChallengeProgressBarAnimator
	{
		void Create(ChallengeConstructorData data, MachineSettings machine_settings);
		IEnumerator AnimateProgress(ChallengeWin win, bool stopSpinPressed);
		int currentAccumlated { get; }
	}
}
