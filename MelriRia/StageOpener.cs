using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Opens a stage for its owner (a lobby, an unlock screen, a promotion): a request first brings
	/// the stage's asset bundles through AssetBundleManager, reporting the download start, progress
	/// and result through the owner's callbacks, and then asks the owner (through openStage) to
	/// enter the stage if shouldOpenStageAfterDownload agrees. The owner enters it with
	/// openStage(stageName), which replaces the current stage.
	///
	/// AssetBundleManager reports every stage's download to every opener, so the owners filter by
	/// stage name; openStage receives the caller of the request that asked for that stage, or null
	/// when this opener did not ask for it.
	/// </summary>
	public class StageOpener
	{
		private Action<string, bool, string> m_OnDownloadCompleted;
		private Action<string> m_OnStageDownloadStarted;
		private Action<string, float> m_OnDownloadProgressChange;
		private Action<string, object> m_OpenStage;
		private Func<AssetBundleManager.DownloadCompletionInfo, bool> m_ShouldOpenStageAfterDownload;

		/// <summary>
		/// The caller of the open request of each stage this opener asked for.
		/// </summary>
		private Dictionary<string, object> m_RequestCallers = new Dictionary<string, object>();

		private bool m_IsSubscribed = false;

		public StageOpener(Action<string, bool, string> onDownloadCompleted,
		                   Action<string> onStageDownloadStarted,
		                   Action<string, float> onDownloadProgressChange,
		                   Action<string, object> openStage,
		                   Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenStageAfterDownload)
		{
			m_OnDownloadCompleted = onDownloadCompleted;
			m_OnStageDownloadStarted = onStageDownloadStarted;
			m_OnDownloadProgressChange = onDownloadProgressChange;
			m_OpenStage = openStage;
			m_ShouldOpenStageAfterDownload = shouldOpenStageAfterDownload;

			AssetBundleManager manager = AssetBundleManager.instance;
			if (manager != null)
			{
				manager.onDownloadProgressChange += onBundleDownloadProgressChange;
				manager.onDownloadCompleted += onBundleDownloadCompleted;
				m_IsSubscribed = true;
			}
		}

		/// <summary>
		/// Brings the stage's asset bundles and then offers to open it. A stage whose bundles are
		/// already loading is not asked for again: its running download answers this request too.
		/// </summary>
		public void startOpenStageRequest(string stageName, Player player, object caller = null)
		{
			StageRequirements requirements = GameConfig.data.getStageRequirements(stageName);
			if (requirements == null)
			{
				LogManager.sharedManager.LogError("StageOpener: no stage requirements for stage " + stageName);
				return;
			}

			m_RequestCallers[stageName] = caller;

			AssetBundleManager manager = AssetBundleManager.instance;
			if (player != null)
			{
				manager.SetPlayer(player);
			}

			if (manager.isStageCurrentlyLoading(requirements))
			{
				return;
			}

			// Only a real download is announced; bundles kept on the device load without it.
			if (manager.needToDownloadStage(requirements))
			{
				if (m_OnStageDownloadStarted != null)
				{
					m_OnStageDownloadStarted(stageName);
				}
			}

			manager.DownloadAssetBundlesForStage(requirements);
		}

		/// <summary>
		/// Replaces the current stage with the given one.
		/// </summary>
		public void openStage(string stageName)
		{
			m_RequestCallers.Remove(stageName);
			AppEnvironment.instance.ReplaceStageAsync(stageName, StageOpenTriggerType.OpenedFromAnotherStage, null);
		}

		/// <summary>
		/// Stops the download reports; the owner calls it when it goes away.
		/// </summary>
		public void Unsubscribe()
		{
			if (m_IsSubscribed && !AssetBundleManager.wasDestroyed)
			{
				AssetBundleManager.instance.onDownloadProgressChange -= onBundleDownloadProgressChange;
				AssetBundleManager.instance.onDownloadCompleted -= onBundleDownloadCompleted;
			}
			m_IsSubscribed = false;
		}

		private void onBundleDownloadProgressChange(string stageName, float progress)
		{
			if (m_OnDownloadProgressChange != null)
			{
				m_OnDownloadProgressChange(stageName, progress);
			}
		}

		private void onBundleDownloadCompleted(string stageName, AssetBundleManager.DownloadCompletionInfo info)
		{
			bool succeeded = info.result == AssetBundleManager.DownloadCompletionResult.DownloadSucceeded;

			if (m_OnDownloadCompleted != null)
			{
				m_OnDownloadCompleted(stageName, succeeded, info.result.ToString());
			}

			object caller = null;
			if (m_RequestCallers.ContainsKey(stageName))
			{
				caller = m_RequestCallers[stageName];
				m_RequestCallers.Remove(stageName);
			}

			if (succeeded && m_OpenStage != null && (m_ShouldOpenStageAfterDownload == null || m_ShouldOpenStageAfterDownload(info)))
			{
				m_OpenStage(stageName, caller);
			}
		}
	}
}
