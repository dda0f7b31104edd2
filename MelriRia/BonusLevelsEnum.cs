namespace MelriRia
{
	/// <summary>
	/// Marker entry of a strip with levels: the pick that moves the bonus up a level.
	/// </summary>
	public enum BonusLevelsEnum
	{
		LEVEL_UP,
	}
}
