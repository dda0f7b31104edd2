/*
 * Shows a line win gain, ends with a long callback, and offers a sound hook and a reset.
 */
namespace MelriRia
{
	public interface ILineWinGainAnimation
	{
		System.Action OnPlayLineWinSound { get; set; }
		void ShowLineWinGain(long win, System.Action<long> onWinGainEnd);
		void Reset();
	}
}
