// Stand-in for 2D Toolkit's frame animation tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip and
// tk2dSpriteAnimationFrame (plug-in not shipped): the animator keeps the clip asked for and its clock, advanced by
// Update; a clip that does not loop stops after its length (frames / fps) and raises AnimationCompleted. A clip name
// missing from the library (the animation assets are not loaded here) is played as a one-frame clip.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() };
	public float fps = 30;
	public WrapMode wrapMode = WrapMode.Loop;

	// Seconds the clip lasts once.
	public float Duration { get { return fps > 0 ? frames.Length / fps : 0; } }
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (tk2dSpriteAnimationClip clip in clips)
		{
			if (clip != null && clip.name == name) return clip;
		}
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public bool playAutomatically;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;

	public tk2dSpriteAnimationClip DefaultClip
	{
		get
		{
			if (Library == null || DefaultClipId < 0 || DefaultClipId >= Library.clips.Length) return null;
			return Library.clips[DefaultClipId];
		}
	}

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

	public bool Playing { get { return playing; } }

	// Seconds since the current clip (re)started.
	public float ClipTimeSeconds { get { return clipTime; } }

	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public bool IsPlaying(string name)
	{
		return playing && currentClip != null && currentClip.name == name;
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return playing && currentClip == clip;
	}

	// Plays the current clip, or the default clip when none was chosen yet.
	public void Play()
	{
		Play(currentClip ?? DefaultClip);
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(name) : null;
		if (clip == null)
		{
			clip = new tk2dSpriteAnimationClip();
			clip.name = name;
			clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		}
		Play(clip);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		PlayFromFrame(clip, 0);
	}

	public void PlayFromFrame(int frame)
	{
		PlayFromFrame(currentClip ?? DefaultClip, frame);
	}

	public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null) return;
		currentClip = clip;
		clipTime = clip.fps > 0 ? frame / clip.fps : 0;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public void StopAndResetFrame()
	{
		playing = false;
		clipTime = 0;
	}

	void Start()
	{
		if (playAutomatically) Play(DefaultClip);
	}

	void Update()
	{
		if (!playing) return;
		clipTime += Time.deltaTime;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= currentClip.Duration)
		{
			playing = false;
			if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
		}
	}
}
