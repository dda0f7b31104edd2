using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Splits a win into between one and maxStripLength pick values, as the limited length
	/// generator does; when the strip is drawn at its full length one more entry follows, the
	/// completion reward paid for getting through every pick. So a bonus of 4 picks gets 1 to 3
	/// entries (the player loses on the pick after them) or 5 (all picks won, then the reward).
	/// All entries together make the win.
	/// </summary>
	public class LimitedLengthBonusResultsGeneratorWithCompletionReward : IBonusResultsGenerator
	{
		public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator)
		{
			int units = bonusWin / lowestDenominator;
			int picks = Random.Range(1, Mathf.Max(1, maxStripLength) + 1);
			int stripLength = picks;
			if (picks == maxStripLength)
			{
				stripLength = picks + 1;
			}
			// Every entry holds at least one unit, so a small win cannot reach the completion
			// reward.
			if (stripLength > units)
			{
				stripLength = Mathf.Min(units, maxStripLength - 1);
			}
			LimitedLengthBonusResultsGenerator generator = new LimitedLengthBonusResultsGenerator();
			generator.isFixedLengthStripRequest = true;
			return generator.GenerateBonusResults(bonusWin, Mathf.Max(1, stripLength), lowestDenominator);
		}
	}
}
