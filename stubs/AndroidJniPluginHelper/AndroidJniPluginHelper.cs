// Stand-in for the game's Android JNI plug-in helper (a device plug-in, not rebuilt): on a phone it asks the
// activity to stretch to screens wider than 16:9; on this machine there is no Android activity, so it only logs.
using UnityEngine;

public class AndroidJniPluginHelper
{
	public void ForceAspectRatioForWiderScreens()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("AndroidJniPluginHelper: no Android activity, the aspect ratio is left as it is");
		}
	}
}
