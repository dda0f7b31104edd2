using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The name and picture of the logged-in Facebook user, as last read from the Graph API.
	/// </summary>
	public class FacebookUserDetails
	{
		public string id;
		public string fullName;
		public string profilePicUrl;
	}

	/// <summary>
	/// The game's one door to the Facebook SDK: login and logout (the game is paused while the
	/// login dialog is up), the logged-in user's details, app requests, and the player's Facebook
	/// data kept on the device (FacebookData only holds it; this class reads it back).
	/// </summary>
	public class FacebookManager : MonoBehaviour
	{
		private static readonly List<string> DEFAULT_PERMISSIONS = new List<string>() { "public_profile", "email", "user_friends" };

		private static FacebookManager s_Instance;

		/// <summary>True once the manager has been destroyed (as when the application quits).</summary>
		public static bool wasDestroyed { get; private set; }

		public static FacebookManager instance
		{
			get
			{
				if (s_Instance == null)
				{
					GameObject managerObject = new GameObject("FacebookManager");
					DontDestroyOnLoad(managerObject);
					s_Instance = managerObject.AddComponent<FacebookManager>();
					wasDestroyed = false;
				}
				return s_Instance;
			}
		}

		public event Action OnLogIn;
		public event Action OnLogOut;

		/// <summary>
		/// Raised after a login asked to update the player's connected state has done so.
		/// </summary>
		public event Action<Player> onDidConnectFacebookRequestAnswer;

		public FacebookUserDetails cachedFaceBookDetails { get; private set; }

		private IFacebookData m_FacebookData;

		void OnDestroy()
		{
			if (s_Instance == this)
			{
				s_Instance = null;
				wasDestroyed = true;
			}
		}

		/// <summary>The data a login or a details request updates when it is not given one.</summary>
		public void SetFacebookData(IFacebookData facebookData)
		{
			m_FacebookData = facebookData;
		}

		/// <summary>
		/// Reads the stored id and connected flag back into the data. Keys missing on a first run
		/// leave its defaults.
		/// </summary>
		public void loadFacebookData(FacebookData data)
		{
			string fbidKey = FacebookData.FACEBOOK_DATA_PREFIX + "_" + FacebookData.FACEBOOK_ID_ENTRY_TAG;
			string didConnectKey = FacebookData.FACEBOOK_DATA_PREFIX + "_" + FacebookData.FACEBOOK_DID_CONNECT_ENTRY_TAG;
			if (PlayerPreferencesWriter.HasKey(fbidKey))
			{
				data.fbid = PlayerPreferencesWriter.GetString(fbidKey);
			}
			if (PlayerPreferencesWriter.HasKey(didConnectKey))
			{
				data.didConnectToFB = PlayerPreferencesWriter.GetInt(didConnectKey) != 0;
			}
		}

		public bool isLoggedIn()
		{
			return FB.IsInitialized && FB.IsLoggedIn;
		}

		/// <summary>Null while nobody is logged in.</summary>
		public string getAccessToken()
		{
			AccessToken token = AccessToken.CurrentAccessToken;
			if (token == null)
			{
				return null;
			}
			return token.ToString();
		}

		public void login(IFacebookData facebookData, Action onSuccess, Action<IResult> onFailure, bool updateConnectState = false)
		{
			login(facebookData, DEFAULT_PERMISSIONS, onSuccess, onFailure, updateConnectState);
		}

		/// <summary>
		/// Opens the login dialog. On success the data is marked connected, OnLogIn is raised, the
		/// user's details are asked for, and with updateConnectState onDidConnectFacebookRequestAnswer
		/// follows; a cancelled or failed login calls onFailure with the SDK's result.
		/// </summary>
		public void login(IFacebookData facebookData, List<string> permissions, Action onSuccess, Action<IResult> onFailure, bool updateConnectState = false)
		{
			if (facebookData == null)
			{
				facebookData = m_FacebookData;
			}
			PauseManager.sharedManager().Pause(PauseManager.PAUSE_CALLER_FB);
			FB.LogInWithReadPermissions(permissions, (ILoginResult result) =>
			{
				PauseManager.sharedManager().UnPause(PauseManager.PAUSE_CALLER_FB);
				if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
				{
					LogManager.sharedManager.Log("Facebook login failed: " + (result == null ? "no result" : result.Cancelled ? "cancelled" : result.Error));
					if (onFailure != null)
					{
						onFailure(result);
					}
					return;
				}

				if (facebookData != null)
				{
					facebookData.setIsConnectedToFB(true);
					facebookData.setDidConnectToFB(true);
				}
				if (OnLogIn != null)
				{
					OnLogIn();
				}
				getFacebookDetails(facebookData as IPlayer);
				if (onSuccess != null)
				{
					onSuccess();
				}
				if (updateConnectState && onDidConnectFacebookRequestAnswer != null)
				{
					onDidConnectFacebookRequestAnswer(facebookData as Player);
				}
			});
		}

		public void logout()
		{
			FB.LogOut();
			cachedFaceBookDetails = null;
			if (m_FacebookData != null)
			{
				m_FacebookData.setIsConnectedToFB(false);
			}
			if (OnLogOut != null)
			{
				OnLogOut();
			}
		}

		/// <summary>
		/// Asks the Graph API for the user's id, name and picture, keeps them in
		/// cachedFaceBookDetails and stores the id in the data. Nothing is asked while nobody is
		/// logged in; onFailure is then called with no result.
		/// </summary>
		public void getFacebookDetails(IPlayer player, Action<FacebookUserDetails> onSuccess = null, Action<IResult> onFailure = null, Action onComplete = null)
		{
			IFacebookData facebookData = player as IFacebookData;
			if (facebookData == null)
			{
				facebookData = m_FacebookData;
			}
			if (!isLoggedIn())
			{
				if (onFailure != null)
				{
					onFailure(null);
				}
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}
			FB.API("/me?fields=id,name,picture", HttpMethod.GET, (IGraphResult result) =>
			{
				if (result == null || !string.IsNullOrEmpty(result.Error) || result.ResultDictionary == null)
				{
					if (onFailure != null)
					{
						onFailure(result);
					}
				}
				else
				{
					FacebookUserDetails details = new FacebookUserDetails();
					object value;
					if (result.ResultDictionary.TryGetValue("id", out value) && value != null)
					{
						details.id = value.ToString();
					}
					if (result.ResultDictionary.TryGetValue("name", out value) && value != null)
					{
						details.fullName = value.ToString();
					}
					if (result.ResultDictionary.TryGetValue("picture", out value))
					{
						IDictionary<string, object> picture = value as IDictionary<string, object>;
						object data;
						if (picture != null && picture.TryGetValue("data", out data))
						{
							IDictionary<string, object> pictureData = data as IDictionary<string, object>;
							object url;
							if (pictureData != null && pictureData.TryGetValue("url", out url) && url != null)
							{
								details.profilePicUrl = url.ToString();
							}
						}
					}
					cachedFaceBookDetails = details;
					if (facebookData != null && !string.IsNullOrEmpty(details.id))
					{
						facebookData.setFacebookID(details.id);
					}
					if (onSuccess != null)
					{
						onSuccess(details);
					}
				}
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}

		/// <summary>
		/// Invites the user's friends through a Graph API app request; onFailure when nobody is
		/// logged in or the request fails.
		/// </summary>
		public void sendAppRequests(Action onSuccess, Action onFailure)
		{
			if (!isLoggedIn())
			{
				if (onFailure != null)
				{
					onFailure();
				}
				return;
			}
			FB.API("/me/apprequests", HttpMethod.POST, (IGraphResult result) =>
			{
				if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error))
				{
					if (onFailure != null)
					{
						onFailure();
					}
				}
				else if (onSuccess != null)
				{
					onSuccess();
				}
			});
		}

		/// <summary>Reports a successful login and where in the game it was made.</summary>
		public void reportFBLogin(IPlayer player, string placement)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>() { { "placement", placement } };
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_LOGIN", parameters);
		}
	}
}
