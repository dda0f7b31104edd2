namespace MelriRia
{
	/// <summary>
	/// The lobby skin's mega win screen; it differs from the big one only in its prefab.
	/// </summary>
	public class PandaMegaWinScreen : PandaBigWinScreen
	{
	}
}
