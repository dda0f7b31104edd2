// SHELL
namespace MelriRia
{
	public class BonanzaSpinAnimatorDefinitions
	{
	}
}
