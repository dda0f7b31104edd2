/*
 * Keeps the player's mute choice: a lazily created shared instance loads it from SettingsData,
 * sets AudioListener.volume to 0 or 1 to match, and toggleMute flips, applies and saves it.
 */
using UnityEngine;

public class GameSettingsManager {

	SettingsData settingsData;

    public static GameSettingsManager instance;

	public GameSettingsManager(){

		settingsData = new SettingsData();
		
		settingsData.load ();

        if (settingsData.mute)
            AudioListener.volume = 0f;
        else
            AudioListener.volume = 1f;
		
	}

	/// <summary>
	/// Creates the instance on the first call; that constructor loads the saved settings and sets
	/// the volume.
	/// </summary>
	public static GameSettingsManager sharedManager() {
        if (instance == null)
        {
            instance = new GameSettingsManager();
        }
        return instance;
	}

	public void toggleMute(){

		settingsData.mute = !settingsData.mute;
		
		if (settingsData.mute )
            AudioListener.volume = 0f;
		else 
            AudioListener.volume = 1f;
		
		settingsData.save ();
		
	}

    public bool getMuteSetting()
    {

        return settingsData.mute;
        
    }

    void Update () {
		
	}
}
