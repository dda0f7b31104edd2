namespace MelriRia
{
	/// <summary>
	/// Ids of the local notifications the app schedules. The regular collect reminders use ids 0 to
	/// 4 (the first of them is INITIAL_COLLECT_NOTIFICATION); NotificationManager cancels the coin
	/// store reminder under id 5, so the other ids stay clear of that range.
	/// </summary>
	public enum eNotificationIds
	{
		INITIAL_COLLECT_NOTIFICATION = 0,
		INITIAL_COIN_STORE_COLLECT_NOTIFICATION = 5,
		FORGOT_TO_COLLECT_NOTIFICATION = 6
	}
}
