namespace MelriRia
{
	/// <summary>
	/// Shows the wild multiplier side experience at spin start and with its win at spin end.
	/// </summary>
	public interface IWildMultiplierSideExperienceAnimationController
	{
		void SetMachineSettings(MachineSettings settings);
		void OnSpinEndEvent(WildMultiplierSideExperienceWin win, System.Action onComplete);
		void OnSpinStartEvent();
	}
}
