// SHELL
namespace MelriRia
{
	public class ChallengeDisplayer
	{
	}
}
