/*
 * Exposes a machine's jackpot as a read-only long.
 */
namespace MelriRia
{
	public interface IMachineData
	{
		long Jackpot { get; }
	}
}
