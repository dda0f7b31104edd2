/// <summary>
/// Reel speed chosen by the player: normal or quick spin.
/// </summary>
public enum SPIN_SPEED_SETTINGS
{
	DEFAULT,
	QUICK,
}
