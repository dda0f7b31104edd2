namespace MelriRia
{
	/// <summary>
	/// The lobby skin's ultra win screen; it differs from the big one only in its prefab.
	/// </summary>
	public class PandaUltraWinScreen : PandaBigWinScreen
	{
	}
}
