/*
 * Sets up a first-time animation for a machine GUI and tag, calling back on completion.
 */
namespace MelriRia
{
	public interface IMachineFirstTimeExperienceAnimator
	{
		void SetupAnimator(MachineGUI machineGUI, string machineTag, System.Action onComplete);
	}
}
