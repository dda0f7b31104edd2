/*
 * Carries a gamble's win amount and bet as settable long values.
 */
namespace MelriRia
{
	public interface IGambleResult
	{
		long winAmount { get; set; }
		long bet { get; set; }
	}
}
