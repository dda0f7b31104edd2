/*
 * When shouldPlayOnStart is set, it plays the clip through SoundManager on start, either once or
 * looped. Only the looped source is kept, so OnDestroy can stop it.
 */
using UnityEngine;
using MelriRia;

public class SoundHolder : MonoBehaviour 
{
	public AudioClip sound;
	public bool shouldPlayOnStart;
	public float blockInterval = 0.5f;
	AudioSource audioSource = null;
	public bool forcePlayOnWin = false;
	public bool shouldPlayOnlyOnce = false;

	// Use this for initialization
	void Start () 
	{
		if (shouldPlayOnStart)
		{
			if (shouldPlayOnlyOnce == true)
			{
				SoundManager.sharedManager().playEffect(sound, null);
			}
			else
			{
				audioSource = SoundManager.sharedManager().PlayEffectLooped(sound);
			}
		}
	}

	void OnDestroy()
	{
		if (audioSource != null)
		{
			SoundManager.sharedManager().StopEffect(audioSource);
		}
	}
}
