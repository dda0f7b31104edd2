namespace MelriRia.Bonuses
{
	/// <summary>
	/// The two chests of the Bonanza bonus selection; the name also starts the chest's sprite names.
	/// </summary>
	public enum BONUS_BOX_TYPE
	{
		REGULAR,
		QUICK,
	}
}
