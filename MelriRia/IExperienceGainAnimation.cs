/*
 * Plays an experience gain animation for a float percent and then calls onEnd.
 */
namespace MelriRia
{
	public interface IExperienceGainAnimation
	{
		void ShowExperienceGainAnimation(float percent, System.Action onEnd);
	}
}
