/*
 * Lobby screen driven by the game, showing level and progress, collect and coin store collect
 * states, regular and premium balances and coin animations. It also gives stage download and
 * launch feedback and runs enter and exit sequences. Stage operations are keyed by stage name, and
 * several of them take completion callbacks.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ILobbyGUI
	{
		void setLevelProgress(int level, long progress);
		void setLevel(int level);
		void setCollectState(bool canCollect, string collectTimeString);
		void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakeCoinStoreBonusBefore);
		void disableCoinStoreCollectIndication();
		/// <summary>
		/// Each balance, regular or premium, has three setters: plain, immediate and with a float
		/// duration.
		/// </summary>
		void setBalance(long balance);
		void setBalanceImmediate(long balance);
		void setBalance(long balance, float duration);
		void setPremiumBalance(long balance);
		void setPremiumBalanceImmediate(long balance);
		void setPremiumBalance(long balance, float duration);
		void shootCoinsAnimation();
		void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition);
		void setStageOpenTriggerType(StageOpenTriggerType openTriggerType);
		AssetBundleConfiguration getStageConfiguration(string stageName);
		/// <summary>
		/// Download progress, start, completion with a success flag and result text, and
		/// downloading status are each reported for one stage name.
		/// </summary>
		void setStageDownloadProgress(string stageName, float progress);
		void onStageDownloadStarted(string stageName);
		void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString);
		void runStageLaunchAnimationSequence(string stageName, System.Action onComplete);
		void runStageLockedAnimationSequence(string stageName, System.Action onComplete);
		void setStageDownloadStatus(string stageName, bool isDownloading);
		void SetActiveFacebookConnectIncenative(bool isActive);
		void runStageEnterAnimationSequence(System.Action onCompletion);
		void runStageExitAnimationSequence(System.Action onCompletion);
		void OnShowDailyBonus(string resourceRequestTag, Player player, System.Action<long> onFBConnect, System.Action<long> onDailyBonusWin);
	}
}
