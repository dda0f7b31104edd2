/*
 * Scatter win screen built from settings and a win with a completion callback and an auto-spin
 * flag.
 */
namespace MelriRia
{
	public interface IScatterWinScreen
	{
		void Construct(MachineSettings machineSettings, IWin win, System.Action onComplete);
		bool IsAutoSpin { get; set; }
	}
}
