/*
 * Shows a settings panel whose sound and notification switches show and flip the global mute
 * setting and the player's notification state; its other buttons open the support or what's-new
 * prefab, call the more-coins callback, or close. The static create path loads a prefab, parents
 * it, takes whatever ISettingsScreen component the prefab carries and calls Construct on it, so
 * the tag, device id, player and what's-new flag are in place before Unity runs Start. Start wires
 * the button handlers and draws both switches from the current state. onClose closes the Screen
 * component found in Awake and runs the close callback at most once per setting.
 */
namespace MelriRia
{
	using System;
	using UnityEngine;

	/// <summary>
	/// The settings screen of a stage: the sound switch (kept by GameSettingsManager), the
	/// notification switch (kept in the player's data), support, more coins and close. Create
	/// opens the stage's "SettingsScreen" prefab, CreateLobbySettings the lobby's own
	/// "LobbySettingsScreen"; either prefab may carry another ISettingsScreen, such as
	/// ControlableSettingsScreen.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class SettingsScreen : MonoBehaviour, ISettingsScreen
	{
		/// <summary>
		/// Prefab names handed to ResourceManager by Create and CreateLobbySettings.
		/// </summary>
		public const string PREFAB_NAME = "SettingsScreen";
		public const string LOBBY_PREFAB_NAME = "LobbySettingsScreen";
		/// <summary>
		/// Strings sent to OneSignalHelper.setNotificationState when the switch turns on or off.
		/// </summary>
		private const string ENABLED = "enabled";
		private const string DISABLED = "disabled";

		public tk2dUIItem closeButton;
		public tk2dUIItem soundButton;
		public tk2dUIItem notificationButton;
		public tk2dUIItem supportButton;
		public tk2dUIItem moreCoinsButton;
		public tk2dUIItem whatsNewButton;

		public GameObject soundOnObject;
		public GameObject soundOffObject;
		public GameObject notificationOnObject;
		public GameObject notificationOffObject;

		private Screen screen;
		private string resourceRequestTag;
		private string device_id;
		private IPlayer player;
		/// <summary>
		/// Defaults to true, so the what's-new button stays visible unless Construct is given
		/// false.
		/// </summary>
		private bool hasWhatsNewButton = true;
		private Action onCloseAction;

		/// <summary>
		/// Write-only; onClose clears it after running, so a new value must be set for a later
		/// close to trigger it again.
		/// </summary>
		public Action OnCloseAction
		{
			set { onCloseAction = value; }
		}

		public Action onMoreCoins { get; set; }

		public static ISettingsScreen Create(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return create(PREFAB_NAME, resourceRequestTag, device_id, parent, player, hasWhatsNewButton);
		}

		public static ISettingsScreen CreateLobbySettings(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return create(LOBBY_PREFAB_NAME, resourceRequestTag, device_id, parent, player, hasWhatsNewButton);
		}

		static ISettingsScreen create(string prefabName, string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(prefabName, resourceRequestTag);
			GameObject screenObject = Instantiate(prefab) as GameObject;
			if (parent != null)
			{
				// With a null parent the screen stays at the scene root.
				screenObject.transform.parent = parent.transform;
			}
			// The lookup is by interface, so a prefab carrying another implementation returns that
			// component, not necessarily this class.
			ISettingsScreen settingsScreen = (ISettingsScreen)screenObject.GetComponent(typeof(ISettingsScreen));
			settingsScreen.Construct(resourceRequestTag, device_id, player, hasWhatsNewButton);
			return settingsScreen;
		}

		/// <summary>
		/// Must run before Start, which shows the switches from the player's state.
		/// </summary>
		public void Construct(string resourceRequestTag, string device_id, IPlayer player, bool hasWhatsNewButton = true)
		{
			this.resourceRequestTag = resourceRequestTag;
			this.device_id = device_id;
			this.player = player;
			this.hasWhatsNewButton = hasWhatsNewButton;
		}

		void Awake()
		{
			screen = GetComponent<Screen>();
		}

		void Start()
		{
			closeButton.OnClick += onClose;
			if (soundButton != null)
			{
				soundButton.OnClick += onSoundClick;
			}
			if (notificationButton != null)
			{
				notificationButton.OnClick += onNotificationClick;
			}
			if (supportButton != null)
			{
				supportButton.OnClick += openSupport;
			}
			if (moreCoinsButton != null)
			{
				moreCoinsButton.OnClick += onMoreCoinsClick;
			}
			if (whatsNewButton != null)
			{
				// The button is only hidden when hasWhatsNewButton is false; its click handler is
				// still attached.
				whatsNewButton.gameObject.SetActive(hasWhatsNewButton);
				whatsNewButton.OnClick += openWhatsNew;
			}
			// The mute setting is inverted: the sound switch is on when the game is not muted.
			showSoundState(!GameSettingsManager.sharedManager().getMuteSetting());
			Player gamePlayer = player as Player;
			// When player is not a Player, including null, the notification switch shows off.
			showNotificationState(gamePlayer != null && gamePlayer.getNotificationState());
		}

		void onSoundClick()
		{
			GameSettingsManager.sharedManager().toggleMute();
			showSoundState(!GameSettingsManager.sharedManager().getMuteSetting());
		}

		/// <summary>
		/// The notification state is the Player's, and OneSignal is told of it. Turning notifications
		/// off cancels the collect, coin-store and forgot-to-collect reminders already scheduled;
		/// turning them on schedules them again (coin-store ones only when the game has that collect).
		/// </summary>
		void onNotificationClick()
		{
			Player gamePlayer = (Player)player;
			// The new state is the opposite of the stored one, and it is saved before anything
			// else is told.
			bool isOn = !gamePlayer.getNotificationState();
			gamePlayer.setNotificationState(isOn);
			// The helper is looked up by its object name in the scene on every click.
			OneSignalHelper oneSignal = GameObject.Find("OneSignalHelper").GetComponent<OneSignalHelper>();
			if (isOn)
			{
				oneSignal.setNotificationState(ENABLED);
				AppEnvironment.instance.setAllCollectionNotifications();
				AppEnvironment.instance.setForgotToTakeCollectBonusNotification();
				if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
				{
					AppEnvironment.instance.setCoinStoreCollectNotifications();
				}
			}
			else
			{
				oneSignal.setNotificationState(DISABLED);
				NotificationManager.CancelRegularCollectNotifications(gamePlayer);
				NotificationManager.CancelCoinStoreCollectNotifications();
				AppEnvironment.instance.removeForgotToTakeCollectBonusNotification();
			}
			showNotificationState(isOn);
		}

		/// <summary>
		/// Each switch is a pair of objects with exactly one active; a missing object is skipped by
		/// setActive.
		/// </summary>
		void showSoundState(bool isOn)
		{
			setActive(soundOnObject, isOn);
			setActive(soundOffObject, !isOn);
		}

		void showNotificationState(bool isOn)
		{
			setActive(notificationOnObject, isOn);
			setActive(notificationOffObject, !isOn);
		}

		static void setActive(GameObject target, bool active)
		{
			if (target != null)
			{
				target.SetActive(active);
			}
		}

		void openSupport()
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("ContactUs", resourceRequestTag);
			GameObject instance = Instantiate(prefab);
			ContactUsScreen contactUs = instance.GetComponent<ContactUsScreen>();
			contactUs.resourceTag = resourceRequestTag;
			contactUs.setSupportFormData(player);
			// The analytics event is sent after the contact screen is created and filled.
			AnalyticsManager.sharedManager().reportEvent("Opened Contact Us");
		}

		void openWhatsNew()
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("WhatsNewScreen", resourceRequestTag);
			// When no what's-new prefab loads, the click does nothing.
			if (prefab != null)
			{
				Instantiate(prefab);
			}
		}

		void onMoreCoinsClick()
		{
			// Closing comes first, so any close callback runs before onMoreCoins.
			onClose();
			if (onMoreCoins != null)
			{
				onMoreCoins();
			}
		}

		public void onClose()
		{
			screen.Close();
			if (onCloseAction != null)
			{
				onCloseAction();
				onCloseAction = null;
			}
		}
	}
}
