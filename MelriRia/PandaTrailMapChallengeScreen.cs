using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen of a trail node's challenge: its title, what it asks, the player's progress
	/// toward its targets (stars), and the main button. The main button plays the challenge's
	/// machine (onMainButtonClick), or, once all three targets are reached, goes on to the next
	/// challenge (onNextChallengeClick). The machine's download shows on the screen while it runs.
	/// The machine's banner (an ITrailMachineLockComponent) locks play when the challenge is done
	/// but the machine is not open to the player, and the challenge's leaderboard shows the
	/// player's place among friends; a player not on Facebook may connect from it
	/// (onFacebookConnected runs after).
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class PandaTrailMapChallengeScreen : MonoBehaviour
	{
		public TMPro.TextMeshPro titleText;
		public TMPro.TextMeshPro infoText;
		public TMPro.TextMeshPro progressText;
		public TMPro.TextMeshPro levelText;
		public TMPro.TextMeshPro balanceText;
		public GameObject[] stars = new GameObject[0];
		public GameObject balanceTierObject;

		public tk2dUIItem mainButton;
		public GameObject playLabel;
		public GameObject nextChallengeLabel;
		public tk2dUIItem closeButton;
		public PandaSlotsLobbyStageDownloadLayer downloadLayer;
		public GameObject machineComponentObject;
		public PandaTrailLeaderBoard leaderBoard;

		public Action onMainButtonClick;
		public Action onScreenClose;
		public Action onNextChallengeClick;

		private PandaTrailChallengesData challengeData;
		private ITrailMachineLockComponent machineComponent;
		private bool isDownloading;
		private bool isCompleted;
		private bool isClosing;

		/// <summary>
		/// The stage tag the machine's download runs under: the machine name with "trail".
		/// </summary>
		string downloadStageName
		{
			get { return challengeData == null ? null : challengeData.machine + "trail"; }
		}

		void Awake()
		{
			if (machineComponentObject != null)
			{
				machineComponent = machineComponentObject.GetComponent(typeof(ITrailMachineLockComponent)) as ITrailMachineLockComponent;
			}
		}

		void Start()
		{
			mainButton.OnClick += onMainButton;
			if (closeButton != null)
			{
				closeButton.OnClick += () => close(onScreenClose);
			}
		}

		/// <summary>
		/// Comes before setupScreenFromChallengeDetails: the machine's lock depends on the player's level.
		/// </summary>
		public void setupPlayerDetails(int level, long balance, bool hasBalanceTier)
		{
			if (machineComponent != null)
			{
				machineComponent.setPlayerDetails(level, balance, hasBalanceTier);
			}
			if (levelText != null)
			{
				levelText.text = level.ToString();
			}
			if (balanceText != null)
			{
				balanceText.text = Tools.getNumericFormatString(balance);
			}
			if (balanceTierObject != null)
			{
				balanceTierObject.SetActive(hasBalanceTier);
			}
		}

		/// <summary>
		/// A download of the machine that runs already when the screen opens.
		/// </summary>
		public void setDownloadLayer(StageDownloadInformation downloadInformation)
		{
			if (downloadInformation.isDownloading)
			{
				isDownloading = true;
				if (downloadLayer != null)
				{
					downloadLayer.StartDownloadSequence();
					downloadLayer.SetProgress(downloadInformation.downloadProgress);
				}
			}
		}

		public void setupScreenFromChallengeDetails(PandaTrailChallengesData challengeData, Player player, Action onFacebookConnected)
		{
			this.challengeData = challengeData;

			if (titleText != null)
			{
				titleText.text = challengeData.title;
			}
			if (infoText != null)
			{
				infoText.text = challengeData.info;
			}

			int accumulated = challengeData.dataPack.accumulated;
			int reachedTargets = 0;
			foreach (PandaTrailChallengesData.TargetReward target in challengeData.rewardPerTarget)
			{
				if (accumulated >= target.target)
				{
					reachedTargets++;
				}
			}
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].SetActive(i < reachedTargets);
			}
			isCompleted = challengeData.rewardPerTarget.Length > 0 && reachedTargets == challengeData.rewardPerTarget.Length;

			if (progressText != null && challengeData.rewardPerTarget.Length > 0)
			{
				// Progress is shown toward the next target not reached, or the last one.
				int nextTarget = challengeData.rewardPerTarget[Mathf.Min(reachedTargets, challengeData.rewardPerTarget.Length - 1)].target;
				progressText.text = Tools.getNumericFormatString(accumulated) + "/" + Tools.getNumericFormatString(nextTarget);
			}
			if (playLabel != null)
			{
				playLabel.SetActive(!isCompleted);
			}
			if (nextChallengeLabel != null)
			{
				nextChallengeLabel.SetActive(isCompleted);
			}
			if (machineComponent != null)
			{
				machineComponent.setMachineComponent(challengeData);
			}
			if (leaderBoard != null)
			{
				leaderBoard.setupLeaderBoard(challengeData, player, onFacebookConnected);
			}
		}

		/// <summary>
		/// Ignored while the machine downloads (the lobby opens it when the download ends) or while
		/// the machine is locked.
		/// </summary>
		void onMainButton()
		{
			if (isCompleted)
			{
				close(onNextChallengeClick);
			}
			else if (!isDownloading && onMainButtonClick != null && (machineComponent == null || !machineComponent.getShouldDisablePlay()))
			{
				onMainButtonClick();
			}
		}

		public void onStageDownloadStarted(string stageName)
		{
			if (stageName != downloadStageName)
			{
				return;
			}
			isDownloading = true;
			if (downloadLayer != null)
			{
				downloadLayer.StartDownloadSequence();
			}
		}

		public void onDownloadProgressChange(string stageName, float progress)
		{
			if (stageName == downloadStageName && downloadLayer != null)
			{
				downloadLayer.SetProgress(progress);
			}
		}

		public void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
		{
			if (stageName != downloadStageName)
			{
				return;
			}
			isDownloading = false;
			if (downloadLayer != null)
			{
				downloadLayer.FinishDownloadSequence();
			}
		}

		void close(Action after)
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			GetComponent<Screen>().Close(() =>
			{
				if (after != null)
				{
					after();
				}
			});
		}
	}
}
