namespace MelriRia
{
	/// <summary>
	/// Where the contact us screen was opened from; reported as the impression placement.
	/// </summary>
	public enum eContactUsContext
	{
		SETTING_SCREEN,
		RATE_US_SCREEN
	}
}
