using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that tells the player a machine was unlocked and offers to play it. StageUnlock
	/// (on the same GameObject) drives it: the screen reports a press on its play button through
	/// OnMachinePress (machine name, player), and StageUnlock passes back the download of that
	/// machine's stage and asks the screen to close when the stage changes.
	/// </summary>
	public abstract class AbstarctStageUnlockScreen : MonoBehaviour
	{
		/// <summary>
		/// The Screen component the subclass closes.
		/// </summary>
		protected Screen screen;

		/// <summary>
		/// Given to Construct; run by the subclass once the screen closed.
		/// </summary>
		protected Action onCloseCallback;

		public Action<string, Player> OnMachinePress;

		/// <summary>
		/// Raised when the player minimizes the screen or brings it back (true while minimized).
		/// </summary>
		public Action<bool> onMinimizedValueChanged;

		/// <summary>
		/// Whether the machine behind the screen is spinning automatically.
		/// </summary>
		public bool IsAutoSpin { get; set; }

		/// <summary>
		/// False once the player declined the stage change (closed the screen).
		/// </summary>
		public abstract bool CanChangeStage { get; }

		public abstract void Construct(string stageName, Player player, Action onCloseCallback);

		public abstract void CloseScreen();

		public abstract void onStageDownloadStarted(string stageName);

		public abstract void setStageDownloadProgress(string stageName, float progress);

		public abstract void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadResultString);

		/// <summary>
		/// Makes the screen ready for another play press.
		/// </summary>
		public abstract void Reset();

		public abstract void disablePlayButton();
	}
}
