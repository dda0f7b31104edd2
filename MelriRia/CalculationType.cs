namespace MelriRia
{
	/// <summary>
	/// How line wins are found: on fixed lines, on all ways from the left, or as matches of any position.
	/// </summary>
	public enum CalculationType
	{
		LINES,
		WAYS,
		MATCH_ANY,
	}
}
