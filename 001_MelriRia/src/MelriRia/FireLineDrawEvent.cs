namespace MelriRia
{
	/// <summary>
	/// What a fire line drawing is drawn for.
	/// </summary>
	public enum FireLineDrawEvent
	{
		FIRE_LINE_DRAW_SCATTER_BUILDUP,
	}
}
