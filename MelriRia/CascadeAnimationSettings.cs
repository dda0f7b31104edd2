using System;

namespace MelriRia
{
	/// <summary>
	/// Timing of a cascade's fall: the delay added per row and per column, and how many hit sounds
	/// the machine has (cascade_hit_1, cascade_hit_2, ...).
	/// </summary>
	[Serializable]
	public class CascadeAnimationSettings
	{
		public float delayPerRow = 0.05f;
		public float delayPerColumn = 0.1f;
		public int numberOfCascadeHitSounds = 1;
	}
}
