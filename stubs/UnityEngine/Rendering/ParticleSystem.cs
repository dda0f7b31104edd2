// Stand-in for Unity's UnityEngine.ParticleSystem (no particles are simulated or drawn): keeps whether it plays, its playback clock on Time.time and the start settings the scripts give it.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Play/Stop/Clear act on the system and, by default, on the systems of its children, as in Unity.
	/// A playing system counts as playing for ever when looping, else for its duration; no particle is
	/// ever emitted, so particleCount is 0.
	/// </summary>
	public sealed partial class ParticleSystem : Component
	{
		private bool m_Playing;
		private float m_TimeAtStart;
		private float m_ClockStart;
		private float m_Duration = 5f;
		private float m_StartLifetime = 5f;
		private float m_StartSize = 1f;
		private bool m_Loop = true;

		public float duration { get { return m_Duration; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public int particleCount { get { return 0; } }

		public bool isPlaying
		{
			get { return m_Playing && (m_Loop || RawTime() < m_Duration); }
		}

		/// <summary>Playback position in seconds (within the duration).</summary>
		public float time
		{
			get
			{
				float t = m_Playing ? RawTime() : m_TimeAtStart;
				if (m_Duration <= 0f)
					return 0f;
				if (m_Loop)
					return t - (float)Math.Floor(t / m_Duration) * m_Duration;
				return Math.Min(t, m_Duration);
			}
			set
			{
				m_TimeAtStart = Math.Max(0f, value);
				m_ClockStart = Time.time;
			}
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				if (system.isPlaying)
					continue;
				system.m_Playing = true;
				system.m_ClockStart = Time.time;
				if (!system.m_Loop && system.m_TimeAtStart >= system.m_Duration)
					system.m_TimeAtStart = 0f;
			}
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.m_Playing = false;
				system.m_TimeAtStart = 0f;
			}
		}

		/// <summary>Removes all particles (there are none to remove); playing state is kept.</summary>
		public void Clear() { Clear(true); }

		public void Clear(bool withChildren) { }

		private float RawTime()
		{
			return m_TimeAtStart + (Time.time - m_ClockStart);
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			if (!withChildren)
				return new ParticleSystem[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}
	}
}
