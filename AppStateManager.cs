/*
 * Lazily creates a singleton component that, when the application quits, first invokes the
 * optional onApplicationQuit callback and then sets the static IsApplicationQuiting flag for other
 * code to check.
 */
using UnityEngine;

public class AppStateManager : MonoBehaviour {
	
	static AppStateManager m_Instance;
	public static bool IsApplicationQuiting = false;
	public System.Action onApplicationQuit = null;

	
	public static AppStateManager sharedManager()
	{
		if (m_Instance == null)
		{
			m_Instance = Create();
		}
		return m_Instance;
	}

	static AppStateManager Create()
	{
		GameObject go = new GameObject("AppQuitManager");
		AppStateManager appStateManager = go.AddComponent<AppStateManager>();
		return appStateManager;
	}
	


	void OnApplicationQuit()
	{
		if(onApplicationQuit != null) {
			onApplicationQuit(); 
		}
		
		IsApplicationQuiting = true;
	}
}
