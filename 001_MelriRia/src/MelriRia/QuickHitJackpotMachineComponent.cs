// SHELL
namespace MelriRia
{
	public class QuickHitJackpotMachineComponent
	{
	}
}
