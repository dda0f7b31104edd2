namespace MelriRia
{
	/// <summary>
	/// What keeps a lobby machine locked; the lock layer writes its requirement text for the level
	/// and balance locks.
	/// </summary>
	public enum ePandaLockType
	{
		LEVEL,
		BALANCE,
	}
}
