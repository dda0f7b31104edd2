/*
 * Progress overlay for a stage download. StartDownloadSequence shows it at zero, SetProgress
 * drives a shader float and a percentage label, and FinishDownloadSequence hides it again.
 */
using UnityEngine;

namespace MelriRia
{
	public class CleopatraSlotsLobbyStageDownloadLayer : MonoBehaviour 
	{
		private const string FADEOUT_STRING = "_FadeOut";

		[SerializeField]
		private GameObject progressObject;

		[SerializeField]
		private Renderer progressBarRenderer;

		private Material progressMaterial;

		private ITextComponent downloadText;

		bool isDownloading;

		public void StartDownloadSequence()
		{
			gameObject.SetActive(true);
			progressObject.SetActive (true);
			isDownloading = true;
			SetProgress(0f);
		}

		public void FinishDownloadSequence()
		{
			runExitAnimation();
		}

		public void SetProgress(float progress)
		{
			// Once finished, only positive progress values still update the display.
			if(isDownloading || progress > 0.0f)
			{
				if(progressMaterial == null)
				{
					progressMaterial = progressBarRenderer.material;
				}

				if(downloadText == null)
				{
					// Found lazily among all children, inactive ones included; the first text
					// component found is used.
					downloadText = (ITextComponent)GetComponentsInChildren(typeof(ITextComponent), true)[0];
				}

				progressMaterial.SetFloat(FADEOUT_STRING, progress);
				// Example: progress 0.456 truncates to "45", followed by an enlarged percent sign.
				downloadText.text = ((int)(progress * 100)).ToString() + "<size=200>%</size>";
			}
		}

		private void runExitAnimation()
		{
			isDownloading = false;
			gameObject.SetActive(false);
		}
	}
}
