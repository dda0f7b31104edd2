/*
 * Sets up OneSignal push notifications when GameConfig enables them. Start reads the config, picks
 * the platform from the device model, then starts OneSignal with a platform-specific app key and
 * sends user tags. The device ID and notification state tags use whatever the setters stored
 * before Start runs, and later setter calls don't resend them. IsOneSignalEnabled is a static
 * check that looks up GameConfig in the scene.
 */
using UnityEngine;
using OneSignalPush;

namespace MelriRia
{
	public class OneSignalHelper : MonoBehaviour
	{
		private string device_id = string.Empty;
		private string notification_state = string.Empty;

		private enum PlatformType : int
		{
			ANDROID = 0,
			IPHONE = 1,
			IPAD = 2,
			AMAZON = 3,
			EDITOR = 4
		}

		private GameConfig.OneSignalConfig m_oneSignalConfig; // save it for all functions to use
		private PlatformType m_platformType;
	
		void Start ()
		{
			m_oneSignalConfig = GameConfig.data.ONE_SIGNAL_CONFIG;
			if (m_oneSignalConfig.HasOneSignal) {
				initCurrentPlatform();
				initOneSignal();
			}
		}

		public static bool IsOneSignalEnabled()
		{
			// Unlike Start, this searches the scene for a GameConfig object, and it logs an error
			// and returns false if none is found.
			GameConfig config = Object.FindObjectOfType<GameConfig>() as GameConfig;
			if (!config) {
				Debug.LogError("Couldn't fetch GameConfig from hierarchy");
				return false;
			}

			return config.ONE_SIGNAL_CONFIG.HasOneSignal;
		}

		// OneSignal is used for push notifications
		void initOneSignal()
		{
			// No OneSignal support in Editor
			if (m_platformType == PlatformType.EDITOR) {
				return;
			}

			string googleProjectNumber = null;
			if (m_platformType == PlatformType.ANDROID)
				googleProjectNumber = m_oneSignalConfig.OneSignalGoogleProjectID;

			string appID = m_oneSignalConfig.OneSignalAppID;
			// With multiple keys, the platform's own key replaces OneSignalAppID, while without
			// them every platform shares OneSignalAppID.
			if (m_oneSignalConfig.HasMultipleKeys) {
				switch (m_platformType) {
				case PlatformType.ANDROID:
					appID = m_oneSignalConfig.AndroidKey;
					break;
				case PlatformType.IPAD:
					appID = m_oneSignalConfig.IpadKey;
					break;
				case PlatformType.IPHONE:
					appID = m_oneSignalConfig.IphoneKey;
					break;
				case PlatformType.AMAZON:
					appID = m_oneSignalConfig.AmazonKey;
					break;
				}
			}

			// Integer Random.Range excludes its max, so roll is 1 to 4 and dice is 1 or 2. Coin is
			// 4 only when roll is 4 and 1 otherwise, so the 75pct tag is sent as "1" for the other
			// three rolls.
			int roll = Random.Range (1, 5);
			int dice = Random.Range (1, 3);
			int coin = roll==4 ? roll : 1;
			
			OneSignal.UnityBuilder oneSignalBuilder = OneSignal.StartInit(appID, googleProjectNumber);
			// The delegate is static and built only once, so every instance passes the same
			// handler.
			if (notificationOpenedDelegate == null) notificationOpenedDelegate = new OneSignal.NotificationOpened(HandleNotificationOpened);
			oneSignalBuilder.HandleNotificationOpened(notificationOpenedDelegate).EndInit();
		
			OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

			// Add user tags
			
			OneSignal.SendTag("device_id", device_id);
			
			OneSignal.SendTag("notification_state", notification_state);
			
			OneSignal.SendTag("25pct", roll.ToString());
			
			OneSignal.SendTag("50pct", dice.ToString());
			if(coin!=4)OneSignal.SendTag("75pct", coin.ToString());

			if (m_platformType == PlatformType.ANDROID) {
				OneSignal.SendTag("version_code", AndroidJNIHelper.GetVersionCode().ToString());
				OneSignal.SendTag("app_version", AndroidJNIHelper.GetVersionName());
			}
			
			Debug.Log ("OneSignal AppID : " + appID);
		}

		public void setDeviceID(string device_id)
		{
			this.device_id = device_id;
		}

		public void setNotificationState(string notification_state)
		{
			this.notification_state = notification_state;
		}

		// Gets called when the player opens the notification.
		static private void HandleNotificationOpened(OSNotificationOpenedResult result) { }
		static private OneSignal.NotificationOpened notificationOpenedDelegate;

		void initCurrentPlatform()
		{
			// A model name containing "Amazon" selects AMAZON, and anything else selects ANDROID.
			if (SystemInfo.deviceModel.Contains ("Amazon"))
				m_platformType = PlatformType.AMAZON;
			else
				m_platformType = PlatformType.ANDROID;

			Debug.Log("initCurrentPlatform: "+m_platformType);
		}
	}
}
