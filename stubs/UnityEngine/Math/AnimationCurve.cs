// Stand-in for Unity's UnityEngine.AnimationCurve and Keyframe: a real cubic Hermite curve through keyframes with their tangents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>How a curve answers for a time before its first or after its last key.</summary>
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	/// <summary>One key of an AnimationCurve: a value at a time, with the slopes entering and leaving it.</summary>
	public partial struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
	}

	/// <summary>
	/// A curve through keyframes sorted by time. Between two keys the value follows the cubic Hermite
	/// spline given by the keys' values and the first key's out-tangent and second key's in-tangent
	/// (an infinite tangent makes the segment a step). Outside the keys the wrap modes apply.
	/// </summary>
	[Serializable]
	public partial class AnimationCurve
	{
		private readonly List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			if (keys != null)
			{
				foreach (Keyframe key in keys)
					AddKey(key);
			}
		}

		public AnimationCurve() { }

		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys.Clear();
				if (value != null)
				{
					foreach (Keyframe key in value)
						AddKey(key);
				}
			}
		}

		public int length { get { return m_Keys.Count; } }

		public Keyframe this[int index] { get { return m_Keys[index]; } }

		/// <summary>Inserts the key in time order; answers its index, or -1 when a key already sits at that time.</summary>
		public int AddKey(Keyframe key)
		{
			int index = 0;
			while (index < m_Keys.Count && m_Keys[index].time < key.time)
				index++;
			if (index < m_Keys.Count && m_Keys[index].time == key.time)
				return -1;
			m_Keys.Insert(index, key);
			return index;
		}

		public float Evaluate(float time)
		{
			int count = m_Keys.Count;
			if (count == 0)
				return 0f;
			if (count == 1)
				return m_Keys[0].value;

			float start = m_Keys[0].time;
			float end = m_Keys[count - 1].time;
			float span = end - start;

			if (time < start)
				time = Wrap(time, start, span, preWrapMode);
			else if (time > end)
				time = Wrap(time, start, span, postWrapMode);

			if (time <= start)
				return m_Keys[0].value;
			if (time >= end)
				return m_Keys[count - 1].value;

			int i = 1;
			while (m_Keys[i].time < time)
				i++;
			return Hermite(m_Keys[i - 1], m_Keys[i], time);
		}

		private static float Wrap(float time, float start, float span, WrapMode mode)
		{
			if (span <= 0f)
				return start;
			switch (mode)
			{
				case WrapMode.Loop:
					return start + Repeat(time - start, span);
				case WrapMode.PingPong:
					float t = Repeat(time - start, span * 2f);
					return start + (t > span ? span * 2f - t : t);
				default:
					// Clamp / ClampForever / Once / Default keep the value of the nearest end key.
					return time < start ? start : start + span;
			}
		}

		private static float Repeat(float t, float length)
		{
			float r = t - (float)Math.Floor(t / length) * length;
			return r < 0f ? 0f : (r > length ? length : r);
		}

		private static float Hermite(Keyframe k0, Keyframe k1, float time)
		{
			float dt = k1.time - k0.time;
			if (dt <= 0f)
				return k1.value;
			float m0 = k0.outTangent;
			float m1 = k1.inTangent;
			if (float.IsInfinity(m0) || float.IsInfinity(m1))
				return k0.value;

			float s = (time - k0.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
		}
	}
}
