// SHELL
namespace MelriRia
{
	public class OnReelsWildReelSystem
	{
	}
}
