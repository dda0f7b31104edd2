/*
 * Plays the game's audio from one MonoBehaviour reached through sharedManager. The component's own
 * AudioSource loops the spin sound, while secondarySource carries background music and the
 * level-up clip. The two are cross-faded through fadeSource, which tweens volume through a helper
 * kept for each source. Effects play once, either at a point or on AudioSource components added to
 * this object, with the effects coefficient as their volume. playEffectAndBlockForInterval records
 * tags that Update expires over time, and pause events and focus changes pause or mute the
 * AudioListener.
 */
namespace MelriRia
{
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Prime31;
using UnityEngine;
using Debug = UnityEngine.Debug;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
	public AudioSource secondarySource;

	/// <summary>
	/// Set by each Awake, so the most recently woken instance wins, and sharedManager returns null
	/// until one has woken.
	/// </summary>
	private static SoundManager instance;

	private AudioSource backgroundSource;

	//sound effects play interval management
	private Dictionary<string,BlockingSoundForIntervalEntry> blockedSoundsForIntervals = new Dictionary<string, BlockingSoundForIntervalEntry>();

	private float backgroundVolume;

	private float secondaryVolume;

	private float audioListenerVolume;

	private float musicCoefficient = 0.5f;

	private float effectsCoefficient = 0.25f;

	private bool isPaused = false;

	/// <summary>
	/// Drives the mixer's Volume parameter in decibels as 40 * c - 40, so 1 gives 0 dB and 0.5
	/// gives -20 dB; 0 is handled apart and gives -80 instead of -40. Without a mixer group only
	/// the field changes.
	/// </summary>
	public float musicValueCoefficient {
		get { return musicCoefficient; }
		set {
			musicCoefficient = value;
			if (backgroundSource.outputAudioMixerGroup != null && backgroundSource.outputAudioMixerGroup.audioMixer != null) 
			{
                if (musicCoefficient == 0)
                {
                    backgroundSource.outputAudioMixerGroup.audioMixer.SetFloat("Volume", -80);
                }
                else 
                {
				    backgroundSource.outputAudioMixerGroup.audioMixer.SetFloat ("Volume", 40 * musicCoefficient - 40);
                }
			}
		}
	}
	
	/// <summary>
	/// Used as the volume of every effect started after the change; sources already playing keep
	/// their volume.
	/// </summary>
	public float effectsValueCoefficient {
		get { return effectsCoefficient; }
		set { effectsCoefficient = value; }
	}

    public static SoundManager sharedManager()
	{		
		return instance;
	}

	private void Awake()
	{			
        instance = this;

		audioListenerVolume = AudioListener.volume;

		backgroundSource = GetComponent<AudioSource>();

		PauseManager.sharedManager().OnPause += this.OnPause;

		PauseManager.sharedManager().OnUnPause += this.OnUnPase;

        audioListenerVolume = AudioListener.volume;
	}

	void Start()
	{
	}

	public void LoadSpinSound(string resourceTag, string spinSound = "spin_sound")
	{
		backgroundSource.clip = ResourceManager.sharedManager.LoadSound(spinSound, resourceTag);
	}

	private void OnPause()
	{
		isPaused = true;
		AudioListener.pause = true;
	}


	private void OnUnPase()
	{
		isPaused = false;
		AudioListener.pause = false;
	}

	public void crossInSpinSound()
	{
		playSpinSound(1f);
		fadeOutSecondryBackgroundMusic();
	}

	public void crossInBackgroundMusic(AudioClip backgroundMusic)
	{
		crossInBackgroundMusic(backgroundMusic, 0.05f);
	}

	/// <summary>
	/// The secondary source starts at volume 0 and fades up to 1 over time, while the spin sound
	/// fades out over the same time.
	/// </summary>
	public void crossInBackgroundMusic(AudioClip backgroundMusic, float time)
	{
		stopSpinSound(time);
		secondarySource.volume = 0f;
		secondarySource.loop = true;
		secondarySource.clip = backgroundMusic;
		secondarySource.Play();
		fadeSource(secondarySource, time, 1);
	}

	public void fadeOutSecondryBackgroundMusic()
	{
		fadeSource(secondarySource, 1f, 0);
	}

	public void StopSecondryBackgroundMusic()
	{
		fadeSource(secondarySource, .05f, 0);
	}

