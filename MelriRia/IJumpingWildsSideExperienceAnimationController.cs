/*
 * Coroutine hooks for jumping wilds animations at spin start, at spin end and after symbols
 * transform, each taking the side experience win.
 */
using System.Collections;

namespace MelriRia
{
	public interface IJumpingWildsSideExperienceAnimationController
	{
		IEnumerator SpinStartEvent(JumpingWildsSideExperienceWin win);
		IEnumerator SpinEndEvent(JumpingWildsSideExperienceWin win);
		IEnumerator PostSymbolsTransformedEvent(JumpingWildsSideExperienceWin win);
	}
}
