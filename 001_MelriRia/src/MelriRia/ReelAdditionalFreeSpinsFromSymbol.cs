// SHELL
namespace MelriRia
{
	public class ReelAdditionalFreeSpinsFromSymbol
	{
	}
}
