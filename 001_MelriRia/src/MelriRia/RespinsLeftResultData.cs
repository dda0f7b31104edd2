// SHELL
namespace MelriRia
{
	public class RespinsLeftResultData
	{
	}
}
