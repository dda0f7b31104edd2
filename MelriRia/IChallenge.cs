/*
 * Challenge fed spin outcomes at several points: the plain result, the end of a bonus, the end of
 * a flying sack, the raw result set, after win calculation with bet and win amounts, and after a
 * cascade with the cascaded symbols. In return it exposes whether it is complete, its progress and
 * a settable accumulated count.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IChallenge
	{
		void handleSpinResult(ISpinResult result);
		void handleSpinResultOnBonusEnd(ISpinResult result);
		void handleSpinResultOnFlyingSackEnd(ISpinResult result);
		void handleResultSet(ResultSet result);
		void handleSpinAfterCalculation(ResultSet result, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet);
		void HandleSpinResultAfterCascade(ResultSet result, List<ResultSymbolData> cascadedSymbols);
		bool IsChallengeComplete { get; }
		float ChallengeProgress { get; }
		int accumulated { get; set; }
	}
}
