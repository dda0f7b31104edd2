using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The star prefab that flies to the level star when experience is gained: its sprite (faded,
	/// scaled and spun by StarsExperienceGainAnimation) and the particle trail that follows it.
	/// </summary>
	public class ExperienceGainStar : MonoBehaviour
	{
		public SpriteRenderer starSprite;
		public ParticleSystem particleSystem;
	}
}
