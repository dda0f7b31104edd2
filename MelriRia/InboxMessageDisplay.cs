using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One row of the inbox: the message's title, text and claim button. Displaying a message
	/// registers the row with the message's action, which may use the claim button as the start of
	/// its coin animation.
	/// </summary>
	public class InboxMessageDisplay : MonoBehaviour
	{
		public tk2dUIItem claimButton;
		public tk2dTextMesh buttonText;
		public tk2dTextMesh titleText;
		public tk2dTextMesh messageText;

		/// <summary>
		/// Raised with this row when its claim button is pressed.
		/// </summary>
		public event Action<InboxMessageDisplay> onClaim;

		protected InboxMessage m_Message;

		public InboxMessage message
		{
			get { return m_Message; }
		}

		protected virtual void Awake()
		{
			if (claimButton != null)
			{
				claimButton.OnClick += onClaimPressed;
			}
		}

		public virtual void DisplayMessage(InboxMessage message)
		{
			m_Message = message;
			if (titleText != null)
			{
				titleText.text = message.title;
			}
			if (messageText != null)
			{
				messageText.text = message.text;
			}
			if (buttonText != null)
			{
				buttonText.text = message.buttonText;
			}
			if (message.action != null)
			{
				message.action.RegisterMessageDisplay(this);
			}
		}

		private void onClaimPressed()
		{
			if (onClaim != null)
			{
				onClaim(this);
			}
		}
	}
}
