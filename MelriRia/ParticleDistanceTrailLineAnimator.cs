namespace MelriRia
{
	/// <summary>
	/// The VEGAS line animator (SpecialEffectsConfiguration.LineAnimatorType.VEGAS): a particle trail
	/// runs along each winning line. A machine that uses it must download the prefabs and sound
	/// named here with its stage.
	/// </summary>
	public class ParticleDistanceTrailLineAnimator
	{
		public const string LINE_WIN_ANIMATION_PREFAB_NAME = "LineWinParticleTrail";
		public const string LINE_WIN_ANIMATION_3D_PREFAB_NAME = "LineWinParticleTrail3D";
		public const string SCATTER_LINE_WIN_SOUND_NAME = "ScatterLineWinSound";
	}
}
