using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A machine's button on a page of the lobby: a press opens the machine (through onMachinePress)
	/// unless it is locked or its stage is downloading; the download layer shows the stage
	/// download; the banner fades for the pages away from the centre of the screen.
	/// </summary>
	public class VegasSlotsMachineButton : MonoBehaviour
	{
		/// <summary>
		/// The stage name of the machine, as named in the game configuration. The featured machine's
		/// button gets it from the lobby.
		/// </summary>
		public string machineName;

		public tk2dUIItem button;

		public tk2dSprite banner;

		public PandaSlotsLobbyStageDownloadLayer stageDownloadLayer;

		/// <summary>
		/// Shown while the machine is locked; holds the text that tells what unlocks it.
		/// </summary>
		public GameObject lockLayer;

		public GameObject lockTextObject;

		public bool hasProgressiveJackpots;

		[NonSerialized]
		public GameObject downloadIndication;

		public Action<string> onMachinePress;

		public bool isDownloading { get; private set; }

		private bool isLocked;

		void Awake()
		{
			if (button == null)
			{
				button = GetComponent<tk2dUIItem>();
			}
			button.OnClick += onButtonClick;
		}

		void OnDestroy()
		{
			if (button != null)
			{
				button.OnClick -= onButtonClick;
			}
		}

		/// <summary>
		/// Sets the text telling what unlocks the machine.
		/// </summary>
		public void init(string lockText)
		{
			if (lockTextObject != null)
			{
				ITextComponent text = (ITextComponent)lockTextObject.GetComponent(typeof(ITextComponent));
				if (text != null)
				{
					text.text = lockText;
				}
			}
		}

		public void updateLockState(bool isLocked)
		{
			this.isLocked = isLocked;
			if (lockLayer != null)
			{
				lockLayer.SetActive(isLocked);
			}
		}

		public void setButtonStatus(bool enabled)
		{
			button.enabled = enabled;
		}

		public void adjustBannerAlpha(float alpha)
		{
			if (banner != null)
			{
				Color color = banner.color;
				color.a = alpha;
				banner.color = color;
			}
		}

		public void setStageDownloadStatus(bool isDownloading)
		{
			if (isDownloading)
			{
				onStageDownloadStarted();
			}
		}

		public void onStageDownloadStarted()
		{
			isDownloading = true;
			if (downloadIndication != null)
			{
				downloadIndication.SetActive(false);
			}
			if (stageDownloadLayer != null)
			{
				stageDownloadLayer.StartDownloadSequence();
			}
		}

		public void setStageDownloadProgress(float progress)
		{
			if (stageDownloadLayer != null)
			{
				stageDownloadLayer.SetProgress(progress);
			}
		}

		/// <summary>
		/// After a good download the machine needs no download badge any more; after a failed one
		/// the badge shows again.
		/// </summary>
		public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
		{
			isDownloading = false;
			if (stageDownloadLayer != null)
			{
				stageDownloadLayer.FinishDownloadSequence();
			}

			if (downloadIndication != null)
			{
				if (downloadSucceeded)
				{
					Destroy(downloadIndication);
					downloadIndication = null;
				}
				else
				{
					downloadIndication.SetActive(true);
				}
			}
		}

		private void onButtonClick()
		{
			if (isDownloading || isLocked)
			{
				return;
			}

			if (onMachinePress != null)
			{
				onMachinePress(machineName);
			}
		}
	}
}
