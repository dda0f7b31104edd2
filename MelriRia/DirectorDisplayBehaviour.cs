namespace MelriRia
{
	/// <summary>
	/// How a machine view displays a spin result; the machine asks for the auto-spin display.
	/// </summary>
	public enum DirectorDisplayBehaviour
	{
		AUTO_SPIN_DISPLAY
	}
}