	public void playLevelUpSound(string resourceRequestTag)
	{
		stopSpinSound(0.1f);

		secondarySource.loop = false;
		secondarySource.volume = 0;
		secondarySource.clip = ResourceManager.sharedManager.LoadSound("levelup_sound",resourceRequestTag);

		secondarySource.Play();
		fadeSource(secondarySource, 0.1f, 1);
	}

	void fadeSource(AudioSource source, float duration, int newVolume) {
		fadeSource(source, duration, newVolume, null);
	}


	public void FadeSource(AudioSource source, float duration, int newVolume)
	{
		fadeSource(source, duration, newVolume);
	}


	/// <summary>
	/// Reuses the helper cached for this source while a fade is still registered; otherwise it
	/// wraps the source in a new helper.
	/// </summary>
	void fadeSource(AudioSource source, float duration, int newVolume, Action<AbstractGoTween> onComplete)
	{
		AudioSourceTweenHelper sourceHelper = null;
		if (_audioSourceHelpersDictionary.ContainsKey(source))
			sourceHelper = _audioSourceHelpersDictionary[source];
		else
		{
			sourceHelper = new AudioSourceTweenHelper(source);
			_audioSourceHelpersDictionary.Add(source, sourceHelper);
		}

		fadeSourceHelper(sourceHelper, duration, newVolume, onComplete);
	}


	void fadeSourceHelper(AudioSourceTweenHelper source, float duration, int newVolume, Action<AbstractGoTween> onComplete) {
		// Killing the tweens on this helper makes a new fade replace one in progress instead of
		// fighting it; the new tween moves volumeProp to newVolume over duration.
		Go.killAllTweensWithTarget(source);

		GoTweenConfig goTweenConfig = new GoTweenConfig();
		FloatTweenProperty floatTweenProp = new FloatTweenProperty("volumeProp", newVolume);
		goTweenConfig.addTweenProperty(floatTweenProp);

		GoTween newTween = new GoTween(source, duration, goTweenConfig, (t) => {
			// The completion removes the cache entry, so the next fade of this source builds a
			// fresh helper.
			_audioSourceHelpersDictionary.Remove(source._audioSource);
			if (onComplete != null)
				onComplete(t);
		});
		
		Go.addTween(newTween);
	}

	Dictionary<AudioSource, AudioSourceTweenHelper> _audioSourceHelpersDictionary = new Dictionary<AudioSource, AudioSourceTweenHelper>();

	public void playSpinSound()
	{
		playSpinSound(1f);
	}

	public void playSpinSound(string resourceTag, List<String> randomSpinSounds = null)
	{
		if (randomSpinSounds != null && randomSpinSounds.Count > 0)
		{
			// Random.Range with ints leaves out the upper bound, so three names give an index of
			// 0, 1 or 2.
			string spinSound = randomSpinSounds[UnityEngine.Random.Range(0, randomSpinSounds.Count)];
			LoadSpinSound(resourceTag, spinSound);
		}
		playSpinSound(1.0f);
	}

	public void playSpinSound(float fadeDuration)
	{
		// The source is set to loop and fades from its current volume to 1; the music coefficient
		// applies only through the mixer.
		if( backgroundSource != null )
		{
		backgroundSource.loop = true;
		backgroundSource.Pause();
		backgroundSource.Play();
		fadeSource(backgroundSource, fadeDuration, 1);
	}
	}

	public void stopSpinSound()
	{
		stopSpinSound(2f);
	}

	public void stopSpinSound(float fadeDuration)
	{
		// Once the fade to 0 completes, the source is paused rather than stopped.
		fadeSource(backgroundSource, fadeDuration, 0, (tween) => {backgroundSource.Pause(); });
	}

	public void playEffect(string soundPath)
	{
		AudioClip soundEffect = (AudioClip)Resources.Load(soundPath);
		playEffectAndDestroy(soundEffect);
	}

	public void playEffect(string soundPath, string resourceRequestTag)
	{
		AudioClip soundEffect = ResourceManager.sharedManager.LoadSound(soundPath, resourceRequestTag);
		playEffectAndDestroy(soundEffect);
	}

	public void PlayEffect(AudioClip soundEffect, float pitch)
    {
        playEffectAndDestroy(soundEffect, pitch);
    }

	public void playEffect(AudioClip soundEffect, Action onClipEnd = null)
	{
		playEffectAndDestroy(soundEffect);
	}

