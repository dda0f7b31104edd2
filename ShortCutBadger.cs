/*
 * Clears the app icon's badge count on Android by passing the application context to a Java plugin
 * class and then calling its resetBadge method.
 */
using UnityEngine;

public class ShortCutBadger : MonoBehaviour
{
	public void resetBadgeNumber()
	{
        // The application context comes from the Unity player's current activity, and setContext
        // must be called with it before resetBadge.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = unityActivity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaClass ShortcutBadgerPlugin = new AndroidJavaClass("com.lanvirel.networkshortcutbadger.BadgerNotificationHandler");
        if (ShortcutBadgerPlugin == null)
        {
            Debug.LogError("ShortcutBadgerPlugin is null");
        }
        ShortcutBadgerPlugin.CallStatic("setContext", context);
        ShortcutBadgerPlugin.CallStatic("resetBadge");
	}
}
