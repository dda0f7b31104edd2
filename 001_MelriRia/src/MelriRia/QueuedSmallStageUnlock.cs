// SHELL
namespace MelriRia
{
	public class QueuedSmallStageUnlock
	{
	}
}
