/*
 * Runs a reward animation for side experience result data with a completion callback, and is
 * initialised with a machine GameObject.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IRerwardOnTriggerAnimationController
	{
		void runRewardAnimation(ISideExperienceResultData sideExperienceResultData, System.Action onComplete);
		void init(GameObject machine);
	}
}
