/*
 * Lists the inbox service's messages as rows and hands a pressed row's message to the service to
 * claim. Setup must come first: it subscribes to the service's count changes, so every poll or
 * claim that changes the count rebuilds all rows, and OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The inbox popup: lists the service's messages, one row each, and claims a message when its
	/// row's button is pressed. Open-machine messages use the progress row, which shows their
	/// download.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class InboxServiceUser : MonoBehaviour, IBackButtonListener
	{
		/// <summary>
		/// Where the inbox was opened from; reported with the open event.
		/// </summary>
		public enum INBOX_OPEN_CONTEXT
		{
			LOBBY,
			SETTINGS,
			PROMOTION
		}

		public GameObject messagePrefab;
		public GameObject progressMessagePrefab;
		public Transform messagesContainer;
		public float rowSpacing = 120f;
		public tk2dUIItem closeButton;
		public GameObject emptyInboxIndication;

		private InboxService m_Service;
		private readonly List<InboxMessageDisplay> m_Rows = new List<InboxMessageDisplay>();

		public void Setup(InboxService service, INBOX_OPEN_CONTEXT context)
		{
			m_Service = service;
			m_Service.onMessageCountChange += onMessageCountChange;
			if (closeButton != null)
			{
				closeButton.OnClick += Close;
			}
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("INBOX_OPEN", new Dictionary<string, string>
			{
				{ "context", context.ToString() },
				{ "messages", service.messageCount.ToString() }
			});
			showMessages();
		}

		private void onMessageCountChange(int count)
		{
			showMessages();
		}

		private void showMessages()
		{
			// Every row is destroyed and rebuilt so the rows follow the service's list; rows
			// already destroyed come back null and are skipped.
			foreach (InboxMessageDisplay row in m_Rows)
			{
				if (row != null)
				{
					Destroy(row.gameObject);
				}
			}
			m_Rows.Clear();

			List<InboxMessage> messages = m_Service.messages;
			for (int i = 0; i < messages.Count; ++i)
			{
				InboxMessage message = messages[i];
				// Open-machine messages take the progress prefab when it is set; with neither
				// prefab a message gets no row.
				GameObject prefab = message.action is OpenMachineInboxAction && progressMessagePrefab != null ? progressMessagePrefab : messagePrefab;
				if (prefab == null)
				{
					continue;
				}
				GameObject rowObject = Instantiate(prefab);
				Transform parent = messagesContainer != null ? messagesContainer : transform;
				rowObject.transform.SetParent(parent, false);
				// Rows stack downward by message index: with rowSpacing 120 the third message (i
				// 2) sits at y -240, and a skipped message leaves a gap.
				rowObject.transform.localPosition = new Vector3(0, -rowSpacing * i, 0);
				// The prefab needs an InboxMessageDisplay component.
				InboxMessageDisplay row = rowObject.GetComponent<InboxMessageDisplay>();
				row.DisplayMessage(message);
				row.onClaim += onClaim;
				m_Rows.Add(row);
			}
			if (emptyInboxIndication != null)
			{
				// The empty indication counts messages, not rows.
				emptyInboxIndication.SetActive(messages.Count == 0);
			}
		}

		private void onClaim(InboxMessageDisplay row)
		{
			if (row.message != null)
			{
				m_Service.ClaimMessage(row.message);
			}
		}

		public void onBackButtonPress()
		{
			Close();
		}

		private void Close()
		{
			GetComponent<Screen>().Close();
		}

		void OnDestroy()
		{
			if (m_Service != null)
			{
				m_Service.onMessageCountChange -= onMessageCountChange;
			}
		}
	}
}
