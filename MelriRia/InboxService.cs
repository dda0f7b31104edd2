using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The player's inbox. PollInbox fetches the messages from the server (getinbox.php); each one
	/// carries an action (gift, discount, friend's gift, open machine, single pack, info) made by
	/// InboxActionFactory. The actions' requests (add coins, open a store, send a gift...) are
	/// passed on through this service's events to the lobby or machine that listens. Lives on its
	/// own object for the whole session.
	/// </summary>
	public class InboxService : MonoBehaviour
	{
		private const string GET_INBOX_REQUEST = "getinbox.php";
		private const string CLAIM_MESSAGE_REQUEST = "claiminboxmessage.php";

		private static InboxService s_Instance;

		public static InboxService instance
		{
			get
			{
				if (s_Instance == null)
				{
					GameObject go = new GameObject("InboxService");
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<InboxService>();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// False once the service's object is gone (for example while the application quits), so
		/// listeners can unsubscribe without making a new one.
		/// </summary>
		public static bool IsAlive
		{
			get { return s_Instance != null; }
		}

		public event Action<long, Vector3> onBalanceAdd;
		public event Action<long, Vector3> onPremiumBalanceAdd;
		public event Action<int> onMessageCountChange;
		public event Action OnOpenStore;
		public event Action OnOpenPremiumStore;
		public event Action<List<string>, FBGiftsService.GIFT_TYPE> onSendGift;
		public event Action<int, int, List<string>> onFreeSpinsGiftAdd;
		public event Action<CoinPackData, string, string, Vector3> onPurchase;
		public event Action onStageOpen;

		private Player m_Player;
		private InboxActionFactory m_ActionFactory;
		private List<InboxMessage> m_Messages = new List<InboxMessage>();
		private RaceStageData m_RaceData;

		public int messageCount
		{
			get { return m_Messages.Count; }
		}

		public List<InboxMessage> messages
		{
			get { return m_Messages; }
		}

		public void Setup(Player player)
		{
			m_Player = player;
			m_ActionFactory = new InboxActionFactory(player);
		}

		/// <summary>
		/// Race data goes to the open-machine messages, so a machine opened from the inbox joins the
		/// race.
		/// </summary>
		public void setRaceData(RaceStageData raceData)
		{
			m_RaceData = raceData;
			foreach (InboxMessage message in m_Messages)
			{
				OpenMachineInboxAction openMachine = message.action as OpenMachineInboxAction;
				if (openMachine != null)
				{
					openMachine.setRaceData(raceData);
				}
			}
		}

		/// <summary>
		/// onDone is called when the server has answered or failed; without Setup there is nothing
		/// to ask for.
		/// </summary>
		public void PollInbox(Action onDone)
		{
			if (m_Player == null)
			{
				LogManager.sharedManager.LogWarnning("InboxService: polled before Setup");
				onDone();
				return;
			}
			ServerRequest request = Reporter.getStandardServerRequest(m_Player);
			request.sendRequest(GET_INBOX_REQUEST,
				(response) =>
				{
					loadMessages(new JSONObject(response.text, false));
					onDone();
				},
				(response) =>
				{
					LogManager.sharedManager.LogWarnning("InboxService: no answer from the server for the inbox");
					onDone();
				});
		}

		/// <summary>
		/// The answer needs success true and a messages array. Messages already held keep their
		/// action (a download in progress goes on); messages the server no longer sends are dropped;
		/// messages without a known action are skipped.
		/// </summary>
		private void loadMessages(JSONObject json)
		{
			if (!json || !json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b ||
				!json.hasFieldOfType("messages", JSONObject.Type.ARRAY))
			{
				LogManager.sharedManager.LogError("InboxService: inbox answer failed validation");
				return;
			}

			List<InboxMessage> messages = new List<InboxMessage>();
			foreach (JSONObject messageJson in json.GetField("messages").list)
			{
				string id;
				messageJson.GetStringSafe(out id, "message_id");
				InboxMessage message = m_Messages.Find(m => !string.IsNullOrEmpty(id) && m.id == id);
				if (message == null)
				{
					message = new InboxMessage(messageJson, m_ActionFactory);
					if (message.action == null)
					{
						continue;
					}
					listenTo(message.action);
				}
				messages.Add(message);
			}
			foreach (InboxMessage old in m_Messages)
			{
				if (!messages.Contains(old))
				{
					old.action.onMessageRemoved();
				}
			}
			m_Messages = messages;
			if (m_RaceData != null)
			{
				setRaceData(m_RaceData);
			}
			reportCountChange();
		}

		private void listenTo(IInboxAction action)
		{
			action.OnAddBalance += (amount, position) => { if (onBalanceAdd != null) onBalanceAdd(amount, position); };
			action.OnAddPremiumBalance += (amount, position) => { if (onPremiumBalanceAdd != null) onPremiumBalanceAdd(amount, position); };
			action.OnOpenStore += () => { if (OnOpenStore != null) OnOpenStore(); };
			action.OnOpenPremiumStore += () => { if (OnOpenPremiumStore != null) OnOpenPremiumStore(); };
			action.OnFreeSpinsAdd += (spins, bet, stages) => { if (onFreeSpinsGiftAdd != null) onFreeSpinsGiftAdd(spins, bet, stages); };
			action.onPurchase += (pack, receipt, saleId, position) => { if (onPurchase != null) onPurchase(pack, receipt, saleId, position); };
			action.OnSendGift += (recipients, giftType) => { if (onSendGift != null) onSendGift(recipients, giftType); };
			action.onStageOpen += () => { if (onStageOpen != null) onStageOpen(); };
		}

		/// <summary>
		/// Claims a message: the action's PreClaim answers whether the message is kept, then the
		/// action is applied, and the message is removed unless it is kept or its action says it
		/// cannot be deleted yet.
		/// </summary>
		public void ClaimMessage(InboxMessage message)
		{
			IInboxAction action = message.action;
			action.PreClaim((bool keepMessage) =>
			{
				action.ApplyAction();
				if (!keepMessage && action.CanBeDeleted())
				{
					RemoveMessage(message);
				}
			});
		}

		/// <summary>
		/// Removes the message here and tells the server it was claimed.
		/// </summary>
		public void RemoveMessage(InboxMessage message)
		{
			if (!m_Messages.Remove(message))
			{
				return;
			}
			message.action.onMessageRemoved();
			if (m_Player != null)
			{
				ServerRequest request = Reporter.getStandardServerRequestWithParameters(m_Player,
					new Dictionary<string, string> { { "message_id", message.id } });
				request.sendRequest(CLAIM_MESSAGE_REQUEST);
			}
			reportCountChange();
		}

		private void reportCountChange()
		{
			if (onMessageCountChange != null)
			{
				onMessageCountChange(m_Messages.Count);
			}
		}

		void OnDestroy()
		{
			if (s_Instance == this)
			{
				s_Instance = null;
			}
		}
	}
}
