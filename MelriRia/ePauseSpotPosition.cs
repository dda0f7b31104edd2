namespace MelriRia
{
	/// <summary>
	/// Points of a spin's win display where the view stops and asks the machine whether to pause
	/// (to open a screen first, for example).
	/// </summary>
	public enum ePauseSpotPosition
	{
		SIDE_EXPERIENCE_WIN,
		BEFORE_BIG_WIN,
		BEFORE_LEVEL_UP,
		BEFORE_SCATTER,
	}
}
