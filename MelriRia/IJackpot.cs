/*
 * Jackpot of a given type whose win amount depends on the number of matches, with an onSpin hook.
 */
namespace MelriRia
{
	public interface IJackpot
	{
		long getWinAmountByNumOfMatches(int numberOfMatches);
		eJackpotType JackpotType { get; }
		bool shouldDisplayJackpotWinScreen { get; }
		void onSpin();
	}
}
