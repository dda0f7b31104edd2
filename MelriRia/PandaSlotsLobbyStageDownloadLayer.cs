using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The overlay a lobby machine button shows while its stage downloads: a progress bar and the
	/// percentage. It is active only between StartDownloadSequence and FinishDownloadSequence, so
	/// whether it is active tells if the download still runs.
	/// </summary>
	public class PandaSlotsLobbyStageDownloadLayer : MonoBehaviour
	{
		[SerializeField]
		private tk2dUIProgressBar progressBar;

		[SerializeField]
		private GameObject progressTextObject;

		private ITextComponent progressText;

		private bool isDownloading;

		public void StartDownloadSequence()
		{
			gameObject.SetActive(true);
			isDownloading = true;
			SetProgress(0f);
		}

		public void FinishDownloadSequence()
		{
			isDownloading = false;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// progress goes from 0 to 1. After the sequence finished only a positive progress (a late
		/// report of a running download) shows again.
		/// </summary>
		public void SetProgress(float progress)
		{
			if (!isDownloading && progress <= 0f)
			{
				return;
			}

			progress = Mathf.Clamp01(progress);

			if (progressBar != null)
			{
				progressBar.Value = progress;
			}

			if (progressText == null && progressTextObject != null)
			{
				progressText = (ITextComponent)progressTextObject.GetComponent(typeof(ITextComponent));
			}

			if (progressText != null)
			{
				// Truncated, so 0.999 shows 99%.
				progressText.text = ((int)(progress * 100)).ToString() + "%";
			}
		}
	}
}
