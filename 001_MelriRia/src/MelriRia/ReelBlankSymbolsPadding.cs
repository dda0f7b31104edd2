// SHELL
namespace MelriRia
{
	public class ReelBlankSymbolsPadding
	{
	}
}
