using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Shows the wild path side experience's symbols turning into wilds; onWinEnd is called when done.
	/// </summary>
	public interface IWildPathAnimationController
	{
		void RunWildPathAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd);
	}
}
