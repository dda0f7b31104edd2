using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine picture on the stage unlock screen; it shows the download of the unlocked
	/// machine's stage that the screen's play button started.
	/// </summary>
	public class CleopatraSlotsLobbyMachineButton : MonoBehaviour
	{
		/// <summary>
		/// Set by the unlock screen to the unlocked machine.
		/// </summary>
		public string machineName;

		public CleopatraSlotsLobbyStageDownloadLayer stageDownloadLayer;

		public void onStageDownloadStarted()
		{
			stageDownloadLayer.StartDownloadSequence();
		}

		public void setStageDownloadProgress(float progress)
		{
			stageDownloadLayer.SetProgress(progress);
		}

		public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
		{
			stageDownloadLayer.FinishDownloadSequence();
		}
	}
}
