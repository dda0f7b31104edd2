/*
 * Animates rewards from symbols using symbol data and result data, calling back when done, and is
 * initialised with a machine tag.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IRewardFromSymbolAnimator
	{
		void StartAnimation(List<RewardFromSymbolSideExperienceSymbolData> symbolList, RewardFromSymbolSideExperienceResultData resultData, System.Action onComplete);
		void init(string machineTag);
	}
}
