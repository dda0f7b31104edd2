// SHELL
namespace MelriRia
{
	public class OddsTableChangeForFreeSpinsReelSystem
	{
	}
}
