/*
 * Base class for a minimized screen that downloads and opens a stage. Construct wires the
 * subclass's download hooks and openStage into a StageOpener. startOpenStageRequest begins a
 * request. openStage then either hands the stage to the onWillChangeStage callback or calls
 * ChangeStage itself. Construct must run before startOpenStageRequest or ChangeStage, because both
 * use the stageOpener it creates.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public abstract class SmallStageUnlock : AbstractMinimizedScreen, IStageUnlock
	{
		public const string PREFAB_NAME = "SmallStageUnlock";

		private System.Action<string, IStageUnlock> onWillChangeStage;
		private StageOpener stageOpener;
		/// <summary>
		/// Only ChangeStage sets this and only Reset clears it. While it is set, openStage ignores
		/// further requests, so one unlock cannot enter a stage twice.
		/// </summary>
		private bool m_AlreadyEnteredStage = false;

		protected Player player;
		private GameObject m_MachineUnlockPopup;

		public abstract void addMachineUnlock(string[] machines);
		protected abstract bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo);

		protected abstract void onStageDownloadStarted(string stageName);
		protected abstract void onDownloadProgressChange(string stageName, float progress);
		protected abstract void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo);

		public virtual void Construct(Player player, System.Action<string, IStageUnlock> _onWillChangeStage)
		{
			this.player = player;
			this.onWillChangeStage = _onWillChangeStage;

			stageOpener = new StageOpener(onDownloadCompleted,
                                          onStageDownloadStarted, 
			                              onDownloadProgressChange, 
			                              openStage, 
			                              shouldOpenStageAfterDownload);
		}

		/// <summary>
		/// StageOpener calls this as its open callback, and caller is not used here. When a
		/// callback was supplied, the change is left to it, and the flag stays unset until
		/// ChangeStage runs.
		/// </summary>
		protected void openStage(string stageName, object caller)
        {
			if(!m_AlreadyEnteredStage)
			{
				if(onWillChangeStage != null)
				{
					onWillChangeStage(stageName, this);
				}
				else
				{
					ChangeStage(stageName);
				}
			}
		}

		protected void startOpenStageRequest(string stageName)
		{
			stageOpener.startOpenStageRequest(stageName, player, null);
		}

		/// <summary>
		/// The null check covers an object destroyed before Construct ran.
		/// </summary>
		void OnDestroy()
		{
			if(stageOpener != null)
			{
				stageOpener.Unsubscribe();
			}
		}

		public virtual void ChangeStage(string stageName)
		{
		    AdManager.instance.startTransition();
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
			
			stageOpener.openStage(stageName);
			m_AlreadyEnteredStage = true;
		}

		public virtual void Reset()
		{
			m_AlreadyEnteredStage = false;
		}
	}
}
