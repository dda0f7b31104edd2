/*
 * Big-win screen: Construct supplies the win type, amount, bet and auto-spin flag, and Show takes
 * a close callback.
 */
namespace MelriRia
{
	public interface IBigWinScreen
	{
		void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag, long totalBet, bool isAutoSpin = false);
		void Show(System.Action onClose);
	}
}
