namespace MelriRia
{
	/// <summary>
	/// The kind of action behind an inbox message (see InboxActionFactory).
	/// </summary>
	public enum InboxActionType
	{
		INBOX_GIFT,
		INBOX_DISCOUNT,
		INBOX_FB_GIFT,
		INBOX_OPEN_MACHINE,
		INBOX_SINGLE_PACK,
		INBOX_INFO_MESSAGE
	}
}
