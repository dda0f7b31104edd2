/*
 * Holds a URI string on a GameObject; it is read from an Android plugin class at Start or set
 * through handleUri.
 */
using UnityEngine;

namespace MelriRia
{
	public class OpenURIData : MonoBehaviour 
	{
		string resumedUri = "";
		// Use this for initialization
		void Start () 
		{
			getResumedUri();
		}
		
		public void handleUri (string uriData)
		{
			resumedUri = uriData;
		}

		public void getResumedUri()
		{
			// The using block disposes of the Java class reference after the static call returns.
			using (AndroidJavaClass pluginClass = new AndroidJavaClass ("com.lanvirel.openurldata.OpenUrlData"))
			{
				resumedUri = pluginClass.CallStatic<string> ("getResumedUri");
			}
		}
	}
}
