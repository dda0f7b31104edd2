// Stand-in for Unity's UnityEngine audio types (AudioClip, AudioSource, AudioListener, UnityEngine.Audio mixer); no sound is played: a source keeps its clip, volume and play state, and stops after the clip's length of game time (Time.time).
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>A sound's length and format; no samples are held.</summary>
	public sealed partial class AudioClip : Object
	{
		private AudioClip() { }

		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		/// <summary>Length in seconds (samples / frequency).</summary>
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		/// <summary>Makes a clip of the given length in samples per channel (the way code and tests make clips).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0");
			if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0");
			if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0");
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			return clip;
		}
	}

	/// <summary>
	/// Plays nothing. Keeps clip, volume, pitch and loop; Play starts a playback clock on Time.time, and the
	/// source counts as playing until the clip's length has passed (scaled by pitch), or for ever when looping.
	/// </summary>
	public sealed partial class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private float m_Volume = 1f;
		private float m_Pitch = 1f;
		private bool m_Playing;
		// Playback position (seconds into the clip) at m_ClockStart, and the game time the clock started.
		private float m_PositionAtStart;
		private float m_ClockStart;

		public AudioClip clip
		{
			get { return m_Clip; }
			set
			{
				if (value != m_Clip)
				{
					m_Clip = value;
					m_Playing = false;
					m_PositionAtStart = 0f;
				}
			}
		}

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		public float pitch
		{
			get { return m_Pitch; }
			set
			{
				// Keep the position continuous when the speed changes mid-play.
				float position = time;
				m_Pitch = value;
				m_PositionAtStart = position;
				m_ClockStart = Time.time;
			}
		}

		public bool loop { get; set; }

		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		/// <summary>True from Play until the clip's end (never ends while looping); false after Stop or Pause.</summary>
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null)
					return false;
				if (loop)
					return true;
				return RawPosition() < m_Clip.length;
			}
		}

		/// <summary>Playback position in seconds.</summary>
		public float time
		{
			get
			{
				if (m_Clip == null)
					return 0f;
				float position = m_Playing ? RawPosition() : m_PositionAtStart;
				float length = m_Clip.length;
				if (length <= 0f)
					return 0f;
				if (loop)
					return position - (float)Math.Floor(position / length) * length;
				return position >= length ? (m_Playing ? 0f : length) : Math.Max(0f, position);
			}
			set
			{
				m_PositionAtStart = Math.Max(0f, value);
				m_ClockStart = Time.time;
			}
		}

		public void Play()
		{
			if (m_Clip == null)
				return;
			m_Playing = true;
			m_PositionAtStart = 0f;
			m_ClockStart = Time.time;
		}

		public void Pause()
		{
			if (!m_Playing)
				return;
			m_PositionAtStart = time;
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_PositionAtStart = 0f;
		}

		private float RawPosition()
		{
			return m_PositionAtStart + (Time.time - m_ClockStart) * m_Pitch;
		}

		/// <summary>As in Unity: a temporary "One shot audio" object plays the clip and is destroyed after its length.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null)
				return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}
	}

	/// <summary>The global output volume and pause flag (kept, nothing is heard).</summary>
	public sealed partial class AudioListener : Behaviour
	{
		private static float s_Volume = 1f;

		public static float volume { get { return s_Volume; } set { s_Volume = value; } }
		public static bool pause { get; set; }
	}
}

namespace UnityEngine.Audio
{
	/// <summary>A group of an audio mixer; sources route to it.</summary>
	public partial class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; }
	}

	/// <summary>Keeps the exposed parameters the scripts set.</summary>
	public partial class AudioMixer : Object
	{
		private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Parameters.TryGetValue(name, out value);
		}
	}
}
