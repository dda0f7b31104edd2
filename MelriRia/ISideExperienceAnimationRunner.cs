using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Plays a match-any side experience's animation over its symbols, with the timings the displayer
	/// waits for.
	/// </summary>
	public interface ISideExperienceAnimationRunner
	{
		float animationDuration { get; }
		float animationStartDelay { get; }
		float wildAnimationDuration { get; }
		IEnumerator runSideExperienceAnimation(List<MatchAnySideExperienceSymbolData> symbolList);
	}
}
