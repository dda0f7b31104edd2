// SHELL
namespace MelriRia
{
	public class TriggerResultData
	{
	}
}
