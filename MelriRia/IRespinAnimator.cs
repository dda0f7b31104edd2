/*
 * Coroutine-based respin animations for the first run of the experience, a respins-left popup, the
 * last respin, the end of the experience and a delay before control returns. It can also show a
 * win popup when needed. Machine settings, the machine object and the reel system are supplied
 * through setters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IRespinAnimator
	{
		/// <summary>
		/// Every parameter has a default, so this coroutine can be started with no arguments at
		/// all.
		/// </summary>
		IEnumerator runEndOfExperienceFromStickyExperience(List<GameObject> stickyAnimationsForRespin = null, GameObject[][] symbolsToUseAsWinAnimations = null, System.Action onCompletion = null, long winAmount = 0, List<GameObject> additionalStickyPrefabs = null);
		IEnumerator delayBeforeGivingBackControl(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion);
		IEnumerator runEndExperienceAnimation(List<RespinSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion);
		IEnumerator runFirstRunOfExperience(RespinSideExperienceWin win, System.Action onCompletion, int spinsLeftForExperience);
		void showWinPopUpIfNeeded(System.Action onCompletion);
		void setReelSystemForFrame(ReelSystem reelSystem);
		IEnumerator animateLastRespin(int spinsLeftForExperience);
		IEnumerator runRespinsLeftPopup(int spinsLeftForExperience);
		void SetMachineSettings(MachineSettings _machineSettings, GameObject machine);
		void OnSpinStart();
	}
}
