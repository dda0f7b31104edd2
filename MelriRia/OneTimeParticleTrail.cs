using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A particle trail that flies once (moved by a tween) and is then removed: DestroyParticles
	/// stops the emission and destroys the object once the emitted particles have faded.
	/// </summary>
	public class OneTimeParticleTrail : MonoBehaviour
	{
		[Tooltip("Seconds the emitted particles need to fade after the emission stops")]
		public float fadeOutTime = 1f;

		public void DestroyParticles()
		{
			foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
			{
				particles.Stop();
			}
			Destroy(gameObject, fadeOutTime);
		}
	}
}
