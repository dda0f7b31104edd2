/*
 * Unlock screen for one slot machine stage, tying a play button, a close button and a machine
 * button to the stage download flow. Construct must run before Start, because Start picks the
 * theme sprite by machineName. Pressing play disables the button and hands off to OnMachinePress.
 * Download callbacks go to the machine button, with a failure popup shown first, and Reset
 * re-enables the buttons. Closing clears CanChangeStage and closes the Screen, which then calls
 * the stored callback.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class CleopatraSlotsStageUnlockScreen : AbstarctStageUnlockScreen 
	{
		public GameObject popup;

		public GameObject closeButton;

		public GameObject playNowButton;

		public Sprite playButtonDisabled;

		public Sprite playButtonEnabled;

		public tk2dSprite themeSprite;

		public tk2dSpriteCollectionData themeCollection;

		public GameObject downloadFailedPopupPrefab;

		public CleopatraSlotsLobbyMachineButton cleopatraSlotsLobbyMachineButton;

		private Player player;
		private string machineName;

		/// <summary>
		/// Cleared when the player closes the screen, set again by Reset.
		/// </summary>
		private bool m_canChangeStage = true;
		public override bool CanChangeStage{get { return m_canChangeStage; } }
		private bool animationCompleted;

		private GoTween bonusAmountTween;

		private tk2dUIItem closeButtonTk2d;
		private tk2dUIItem playNowButtonTk2d;

		private SpriteRenderer closeButtonSprite;
		private SpriteRenderer playNowButtonSprite;

		void Start()
		{
			closeButtonTk2d = closeButton.GetComponent<tk2dUIItem>();
			closeButtonSprite = closeButton.GetComponent<SpriteRenderer>();
			
			playNowButtonTk2d = playNowButton.GetComponent<tk2dUIItem>();
			playNowButtonSprite = playNowButton.GetComponent<SpriteRenderer>();
			playNowButtonSprite.sprite = playButtonEnabled;
			
			playNowButtonTk2d.OnClick += onMachinePressed;

			themeSprite.Collection = themeCollection;
			// Example: stage "nile" looks up the sprite named "nile_theme" in the theme
			// collection.
			int spriteId = themeSprite.GetSpriteIdByName(machineName + "_theme");
			themeSprite.SetSprite(spriteId);

			// CloseScreen uses this Screen, so closing before Start has run has nothing to close.
			screen = GetComponent<Screen>();

			closeButtonTk2d.OnClick += onCloseScreenPressed;
		}

		public void onCloseScreenPressed()
		{
			m_canChangeStage = false;
			CloseScreen();
		}

		public override void CloseScreen()
		{
			screen.Close(()=>{ onCloseCallback();});
		}

		public override void Construct(string stageName, Player player, System.Action onCloseCallback)
		{
			this.machineName = stageName;
			cleopatraSlotsLobbyMachineButton.machineName = machineName;
			this.player = player;
			this.onCloseCallback = onCloseCallback;
		}

		private void onMachinePressed()
		{
			playNowButtonTk2d.enabled = false;
			playNowButtonSprite.sprite = playButtonDisabled;
			OnMachinePress(machineName, player);
		}

		public override void onStageDownloadCompleted (string stageName, bool downloadSucceeded, string downloadResultString)
		{
			// Notifications for any other stage are ignored.
			if(stageName != machineName)
			{
				return;
			}

			if(!downloadSucceeded)
			{
				// On failure the machine button is told only after the popup closes, while Reset
				// below runs right away.
				ShowDownloadFailedPopup(() =>
				{
					cleopatraSlotsLobbyMachineButton.onStageDownloadCompleted(downloadSucceeded, downloadResultString);
				});
			}
			else
			{
				// Reset, called next, sets the close button enabled again.
				closeButtonTk2d.enabled = false;
				cleopatraSlotsLobbyMachineButton.onStageDownloadCompleted(downloadSucceeded, downloadResultString);
			}
			
			Reset();
		}
		
		/// <summary>
		/// Forwarded regardless of the stage name passed in.
		/// </summary>
		public override void onStageDownloadStarted (string machineName)
		{
			cleopatraSlotsLobbyMachineButton.onStageDownloadStarted();
		}
		
		/// <summary>
		/// Also forwarded for any stage name.
		/// </summary>
		public override void setStageDownloadProgress (string stageName, float progress)
		{
			cleopatraSlotsLobbyMachineButton.setStageDownloadProgress(progress);
		}

		public override void Reset()
		{
			m_canChangeStage = true;
			playNowButtonSprite.sprite = playButtonEnabled;
			playNowButtonTk2d.enabled = true;
			closeButtonTk2d.enabled = true;
		}
		
		private void ShowDownloadFailedPopup(System.Action onClose)
		{
			GameObject downloadFailedPopup = Instantiate(downloadFailedPopupPrefab) as GameObject;
			// Parented under this screen and moved to local z -10, keeping its x and y.
			downloadFailedPopup.transform.parent = transform;

			Vector3 pos = downloadFailedPopup.transform.localPosition;
			pos.z = -10;
			downloadFailedPopup.transform.localPosition = pos;

			// Any component implementing IDownloadFailedPopup works here, such as the tween-based
			// or animator-based popup.
			IDownloadFailedPopup downloadFailedPopupComponent = (IDownloadFailedPopup)downloadFailedPopup.GetComponent(typeof(IDownloadFailedPopup));

			downloadFailedPopupComponent.Show(()=>
		    {
				onClose();
			});
		}

		/// <summary>
		/// Hides the whole play button object instead of just disabling its clicks.
		/// </summary>
		public override void disablePlayButton()
		{
			playNowButton.SetActive(false);
		}
	}
}
