// SHELL
namespace MelriRia
{
	public class ParticleDistanceTrailLineAnimator
	{
	}
}
