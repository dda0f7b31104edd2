namespace MelriRia
{
	/// <summary>
	/// The inbox promotion: its screen opens the player's inbox.
	/// </summary>
	public class InboxPromotionData : ImagePromotionData
	{
		public override string promotionType { get { return "inbox_promotion"; } }
		public override string prefabName { get { return typeof(InboxPromotionScreen).Name; } }
		public override string promotionName { get { return "Inbox Promotion"; } }
	}
}
