using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The volcano scenery of the Galapagos machine. Each animation is a trigger of the volcano's
	/// animator named after the animation type; NONE returns the volcano to rest.
	/// </summary>
	public class VolcanoAnimationController : MonoBehaviour
	{
		public enum AnimationType
		{
			NONE,
			BIRDS,
			SMOKE,
			SHAKE_BIG,
			ERUPTION,
			METEORS,
		}

		public Animator animator;

		public void play(AnimationType animationType)
		{
			if (animator == null)
			{
				return;
			}
			animator.SetTrigger(animationType.ToString());
		}
	}
}
