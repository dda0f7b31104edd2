// Stand-in for the AppLovin ad SDK for Unity (global class AppLovin), not rebuilt: the SDK key and listener are kept, no interstitial is ever loaded or shown, and a show call reports "LOADFAILED" to the listener object the way the SDK reports its events.
using UnityEngine;

public static class AppLovin
{
	private static string s_SdkKey;
	private static bool s_Initialized;
	private static string s_ListenerObjectName;

	public static void SetSdkKey(string sdkKey)
	{
		s_SdkKey = sdkKey;
	}

	public static void InitializeSdk()
	{
		s_Initialized = true;
	}

	/// <summary>Events go to onAppLovinEventReceived(string) on the GameObject with this name.</summary>
	public static void SetUnityAdListener(string gameObjectName)
	{
		s_ListenerObjectName = gameObjectName;
	}

	/// <summary>No interstitial is available: the listener receives "LOADFAILED".</summary>
	public static void ShowInterstitial()
	{
		if (string.IsNullOrEmpty(s_ListenerObjectName))
		{
			return;
		}
		GameObject listener = GameObject.Find(s_ListenerObjectName);
		if (listener != null)
		{
			listener.SendMessage("onAppLovinEventReceived", "LOADFAILED", SendMessageOptions.DontRequireReceiver);
		}
	}
}
