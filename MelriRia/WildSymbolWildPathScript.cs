using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The glow shown over a symbol that a wild path turns wild.
	/// </summary>
	public class WildSymbolWildPathScript : MonoBehaviour
	{
		public Animator animator;
		public string animationTrigger = "wild";

		/// <summary>
		/// Starts the glow: the animator trigger and every particle system of the glow.
		/// </summary>
		public void startWildAnimation()
		{
			gameObject.SetActive(true);
			if (animator != null)
			{
				animator.SetTrigger(animationTrigger);
			}
			foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
			{
				particles.Play();
			}
		}
	}
}
