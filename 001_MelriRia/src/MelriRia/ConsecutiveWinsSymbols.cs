// SHELL
namespace MelriRia
{
	public class ConsecutiveWinsSymbols
	{
	}
}