	public void playEffectAndDestroy(AudioClip soundEffect)
	{
		if (soundEffect != null)
		{
			// Plays at the world origin through a temporary object that Unity creates and removes,
			// with the effects coefficient as volume.
			AudioSource.PlayClipAtPoint(soundEffect, Vector3.zero, effectsValueCoefficient);
		}
		else
		{
			LogManager.sharedManager.LogWarnning("Tried to play null sound effect");
		}
	}

	public void playEffectAndDestroy(AudioClip soundEffect, float pitch)
	{
		if (soundEffect != null)
		{
			AudioSource effectSource = playEffectFromClip(soundEffect, pitch);
			// Destroys the added AudioSource component one second after it starts; this GameObject
			// stays.
			Destroy(effectSource, 1f);
		}
		else
		{
			LogManager.sharedManager.LogWarnning("Tried to play null sound effect");
		}
	}

	public AudioSource playEffectFromClip(AudioClip soundEffect)
	{
		return playEffectFromClip(soundEffect, 1f);
	}

	public AudioSource playEffectFromClip(AudioClip soundEffect, float pitch)
	{
		// Each call adds a new AudioSource to this object and hands it to the caller, who ends it
		// with StopEffect.
		AudioSource oneShootSource = gameObject.AddComponent<AudioSource>();
		oneShootSource.clip = soundEffect;
		oneShootSource.pitch = pitch;
		oneShootSource.volume = effectsValueCoefficient;
		oneShootSource.Play();
		return oneShootSource;
	}

	public void StopEffect(AudioSource audioSource)
	{
		audioSource.Stop();
		GameObject.DestroyImmediate(audioSource);
	}

	public AudioSource PlayEffectLooped(AudioClip soundEffect)
	{
		AudioSource oneShootSource = gameObject.AddComponent<AudioSource>();
		oneShootSource.clip = soundEffect;
		oneShootSource.loop = true;
		oneShootSource.volume = effectsValueCoefficient;
		oneShootSource.Play();
		// Uses the spin source's mixer group, so the mixer Volume set by musicValueCoefficient
		// applies to this loop too.
		oneShootSource.outputAudioMixerGroup = backgroundSource.outputAudioMixerGroup;
		return oneShootSource;
	}

	/// <summary>
	/// Leaves the component attached; StopEffect is the variant that destroys it.
	/// </summary>
	public void StopEffectLooped(AudioSource audioSource)
	{
		audioSource.Stop();
		audioSource.loop = false;
	}

	/**
	 * Use this function to change background music.
	 */
	public void changeBackgroundMusic(AudioClip newClip)
	{
		backgroundSource.clip = newClip;
	}

	/*
	 * Use this function to play an effect for specific interval of time. It blocks all requests to play the same sound (it checks by effectTag) for interval passed from parameters.
	 */
	public bool playEffectAndBlockForInterval(AudioClip sound, string effectTag, float interval)
	{
		// Returns false without playing while the tag is still recorded; otherwise it records the
		// tag and plays.
		if(blockedSoundsForIntervals.ContainsKey(effectTag))
		{
			return false;
		}
		
		BlockingSoundForIntervalEntry newEntry = new BlockingSoundForIntervalEntry(effectTag, interval);
		blockedSoundsForIntervals.Add(effectTag, newEntry);
		
		playEffectAndDestroy(sound);
		
		return true;
	}
	
	public void playEffectAndBlockForInterval(string soundPath, string effectTag, float interval)
	{
		AudioClip soundEffect = (AudioClip)Resources.Load(soundPath);
		playEffectAndBlockForInterval(soundEffect, effectTag, interval);
	}



	#region Unity Lifecycle
	
	private void Update()
	{
		// Entries whose lastPlayed lies more than secondsInterval before now are gathered first
		// and removed afterwards, because removing from a Dictionary while enumerating it throws.
		DateTime dateTime = DateTime.Now;
		
		List<string> toRemove = new List<string>();
		foreach(var kWPair in blockedSoundsForIntervals)
		{
			if(dateTime.Subtract(kWPair.Value.lastPlayed).TotalSeconds > kWPair.Value.secondsInterval)
			{
				toRemove.Add(kWPair.Key);
			}
		}
		
		foreach(string r in toRemove)
		{
			blockedSoundsForIntervals.Remove(r);
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		// Losing focus saves the current listener volume and mutes; regaining focus restores the
		// saved volume.
		if (focusStatus)
		{
			AudioListener.volume = audioListenerVolume;
		} else {
			audioListenerVolume = AudioListener.volume;
			AudioListener.volume = 0f;
		}
	}

	#endregion
}
}
