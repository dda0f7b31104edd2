using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The transition effect placed over one symbol while it swaps to another; the caller destroys
	/// it once the swap is over.
	/// </summary>
	public class SymbolSwappingSingularAnimationScript : MonoBehaviour
	{
		public Animator animator;
		public string animationTrigger = "swap";

		public void startAnimation()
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
