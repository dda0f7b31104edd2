namespace MelriRia
{
	/// <summary>
	/// One inbox message as the server sends it: its id, the texts shown in the inbox and the action
	/// behind its button. The action is made from the same JSON by InboxActionFactory ("type" picks
	/// the action), so a message whose type is unknown has no action.
	/// </summary>
	public class InboxMessage
	{
		public InboxMessage(JSONObject messageJson, InboxActionFactory actionFactory)
		{
			string value;
			id = messageJson.GetStringSafe(out value, "message_id") ? value : string.Empty;
			title = messageJson.GetStringSafe(out value, "title") ? value : string.Empty;
			text = messageJson.GetStringSafe(out value, "text") ? value : string.Empty;
			buttonText = messageJson.GetStringSafe(out value, "button_text") ? value : "Collect";
			imageUrl = messageJson.GetStringSafe(out value, "image") ? value : string.Empty;
			if (messageJson.hasFieldOfType("type", JSONObject.Type.STRING))
			{
				action = actionFactory.createInboxAction(messageJson);
			}
		}

		public string id { get; private set; }
		public string title { get; private set; }
		public string text { get; private set; }
		public string buttonText { get; private set; }
		public string imageUrl { get; private set; }
		public IInboxAction action { get; private set; }
	}
}
