using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Shows a timed challenge on the machine: its bar and progress, the symbols collected on the
	/// reels, and its completion.
	/// </summary>
	public interface ITimedChallengeAnimator
	{
		IEnumerator runSymbolCollection(List<TimedChallengeSideExperienceSymbolData> _sideExperienceResultSymbols);
		void OnNewChallenge(TimedChallenge challenge);
		IEnumerator setBarProgression(int challengeProgress, int challengeGoal);
		void setInitialBarProgression(int challengeProgress, int challengeGoal);
		void onChallengeComplete(TimedChallengeResultData challengeData, System.Action onWinScreenClose);
		void setSymbolCollectionSprite(string spriteName, int numberOfDigits, int remainingDuration);
		void setNonSymbolCollectChallenge();
		void resetBar(TimedChallenge nextChallenge);
		void DisplaySideExperienceOnSpinStart(ISpinResult spinResult);
		void simulateBarClick();
		void setTextChallengeOver(TimedChallenge challenge);
	}
}
