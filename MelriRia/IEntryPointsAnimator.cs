namespace MelriRia
{
	/// <summary>
	/// Decorations around the reels (lights, bars) that play along with the machine's wins and spins.
	/// </summary>
	public interface IEntryPointsAnimator
	{
		bool ShouldAnimateOnScatterSpin { get; set; }
		void onWinCoroutineStart();
		void beforeAllLinesShow();
		void resetEntryPointsData();
		void runScatterWinAnimation();
		void runBonusWinAnimation();
		void runJackpotWinAnimation();
		void runScatterSpinAnimation();
		void runWinLinesAnimation(ISpinResult spinResult);
		void runBigWinAnimation(IWin win);
	}
}
