using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A trail (its built-in particle system follows the object) that runs along a path of points:
	/// once started it moves from each point to the next in the set time per segment and stops on
	/// the last one. The color tints the sprite of the trail, when it has one.
	/// </summary>
	public class AnimatedLineDrawer : MonoBehaviour, IAnimatedLineDrawer
	{
		public ParticleSystem builtInParticleSystem;

		private Vector3[] m_Points = new Vector3[0];
		private float m_SecondsPerSegment = 1f;
		private bool m_IsMoving;
		private int m_Segment;
		private float m_SegmentTime;

		public void SetMovementPoints(Vector3[] points)
		{
			m_Points = points;
		}

		public void SetMovementSpeedPerSegment(float secondsPerSegment)
		{
			m_SecondsPerSegment = secondsPerSegment;
		}

		public void SetColor(Color color)
		{
			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
			if (sprite != null)
			{
				sprite.color = color;
			}
		}

		public void startMoving()
		{
			if (m_Points.Length == 0)
			{
				return;
			}
			transform.position = m_Points[0];
			m_Segment = 0;
			m_SegmentTime = 0f;
			m_IsMoving = m_Points.Length > 1;
		}

		void Update()
		{
			if (!m_IsMoving)
			{
				return;
			}
			m_SegmentTime += Time.deltaTime;
			while (m_SegmentTime >= m_SecondsPerSegment && m_Segment < m_Points.Length - 1)
			{
				m_SegmentTime -= m_SecondsPerSegment;
				m_Segment++;
			}
			if (m_Segment >= m_Points.Length - 1 || m_SecondsPerSegment <= 0f)
			{
				transform.position = m_Points[m_Points.Length - 1];
				m_IsMoving = false;
				return;
			}
			transform.position = Vector3.Lerp(m_Points[m_Segment], m_Points[m_Segment + 1], m_SegmentTime / m_SecondsPerSegment);
		}
	}
}
