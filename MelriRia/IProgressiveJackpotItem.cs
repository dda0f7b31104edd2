/*
 * Shows one progressive jackpot type with a settable amount and qualified status.
 */
namespace MelriRia
{
	public interface IProgressiveJackpotItem
	{
		void SetJackpotAmount(long amount);
		void SetJackpotQualifiedStatus(bool status);
		eJackpotType JackpotType { get; }
	}
}
