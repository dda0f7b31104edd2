/*
 * Builds a list of bonus result entries from a bonus win, a maximum strip length and a lowest
 * denomination.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IBonusResultsGenerator
	{
		List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator);
	}
}
