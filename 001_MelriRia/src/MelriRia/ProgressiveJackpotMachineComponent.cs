// SHELL
namespace MelriRia
{
	public class ProgressiveJackpotMachineComponent
	{
	}
}
