// Stand-in for the Area730 Android local-notifications plug-in (namespace Area730.Notifications), not rebuilt: scheduled notifications are kept by id and can be cancelled, but none is ever posted, since there is no Android notification system here.
using System.Collections.Generic;

namespace Area730.Notifications
{
	/// <summary>A built notification, ready to schedule.</summary>
	public class NotificationInstance
	{
		public int id;
		public string title;
		public string body;
		public string ticker;
		public string smallIcon;
		public string largeIcon;
		/// <summary>Delay before posting, in milliseconds.</summary>
		public long delay;
	}

	public class NotificationBuilder
	{
		private readonly NotificationInstance m_Notification = new NotificationInstance();

		public NotificationBuilder(int id, string title, string body)
		{
			m_Notification.id = id;
			m_Notification.title = title;
			m_Notification.body = body;
		}

		public NotificationBuilder setTicker(string ticker)
		{
			m_Notification.ticker = ticker;
			return this;
		}

		public NotificationBuilder setSmallIcon(string smallIcon)
		{
			m_Notification.smallIcon = smallIcon;
			return this;
		}

		public NotificationBuilder setLargeIcon(string largeIcon)
		{
			m_Notification.largeIcon = largeIcon;
			return this;
		}

		/// <summary>Delay in milliseconds.</summary>
		public NotificationBuilder setDelay(long delayMs)
		{
			m_Notification.delay = delayMs;
			return this;
		}

		public NotificationInstance build()
		{
			NotificationInstance copy = new NotificationInstance();
			copy.id = m_Notification.id;
			copy.title = m_Notification.title;
			copy.body = m_Notification.body;
			copy.ticker = m_Notification.ticker;
			copy.smallIcon = m_Notification.smallIcon;
			copy.largeIcon = m_Notification.largeIcon;
			copy.delay = m_Notification.delay;
			return copy;
		}
	}

	public static class AndroidNotifications
	{
		private static readonly Dictionary<int, NotificationInstance> s_Scheduled = new Dictionary<int, NotificationInstance>();

		/// <summary>A notification with the same id replaces the one scheduled before it.</summary>
		public static void scheduleNotification(NotificationInstance notification)
		{
			s_Scheduled[notification.id] = notification;
		}

		public static void cancelNotification(int id)
		{
			s_Scheduled.Remove(id);
		}

		/// <summary>Removes posted notifications from the tray; none is ever posted here.</summary>
		public static void clearAll()
		{
		}
	}
}
