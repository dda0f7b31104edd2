using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby skin's machine-unlocked screen: play downloads (if needed) and opens the machine
	/// through OnMachinePress, the download shows on its download layer, close declines.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class PandaStageUnlockScreen : AbstarctStageUnlockScreen
	{
		public GameObject closeButton;
		public tk2dUIItem playButton;
		public PandaSlotsLobbyStageDownloadLayer stageDownloadLayer;

		private tk2dUIItem closeButtonItem;
		private Player player;
		private string machineName;
		private bool canChangeStage = true;

		/// <summary>
		/// False once the player closed the screen; Reset sets it back.
		/// </summary>
		public override bool CanChangeStage
		{
			get { return canChangeStage; }
		}

		void Awake()
		{
			screen = GetComponent<Screen>();
		}

		void Start()
		{
			closeButtonItem = closeButton.GetComponent<tk2dUIItem>();
			closeButtonItem.OnClick += onClosePressed;
			playButton.OnClick += onPlayPressed;
		}

		public override void Construct(string stageName, Player player, Action onCloseCallback)
		{
			this.machineName = stageName;
			this.player = player;
			this.onCloseCallback = onCloseCallback;
		}

		void onClosePressed()
		{
			canChangeStage = false;
			CloseScreen();
		}

		/// <summary>
		/// The play button stays off until Reset, so a running download is not asked for again.
		/// </summary>
		void onPlayPressed()
		{
			playButton.enabled = false;
			if (OnMachinePress != null)
			{
				OnMachinePress(machineName, player);
			}
		}

		public override void CloseScreen()
		{
			screen.Close(() =>
			{
				if (onCloseCallback != null)
				{
					onCloseCallback();
				}
			});
		}

		public override void onStageDownloadStarted(string stageName)
		{
			if (stageName == machineName && stageDownloadLayer != null)
			{
				stageDownloadLayer.StartDownloadSequence();
			}
		}

		public override void setStageDownloadProgress(string stageName, float progress)
		{
			if (stageName == machineName && stageDownloadLayer != null)
			{
				stageDownloadLayer.SetProgress(progress);
			}
		}

		public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadResultString)
		{
			if (stageName != machineName)
			{
				return;
			}
			if (stageDownloadLayer != null)
			{
				stageDownloadLayer.FinishDownloadSequence();
			}
			Reset();
		}

		public override void Reset()
		{
			canChangeStage = true;
			playButton.enabled = true;
			if (closeButtonItem != null)
			{
				closeButtonItem.enabled = true;
			}
		}

		public override void disablePlayButton()
		{
			playButton.gameObject.SetActive(false);
		}
	}
}
