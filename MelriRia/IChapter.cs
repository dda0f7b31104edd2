/*
 * Chapter of challenge nodes built from chapter data, a string-keyed dictionary of challenge data
 * and whether the previous chapter is complete. It can be marked complete or active at once, or
 * through an animation with a completion callback. Clicks are reported as the chapter together
 * with the clicked node.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IChapter
	{
		void Create(bool lastChapterComplete, BonanzaChapterData data, Dictionary<string, BonanzaChallengeData> challenge_data);
		IChallengeNode[] GetChallengeNodes();
		void SetChapterCompleteImmediate();
		void SetChapterCompleteAnimation(System.Action onComplete);
		void SetChapterActiveImmediate();
		void SetChapterActiveAnimation(System.Action onComplete);
		System.Action<IChapter, IChallengeNode> OnChallengeClick { set; }
		int GetChapterIndex();
		bool isChapterComplete();
	}
}
