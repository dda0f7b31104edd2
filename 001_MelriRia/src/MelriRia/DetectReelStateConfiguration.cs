// SHELL
namespace MelriRia
{
	public class DetectReelStateConfiguration
	{
	}
}
