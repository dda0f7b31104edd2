namespace MelriRia
{
	/// <summary>
	/// The Vegas lobby's collect bonus button: the same button as the Panda lobby's.
	/// </summary>
	public class VegasSlotsCollectButton : PandaSlotsLobbyCollectButton
	{
	}
}
