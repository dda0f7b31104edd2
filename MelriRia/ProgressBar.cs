using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A bar that fills from its left end: progress (0 empty, 1 full; values outside are clamped)
	/// stretches the fill object along x. The displayers set it directly or tween it ("progress").
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
		/// <summary>The object stretched along x; this object when not set.</summary>
		public Transform fill;

		private float m_Progress;

		public float progress
		{
			get { return m_Progress; }
			set
			{
				m_Progress = Mathf.Clamp01(value);
				Transform target = fill != null ? fill : transform;
				Vector3 scale = target.localScale;
				scale.x = m_Progress;
				target.localScale = scale;
			}
		}
	}
}
