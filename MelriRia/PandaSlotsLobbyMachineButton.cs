using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A machine's button in the lobby: a press opens the machine (through onMachinePress) unless the
	/// machine is locked or its stage is downloading; the favorite toggle reports through
	/// onMachineFavoritePress; the download layer shows the stage download; a machine with
	/// progressive jackpots shows its rising golden jackpot.
	/// </summary>
	public class PandaSlotsLobbyMachineButton : MonoBehaviour
	{
		private const string MACHINE_SETTINGS_PREFAB_NAME = MachineSettings.PREFAB_NAME;

		/// <summary>
		/// The stage name of the machine, as named in the game configuration.
		/// </summary>
		public string machineName;

		public tk2dUIItem button;

		public tk2dUIItem favoriteButton;

		/// <summary>
		/// Shown while the machine is a favorite.
		/// </summary>
		public GameObject favoriteIndication;

		public PandaSlotsLobbyStageDownloadLayer stageDownloadLayer;

		public PandaSlotsLobbyMachineLockLayer machineLockLayer;

		/// <summary>
		/// The text that tells what unlocks the machine (a level or a balance).
		/// </summary>
		public GameObject lockTextObject;

		public bool hasProgressiveJackpots;

		public GameObject goldenJackpotTextObject;

		/// <summary>
		/// The badge the lobby puts on a machine whose stage must be downloaded first.
		/// </summary>
		[NonSerialized]
		public GameObject downloadIndication;

		/// <summary>
		/// Time gathered towards the next rise of the golden jackpot (PandaLobby counts it).
		/// </summary>
		[NonSerialized]
		public float progJackpotTickCounter = 0f;

		public Action<string> onMachinePress;

		public Action<string, Lobby.eFavoriteMachineAction> onMachineFavoritePress;

		/// <summary>
		/// The resource request tag of the lobby the button is in.
		/// </summary>
		public string RequestTag { get; set; }

		public bool isDownloading { get; private set; }

		private bool isLocked;
		private bool isFavoriteMachine;
		private MachineSettings machineSettings;

		public bool IsFavoriteMachine
		{
			get { return isFavoriteMachine; }
			set
			{
				isFavoriteMachine = value;
				if (favoriteIndication != null)
				{
					favoriteIndication.SetActive(value);
				}
			}
		}

		void Awake()
		{
			if (button == null)
			{
				button = GetComponent<tk2dUIItem>();
			}
			button.OnClick += onButtonClick;

			if (favoriteButton != null)
			{
				favoriteButton.OnClick += onFavoriteClick;
			}
		}

		void OnDestroy()
		{
			if (button != null)
			{
				button.OnClick -= onButtonClick;
			}
			if (favoriteButton != null)
			{
				favoriteButton.OnClick -= onFavoriteClick;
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
			if (machineLockLayer != null)
			{
				machineLockLayer.gameObject.SetActive(isLocked);
			}
			if (lockTextObject != null)
			{
				lockTextObject.SetActive(isLocked);
			}
		}

		public void setButtonStatus(bool enabled)
		{
			button.enabled = enabled;
			if (favoriteButton != null)
			{
				favoriteButton.enabled = enabled;
			}
		}

		/// <summary>
		/// The machine's settings from its stage resources, or null when they are not loaded.
		/// </summary>
		public MachineSettings getMachineSettings()
		{
			if (machineSettings == null)
			{
				GameObject settingsObject = ResourceManager.sharedManager.LoadPrefab(MACHINE_SETTINGS_PREFAB_NAME, machineName);
				if (settingsObject != null)
				{
					machineSettings = settingsObject.GetComponent<MachineSettings>();
				}
			}
			return machineSettings;
		}

		public void onGoldenJackpotChanged(long jackpot)
		{
			if (goldenJackpotTextObject != null)
			{
				ITextComponent text = (ITextComponent)goldenJackpotTextObject.GetComponent(typeof(ITextComponent));
				if (text != null)
				{
					text.text = Tools.getNumericFormatString(jackpot);
				}
			}
		}

		/// <summary>
		/// Shows a download that is already running (e.g. for a button built after it started).
		/// </summary>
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
			stageDownloadLayer.StartDownloadSequence();
		}

		public void setStageDownloadProgress(float progress)
		{
			stageDownloadLayer.SetProgress(progress);
		}

		/// <summary>
		/// After a good download the machine needs no download badge any more; after a failed one
		/// the badge shows again.
		/// </summary>
		public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
		{
			isDownloading = false;
			stageDownloadLayer.FinishDownloadSequence();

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

		private void onFavoriteClick()
		{
			IsFavoriteMachine = !IsFavoriteMachine;

			if (onMachineFavoritePress != null)
			{
				onMachineFavoritePress(machineName, IsFavoriteMachine ? Lobby.eFavoriteMachineAction.AddedMachineToFavorites : Lobby.eFavoriteMachineAction.RemovedMachineFromFavorites);
			}
		}
	}
}
