/*
 * Free spins summary screen built from the summary win, a close callback and the auto-spin state.
 */
namespace MelriRia
{
	public interface IFreeSpinsSummaryScreen
	{
		void Construct(FreeSpinsSummaryWin win, System.Action onClose, bool isAutoSpin);
	}
}
