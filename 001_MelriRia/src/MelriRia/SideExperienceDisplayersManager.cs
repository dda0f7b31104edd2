// SHELL
namespace MelriRia
{
	public class SideExperienceDisplayersManager
	{
	}
}
