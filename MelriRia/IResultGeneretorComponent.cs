/*
 * Generates a list of bonus result entries from an int bonus score.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IResultGeneretorComponent
	{
		List<BonusResultEntry> generate(int bonusScore);
	}
}
