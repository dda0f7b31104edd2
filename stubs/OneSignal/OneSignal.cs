// Stand-in for the OneSignal push SDK for Unity (global OneSignal and OSNotificationOpenedResult, and the OneSignalPush namespace), not rebuilt: the app id, handler and tags it is given are kept, and no notification ever arrives.
using System.Collections.Generic;

namespace OneSignalPush
{
	// The scripts import this namespace but use none of its members.
}

/// <summary>What an opened notification reports; none is ever opened here.</summary>
public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert,
		Notification,
	}

	/// <summary>Collects the init settings until EndInit.</summary>
	public class UnityBuilder
	{
		internal string appID;
		internal string googleProjectNumber;
		internal NotificationOpened notificationOpenedDelegate;

		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
		{
			notificationOpenedDelegate = inNotificationOpenedDelegate;
			return this;
		}

		public void EndInit()
		{
			s_Builder = this;
		}
	}

	private static UnityBuilder s_Builder;

	private static readonly Dictionary<string, string> s_Tags = new Dictionary<string, string>();

	public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

	public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
	{
		UnityBuilder builder = new UnityBuilder();
		builder.appID = appID;
		builder.googleProjectNumber = googleProjectNumber;
		return builder;
	}

	/// <summary>Kept locally; a later tag with the same key replaces the earlier one.</summary>
	public static void SendTag(string tagName, string tagValue)
	{
		s_Tags[tagName] = tagValue;
	}
}
