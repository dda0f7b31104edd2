/*
 * Exposes a wrapped AudioSource's volume as a read/write property that forwards directly to it.
 */
using UnityEngine;

public class AudioSourceTweenHelper
{
	public AudioSource _audioSource;

	public AudioSourceTweenHelper(AudioSource audioSource)
	{
		_audioSource = audioSource;
	}

	public float volumeProp
	{
		get { return _audioSource.volume; }
		set { _audioSource.volume = value; }
	}
}
