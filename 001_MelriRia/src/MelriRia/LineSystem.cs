// SHELL
namespace MelriRia
{
	public class LineSystem
	{
	}
}
