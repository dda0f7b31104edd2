namespace MelriRia
{
	/// <summary>
	/// Cascade rule of a CASCADE machine: winning symbols fall away and new ones drop in (CASCADE), any match clears (MATCH_ANY), or groups burst (BURSTING).
	/// </summary>
	public enum CascadeType
	{
		CASCADE,
		MATCH_ANY,
		BURSTING,
	}
}
