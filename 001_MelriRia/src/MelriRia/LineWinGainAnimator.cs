// SHELL
namespace MelriRia
{
	public class LineWinGainAnimator
	{
	}
}
