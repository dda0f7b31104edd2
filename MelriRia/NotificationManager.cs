/*
 * Schedules and cancels local Android notifications through the Area730 plugin, telling them apart
 * by integer IDs. Every cancel method first calls clearAll and then cancels specific IDs: 0 to 4
 * for regular collect notifications and 5 for the coin store one. SendNotification builds and
 * schedules a notification whose delay is given in seconds. A private helper sends notification
 * text to the game server instead of scheduling it on the device.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class NotificationManager
    {
        /// <summary>
        /// Kept apart from IDs 0 to 4, which CancelRegularCollectNotifications cancels.
        /// </summary>
        private static readonly int coinStoreCollectNotificationID = 5;

        public static void ClearRecivedNotifications()
        {
        }

        public static void CancelCoinStoreCollectNotifications()
        {
            Area730.Notifications.AndroidNotifications.clearAll();
            Area730.Notifications.AndroidNotifications.cancelNotification(coinStoreCollectNotificationID);
        }

        public static void CancelSpecificNotification(int notificationID)
        {
            Area730.Notifications.AndroidNotifications.clearAll();
            Area730.Notifications.AndroidNotifications.cancelNotification(notificationID);
        }

        public static void CancelRegularCollectNotifications(Player player)
        {
            Area730.Notifications.AndroidNotifications.clearAll();
            // The fixed IDs 0 through 4 are cancelled one by one after clearAll.
            Area730.Notifications.AndroidNotifications.cancelNotification(0);
            Area730.Notifications.AndroidNotifications.cancelNotification(1);
            Area730.Notifications.AndroidNotifications.cancelNotification(2);
            Area730.Notifications.AndroidNotifications.cancelNotification(3);
            Area730.Notifications.AndroidNotifications.cancelNotification(4);
        }

        public static void SendNotification(Player player, string title, string message, long delay, int notificationId)
        {
            Area730.Notifications.NotificationBuilder builder = new Area730.Notifications.NotificationBuilder(
                notificationId,
                title,
                message);
            // The ticker text comes from the app name in GameConfig.
            builder.setTicker(GameConfig.data.APP_NAME);
            builder.setSmallIcon("notification_small");
            builder.setLargeIcon("notification_big");
            // Converts the delay from seconds to milliseconds; for example, 30 becomes 30000.
            builder.setDelay(delay * 1000);
            Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
        }

        /// <summary>
        /// Builds the standard Reporter request for the player and adds the notification ID, the
        /// player's Facebook ID, the text and the delay in seconds, all as strings.
        /// </summary>
        static void SendFBNotification(Player player, string text, long delay, int notificationId)
        {
            DateTime currTime = DateTime.Now;
            DateTime scTime = currTime.AddSeconds(delay);

            Dictionary<string, string> parameters = new Dictionary<string, string> {
                { "notificationId"	, notificationId.ToString() },
                { "fbAccessToken"   , "" },
                { "fbId"            , player.getFacebookID() },
                { "text"			, text.Replace("’", "'") },
				{ "timeInterval"	, delay.ToString() }
            };

            ServerRequest FBrequest = Reporter.getStandardServerRequestWithParameters(player, parameters);

            FBrequest.sendRequest("sendfbnotification.php", delegate (ServerResponse www) {
                // When the request completes, the raw reply text is written to the log.
                LogManager.sharedManager.Log("sendfbnotification:" + www.text);
                JSONObject reporterResponse = new JSONObject(www.text, false);
                if (reporterResponse)
                {
                }
            });
        }
    }
}
