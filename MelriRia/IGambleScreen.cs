/*
 * Gamble screen shown with the current win and a constant payout. Each gamble goes through
 * onGamble, which maps a float and a long to a result, and closing reports a result.
 */
namespace MelriRia
{
	public interface IGambleScreen
	{
		System.Func<float, long, IGambleResult> onGamble { get; set; }
		void Show(long currentWinAmount, float constantGamblePayout);
		System.Action<IGambleResult> onScreenClose { get; set; }
	}
}
