// SHELL
namespace MelriRia
{
	public class SideExperiencesConfiguration
	{
	}
}
