namespace MelriRia
{
	/// <summary>
	/// Runs the reels' spin for a spin result at the chosen speed.
	/// </summary>
	public interface ISpinAnimator
	{
		void animateSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed);
	}
}
