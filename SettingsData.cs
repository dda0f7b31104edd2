/*
 * Stores mute as 0 or 1 under "mute"; load leaves it false when the key is absent and reads any
 * value other than 1 as false.
 */
using UnityEngine;

public class SettingsData {

	public static readonly string MUTE_SETTING_TAG = "mute";

	public bool mute;

	public SettingsData(){

	}

	public void save(){

		PlayerPreferencesWriter.SetInt (MUTE_SETTING_TAG, mute == false ? 0 : 1);
		
		PlayerPreferencesWriter.Save();

	}

	public void load(){

		if(PlayerPreferencesWriter.HasKey(MUTE_SETTING_TAG)){
			mute = PlayerPreferencesWriter.GetInt(MUTE_SETTING_TAG) == 1 ? true : false;
		}
		
	}

	void Start () {
		
	}

	void Update () {
		
	}
}
