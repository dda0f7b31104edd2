/*
 * Gives challenge symbol data a Symbol that can be read and replaced.
 */
namespace MelriRia
{
	public interface IChallengeSymbolData
	{
		Symbol Symbol { get; set; }
	}
}
