/*
 * Links one machine's unlock screen to a StageOpener that downloads and opens that machine, and
 * filters each callback down to the machine name given in Construct. Construct must run first: it
 * creates the opener with this object's handlers, finds the sibling unlock screen component and
 * wires up its press and minimize events. A press on the matching machine starts the open request,
 * and download progress and completion pass on to the screen. When the opener asks to open the
 * stage, either onWillChangeStage is raised or ChangeStage runs directly. Static helpers read the
 * game configuration and player preferences to list machines and to tell whether one is locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace MelriRia {
public class StageUnlock : MonoBehaviour, IStageUnlock {

	private AbstarctStageUnlockScreen 	stageUnlockScreen;
	private StageOpener 				stageOpener;

	public bool shouldEnterStageAfterDownload = true;

	/// <summary>
	/// Set once the stage has been opened, after which further open requests from the opener are
	/// ignored.
	/// </summary>
	private bool enteredStage = false;
	private string m_MachineName;

	public Action<string, IStageUnlock> onWillChangeStage;
	public Action<bool> onMinimizedValueChanged;

	public void Construct (string stageName, Player player, Action onClose, bool isAutoSpin) {
		this.m_MachineName = stageName;
		stageOpener = new StageOpener(
			onDownloadCompleted,
			onStageDownloadStarted,
			onDownloadProgressChange,
			openStage,
			shouldOpenStageAfterDownload
			);
		stageUnlockScreen = GetComponent(typeof(AbstarctStageUnlockScreen)) as AbstarctStageUnlockScreen;
		stageUnlockScreen.OnMachinePress	+= onMachinePress;
		// Adds the delegate that onMinimizedValueChanged holds at this moment; assigning the field
		// after Construct does not reach the screen.
		stageUnlockScreen.onMinimizedValueChanged += onMinimizedValueChanged;
		stageUnlockScreen.Construct(stageName,player , onClose);
		stageUnlockScreen.IsAutoSpin = isAutoSpin;
	}

	private void onMachinePress (string machine, Player player) {
		if (machine != this.m_MachineName) {
			return;
		}
		stageOpener.startOpenStageRequest(machine, player);
	}

	private bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo) {
		if (this.m_MachineName != downloadInfo.stageName) {
			return false;
		}
		// A local download always opens the stage; a remote one opens it only when
		// shouldEnterStageAfterDownload is true.
		return downloadInfo.localDownload || shouldEnterStageAfterDownload;
	}

	public void ChangeStage (string stageName) {
		if (stageName != this.m_MachineName) {
			return;
		}
		// If the screen refuses the change, nothing happens and enteredStage stays false, so a
		// later openStage call can try again.
		if (stageUnlockScreen.CanChangeStage) {
			stageUnlockScreen.CloseScreen();
			AdManager.instance.startTransition();
			SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
			stageOpener.openStage(stageName);
			enteredStage = true;
		}
	}

	private void openStage(string stageName, System.Object caller) {
		if (stageName != this.m_MachineName) {
			return;
		}
		if (!enteredStage) {
			// A subscriber receives this object and may call ChangeStage itself; with no
			// subscriber the stage changes at once.
			if (onWillChangeStage != null) {
				onWillChangeStage(stageName, this);
			} else {
				ChangeStage(stageName);
			}
		}
	}

	private void onStageDownloadStarted (string stageName) {
		if (stageName != this.m_MachineName) {
			return;
		}
		stageUnlockScreen.onStageDownloadStarted(stageName);
	}

	private void onDownloadProgressChange(string stageName, float progress) {
		if (stageName != this.m_MachineName) {
			return;
		}
		stageUnlockScreen.setStageDownloadProgress(stageName, progress);
	}

	private void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo) {
		if (stageName != this.m_MachineName) {
			return;
		}
		stageUnlockScreen.onStageDownloadCompleted(stageName, downloadSucceeded, downloadInfo);
	}

	public static List<string> getNewMachinesUnlockedForPlayer (Player player)
	{
		var machinesReadyToUnlock = new List<string>();
		var stagesRequirements = GameConfig.data.STAGES_REQUIREMENTS;
		foreach (var stageRequrement in stagesRequirements) {
			AssetBundleConfiguration config = GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.Find(
				c=>c.name == stageRequrement.stageName);
			// A machine counts as newly unlocked only at exactly its required level, above level
			// 1, with enough balance, a Machine bundle type and still locked; a stage that
			// requires level 5 is listed at level 5 but not at level 6.
			if ((player.getBalance() >= (stageRequrement.requiredBalance)) && (player.getLevel() == (stageRequrement.requiredLevel)) && (stageRequrement.requiredLevel > 1) && (config.assetBundleType == AssetBundleType.Machine) && isStageLocked(stageRequrement , player)) {
				machinesReadyToUnlock.Add(stageRequrement.stageName);
			}
		}
		return machinesReadyToUnlock;
	}


	public static List<string> getAllMachinesList ()
	{
		
		var allMachines = new List<string>();
		// Sorts a copy so the shared configuration keeps its order, and the result lists machines
		// by required level, lowest first.
		var stagesRequirements = new List<StageRequirements>(GameConfig.data.STAGES_REQUIREMENTS);
		stagesRequirements.Sort((x,y) => x.requiredLevel - y.requiredLevel);
		foreach (var stageRequrement in stagesRequirements) {
			AssetBundleConfiguration config = GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.Find(
				c=>c.name == stageRequrement.stageName);
			if (config.assetBundleType == AssetBundleType.Machine) {
				allMachines.Add(stageRequrement.stageName);
			}
		}
		return allMachines;

	}

    public static void setStageUnlockedToPlayerPreferences (string stageName) {
        // Writes the same key and value that isStageLocked checks.
        PlayerPreferencesWriter.SetString(Lobby.STAGE_UNLOCKED_STRING + stageName, "yes");
    }

	public static bool isStageLocked(StageRequirements requirements, Player player) {
		String yes = "yes";
		String STAGE_UNLOCKED_STRING = Lobby.STAGE_UNLOCKED_STRING;
		// A stored "yes" unlocks the stage; any other stored value, or no key at all, falls back
		// to the lobby's open-stage record.
		if (PlayerPreferencesWriter.HasKey(STAGE_UNLOCKED_STRING + requirements.stageName)) {
			String value = PlayerPreferencesWriter.GetString(STAGE_UNLOCKED_STRING + requirements.stageName);
			if (value.Equals(yes)) {
				return false;
			}
		}
		return !LobbyPersistentData.instance.IsStageOpen(requirements.stageName);
	}

	public void Reset () {
		stageUnlockScreen.Reset();
	}

	public void disablePlayButton() {
		stageUnlockScreen.disablePlayButton();
	}

	private void OnDestroy () {
		// Releases the opener's subscriptions when this object is destroyed; stageOpener only
		// exists once Construct has run.
		stageOpener.Unsubscribe();
	}
}
}
