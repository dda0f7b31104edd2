using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The compass symbol of the wild path: its needle spins a few full turns and settles on the
	/// direction (in degrees) the wild path takes.
	/// </summary>
	public class CompassSymbolAnimationScript : MonoBehaviour
	{
		public Transform needle;
		public float spinDuration = 1f;
		public int fullTurns = 2;

		private int m_SpinAngle;

		public void setSpinAngle(int degrees)
		{
			m_SpinAngle = degrees;
		}

		public IEnumerator startSymbolAnimation()
		{
			Transform target = needle != null ? needle : transform;
			float totalAngle = 360f * fullTurns + m_SpinAngle;
			float elapsed = 0f;
			while (elapsed < spinDuration)
			{
				elapsed += Time.deltaTime;
				float t = Mathf.Clamp01(elapsed / spinDuration);
				// Eases out so the needle slows down as it reaches its direction.
				float eased = 1f - (1f - t) * (1f - t);
				target.localEulerAngles = new Vector3(0f, 0f, -totalAngle * eased);
				yield return null;
			}
			target.localEulerAngles = new Vector3(0f, 0f, -totalAngle);
		}
	}
}
