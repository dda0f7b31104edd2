namespace MelriRia
{
	/// <summary>
	/// What a configured asset bundle holds: a lobby stage, a machine stage, or content shared by
	/// other stages.
	/// </summary>
	public enum AssetBundleType
	{
		Lobby,
		Machine,
		Shared
	}
}
