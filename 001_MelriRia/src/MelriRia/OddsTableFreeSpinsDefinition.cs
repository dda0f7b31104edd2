// SHELL
namespace MelriRia
{
	public class OddsTableFreeSpinsDefinition
	{
	}
}
