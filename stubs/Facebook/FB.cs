// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity: FB, FacebookDelegate and the result types), a sign-in service that is not rebuilt: FB.Init completes at once, nobody is ever logged in, a login or share answers cancelled and a Graph API call answers with an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public interface IResult
	{
		/// <summary>Null unless the call failed.</summary>
		string Error { get; }

		/// <summary>True when the person backed out of a dialog.</summary>
		bool Cancelled { get; }

		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	public interface ILoginResult : IResult
	{
	}

	/// <summary>The access token of the logged-in person; there never is one here.</summary>
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken
		{
			get { return null; }
		}
	}

	internal class FacebookResult : IGraphResult, IShareResult, ILoginResult
	{
		public FacebookResult(bool cancelled, string error)
		{
			Cancelled = cancelled;
			Error = error;
			ResultDictionary = new Dictionary<string, object>();
			if (cancelled)
			{
				ResultDictionary["cancelled"] = true;
			}
			if (error != null)
			{
				ResultDictionary["error"] = error;
			}
		}

		public string Error { get; private set; }

		public bool Cancelled { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }
	}

	public static class FB
	{
		private const string NotLoggedInError = "Facebook sign-in is not available, so no one is logged in";

		private static bool s_Initialized;

		public static bool IsInitialized
		{
			get { return s_Initialized; }
		}

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		/// <summary>Initialisation completes at once and onInitComplete is called before this returns.</summary>
		public static void Init(string appId, string clientToken = null, bool cookie = true, bool logging = true, bool status = true,
			bool xfbml = false, bool frictionlessRequests = true, string authResponse = null, string javascriptSDKLocale = "en_US",
			HideUnityDelegate onHideUnity = null, InitDelegate onInitComplete = null)
		{
			s_Initialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>App-activation analytics event: nothing is sent.</summary>
		public static void ActivateApp()
		{
		}

		/// <summary>Answers cancelled: nobody logs in.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null)
			{
				callback(new FacebookResult(true, null));
			}
		}

		public static void LogOut()
		{
		}

		/// <summary>Answers with an error, since no one is logged in to ask the Graph API for.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
		{
			if (callback != null)
			{
				callback(new FacebookResult(false, NotLoggedInError));
			}
		}

		/// <summary>Answers cancelled: nothing is shared.</summary>
		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null)
			{
				callback(new FacebookResult(true, null));
			}
		}
	}
}
