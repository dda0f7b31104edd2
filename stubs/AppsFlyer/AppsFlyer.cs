// Stand-in for the AppsFlyer attribution SDK for Unity (global class AppsFlyer), not rebuilt: its settings are kept and no event is sent anywhere.
using System.Collections.Generic;

public static class AppsFlyer
{
	private static string s_AppsFlyerKey;
	private static string s_CustomerUserID;
	private static bool s_CollectIMEI = true;
	private static bool s_CollectAndroidID = true;

	public static void setAppsFlyerKey(string key)
	{
		s_AppsFlyerKey = key;
	}

	public static void setCustomerUserID(string id)
	{
		s_CustomerUserID = id;
	}

	public static void setCollectIMEI(bool shouldCollect)
	{
		s_CollectIMEI = shouldCollect;
	}

	public static void setCollectAndroidID(bool shouldCollect)
	{
		s_CollectAndroidID = shouldCollect;
	}

	/// <summary>Attribution event: not sent, there is no tracking service.</summary>
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
	}
}
