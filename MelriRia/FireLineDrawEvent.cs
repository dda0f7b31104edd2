namespace MelriRia
{
	/// <summary>
	/// What a fire line run by LineDrawer.startSquareAnimation is drawn for; its name is the name of
	/// the fire prefab that runs along the line.
	/// </summary>
	public enum FireLineDrawEvent
	{
		FIRE_LINE_DRAW_SCATTER_BUILDUP,
	}
}
