/*
 * Drives the settings screen, and Construct must run before Start because Start casts the stored
 * player to Player to read its notification state. Start wires the button handlers, sets both
 * toggles from the current notification and Facebook login state, and copies the SoundManager
 * volume coefficients into the sliders. Only after that does Update push slider values back every
 * frame. The notification and Facebook handlers change the outside state first, then redraw
 * through the shared setCorrect helpers. When the object is destroyed, the final coefficients are
 * saved to the player as its volumes.
 */
namespace MelriRia
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[RequireComponent(typeof(Screen))]
	public class ControlableSettingsScreen : MonoBehaviour, ISettingsScreen, IBackButtonListener
	{
		public tk2dUIItem supportButton;
		public tk2dUIItem closeButton;
		public tk2dUIItem whatsNewButton;
		public tk2dUIItem toggleNotificationButton;
		public tk2dUIItem toggleFacebookButton;
		/// <summary>
		/// Only becomes clickable at runtime: Start adds a tk2dUIItem to it when the scene has no
		/// FPSCounter, turning the version label into a hidden tap counter.
		/// </summary>
		public tk2dTextMesh versionLabelInvisibleButton;
		public GameObject versionTextObject;
		public GameObject FBButtonObject;
		public tk2dUIItem privacyPolicyButton;
		/// <summary>
		/// Invoked by onClose right after the screen is closed; it can also be assigned through the
		/// write-only OnCloseAction property.
		/// </summary>
		public Action OnClose;

		[SerializeField]
		public GameObject facebookLabel;
		[SerializeField]
		public GameObject notificationLabel;
		[SerializeField]
		public GameObject versionLabel;
		[SerializeField]
		public tk2dUIScrollbar musicSlider;
		[SerializeField]
		public tk2dUIScrollbar effectsSlider;
		[SerializeField]
		public GameObject FBConnectObject;
		[SerializeField]
		public GameObject FBLogOutObject;

		[SerializeField]
		public GameObject notificationOnObject;
		[SerializeField]
		public GameObject notificationOffObject;

		private ITextComponent toggleNotificationButtonText;
		private ITextComponent toggleFacebookButtonText;
		private const string ENABLED = "enabled";
		private const string DISABLED = "disabled";
		/// <summary>
		/// Defaults to true so the what's-new button shows unless Construct passes false; Construct
		/// always overwrites it.
		/// </summary>
		private bool hasWhatsNewScreen = true;

		private Screen screen;
		private string resourceRequestTag;
		private string device_id;
		private IPlayer player;
		/// <summary>
		/// Counts taps on the hidden version button; the FPS counter is created only on the tenth
		/// tap, because the check is for equality and later taps skip it.
		/// </summary>
		private int _numOfClicksOnVersionLabel;
		private OneSignalHelper oneSignal;

		/// <summary>
		/// Back button goes through the same path as the close button, so the OnClose callback also
		/// fires.
		/// </summary>
		public void onBackButtonPress()
		{
			onClose();
		}

		public Action onMoreCoins
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Only stores values; Start uses them. The player must be a Player for the notification
		/// casts and an IFacebookData for login. The tag selects which resources the ContactUs and
		/// WhatsNew prefabs load from.
		/// </summary>
		public void Construct(string resourceRequestTag, string device_id, IPlayer player, bool hasWhatsNewScreen = true)
		{
			this.device_id = device_id;
			this.resourceRequestTag = resourceRequestTag;
			this.player = player;
			this.hasWhatsNewScreen = hasWhatsNewScreen;
		}

		private void Start()
		{
			privacyPolicyButton.OnClick += onPrivacyClick;
			toggleNotificationButtonText = (ITextComponent)toggleNotificationButton.gameObject.GetComponentInChildren(typeof(ITextComponent));
			toggleFacebookButtonText = (ITextComponent)toggleFacebookButton.gameObject.GetComponentInChildren(typeof(ITextComponent));
			// Initial toggle visuals reflect stored state, so the player must already be set by
			// Construct at this point.
			setCorrectNotificationToggle(((Player)player).getNotificationState());
			setCorrectFacebookToggle(FacebookManager.instance.isLoggedIn());
			oneSignal = GameObject.Find("OneSignalHelper").GetComponent<OneSignalHelper>();
			screen = GetComponent<Screen>();
			supportButton.OnClick += OpenSupport;
			if (hasWhatsNewScreen && whatsNewButton != null)
			{
				whatsNewButton.OnClick += OpenWhatsNewScreen;
			}
			var fb = FBButtonObject.GetComponent<tk2dUIItem>();
			closeButton.OnClick += onClose;
			toggleNotificationButton.OnClick += OnNotificationClick;
			toggleFacebookButton.OnClick += onFacebookClick;
			// Sliders are filled from SoundManager before the flag is set; otherwise the first
			// Update would overwrite the stored coefficients with the sliders' default positions.
			calibrateSound();
			wasSoundCalibrated = true;
			versionTextObject.GetComponent<TMPro.TextMeshPro>().text = GameConfig.data.APP_VERSION;
			if (whatsNewButton != null)
			{
				whatsNewButton.gameObject.SetActive(hasWhatsNewScreen);
			}

			if ((UnityEngine.Object)UnityEngine.Object.FindObjectOfType<FPSCounter>() == (UnityEngine.Object)null)
			{
				versionLabelInvisibleButton.Commit();    
				tk2dUIItem fpsButton = versionLabelInvisibleButton.gameObject.AddComponent<tk2dUIItem>();
				fpsButton.OnClick += () =>
				{
					_numOfClicksOnVersionLabel++;
					if (_numOfClicksOnVersionLabel == 10)
					{
						var prefab = ResourceManager.sharedManager.LoadPrefab("FPSCounter");
						Instantiate(prefab);
					}
				};
			}
		}
		private bool wasSoundCalibrated;

		/// <summary>
		/// Copies slider positions into SoundManager every frame once calibrated, so volume changes
		/// are heard while dragging.
		/// </summary>
		private void Update()
		{
			if (wasSoundCalibrated)
			{
				updateVolumeFromSliders();
			}
		}

		/// <summary>
		/// Loads ContactUs with this screen's resource tag and passes that tag on, so the contact
		/// screen loads its own resources the same way; the form is prefilled from the player.
		/// </summary>
		private void OpenSupport()
		{
			var prefab = ResourceManager.sharedManager.LoadPrefab("ContactUs", resourceRequestTag);
			var instance = Instantiate(prefab);
			var contactUsScreen = instance.GetComponent<ContactUsScreen>();
			contactUsScreen.resourceTag = resourceRequestTag;
			contactUsScreen.setSupportFormData(player);
			AnalyticsManager.sharedManager().reportEvent("Opened Contact Us");
		}

		private void OpenWhatsNewScreen()
		{
			var prefab = ResourceManager.sharedManager.LoadPrefab("WhatsNewScreen", resourceRequestTag);
			if (prefab != null)
			{
				GameObject instance = Instantiate(prefab);
			}
		}
		public void onClose()
		{
			screen.Close();
			if (OnClose != null)
			{
				OnClose();
			}
		}

		/// <summary>
		/// Branches on the old state: if notifications were on, it disables OneSignal and cancels
		/// the regular, coin store and forgotten-bonus notifications. Otherwise it enables
		/// OneSignal and schedules them again, with coin store ones only when the config has that
		/// component.
		/// </summary>
		private void OnNotificationClick()
		{
			bool notificationState = ((Player)player).getNotificationState();
			((Player)player).setNotificationState(!notificationState);
			if (notificationState)
			{
				oneSignal.setNotificationState(DISABLED);
				NotificationManager.CancelRegularCollectNotifications((Player)player);
				NotificationManager.CancelCoinStoreCollectNotifications();
				AppEnvironment.instance.removeForgotToTakeCollectBonusNotification();
			}
			else
			{
				oneSignal.setNotificationState(ENABLED);
				AppEnvironment.instance.setAllCollectionNotifications();
				AppEnvironment.instance.setForgotToTakeCollectBonusNotification();
				if (GameConfig.data.HAS_COIN_STORE_COLLECT_COMPONENT)
				{
					AppEnvironment.instance.setCoinStoreCollectNotifications();
				}
			}
			// Redraws with the new state, the inverse of the value read at the start.
			setCorrectNotificationToggle(!notificationState);
		}

		/// <summary>
		/// When logged in, it logs out and shows the connect state at once. Otherwise it asks for
		/// email and user_friends permissions; success goes to onFacebookConnectSuccess, and
		/// failure leaves the toggle at connect.
		/// </summary>
		private void onFacebookClick()
		{
			if (FacebookManager.instance.isLoggedIn())
			{
				FacebookManager.instance.logout();
				setCorrectFacebookToggle(false);
				return;
			}
			var permissions = new List<string>();
			permissions.Add("email");
			permissions.Add("user_friends");
			FacebookManager.instance.login((IFacebookData)player, permissions, () =>
			{
				onFacebookConnectSuccess();
			},
			(result) =>
			{
				setCorrectFacebookToggle(false);
			}, true);
		}

		/// <summary>
		/// A true value shows the "on" object and the "notification-on" sprite, and false shows the
		/// "off" ones. Either object may be unassigned, and the sprite changes only if the button
		/// has a child tk2dSprite.
		/// </summary>
		void setCorrectNotificationToggle(bool toggle)
		{
            if(notificationOffObject != null)
            {
                notificationOffObject.SetActive(!toggle);
            }
            if(notificationOnObject != null)
            {
                notificationOnObject.SetActive(toggle);
            }
			var sp = toggleNotificationButton.GetComponentInChildren<tk2dSprite>();
			if (sp != null)
			{
				if (!toggle)
				{
					sp.spriteId = sp.GetSpriteIdByName("notification-off");
				}
				else
				{
					sp.spriteId = sp.GetSpriteIdByName("notification-on");
				}
			}
        }

        /// <summary>
        /// A true value means logged in: it shows the log-out object and the "facebook-log-out"
        /// sprite, and false shows the connect ones. Null checks are as in the notification toggle.
        /// </summary>
        void setCorrectFacebookToggle(bool toggle)
        {
            if(FBConnectObject != null)
            {
                FBConnectObject.SetActive(!toggle);
            }
            if(FBLogOutObject != null)
            {
                FBLogOutObject.SetActive(toggle);
            }
			var sp = toggleFacebookButton.GetComponentInChildren<tk2dSprite>();
			if (sp != null)
			{
				if (toggle)
				{
					sp.spriteId = sp.GetSpriteIdByName("facebook-log-out");
				}
				else
				{
					sp.spriteId = sp.GetSpriteIdByName("facebook-connect");
				}
			}
        }

        /// <summary>
        /// After login it marks the toggle connected, syncs prefs, reports the login with the
        /// "settings" placement, and requests Facebook details with no callbacks.
        /// </summary>
        void onFacebookConnectSuccess()
        {
            setCorrectFacebookToggle(true);
            AppEnvironment.instance.syncPlayerPrefs();
            FacebookManager.instance.reportFBLogin(player, "settings");
            FacebookManager.instance.getFacebookDetails(player, null, null, null);
        }

        void updateVolumeFromSliders()
        {
            SoundManager.sharedManager().musicValueCoefficient = musicSlider.Value;
            SoundManager.sharedManager().effectsValueCoefficient = effectsSlider.Value;
        }

        /// <summary>
        /// The inverse of updateVolumeFromSliders, run once in Start so the sliders open at the
        /// current volumes.
        /// </summary>
        void calibrateSound()
        {
            musicSlider.Value = SoundManager.sharedManager().musicValueCoefficient;
            effectsSlider.Value = SoundManager.sharedManager().effectsValueCoefficient;
        }
        /// Sets OnCloseAction
        public Action OnCloseAction
        {
            set
            {
                OnClose = value;
            }
        }

		/// <summary>
		/// Saves the last coefficients to the player, so slider changes made here persist as the
		/// player's music and effects volume.
		/// </summary>
		private void OnDestroy()
		{
			player.soundEffectVolume = SoundManager.sharedManager().effectsValueCoefficient;
			player.musicVolume = SoundManager.sharedManager().musicValueCoefficient;
		}

		void onPrivacyClick()
		{
			Tools.openUrl("https://privacy-policy.example/globalpolicy/policy.html");
		}
	}
}
