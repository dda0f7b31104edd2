/*
 * An inbox action that opens a machine stage, first downloading its asset bundle when it is
 * missing, and mirrors download progress onto a progress display. A StageOpener is built around
 * this class's callbacks. PreClaim starts a download only when the bundle is needed and otherwise
 * answers the claim with false at once, while ApplyAction requests the stage and sets the flag
 * that opens it once the download finishes. Download state and progress are cached in fields so a
 * display registered later starts out in the current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
    public class OpenMachineInboxAction : IInboxAction {
        public const string TYPE = "open_machine";

        public event Action onStageOpen;

        private string m_Machine;
        private Player m_Player;
        private ProgressInboxMessageDisplay m_Display;

        private bool m_IsDownloading;
        private float m_LastDownloadProgress;
        
        private StageOpener m_StageOpener;
        private bool inboxVisible;

        public OpenMachineInboxAction(JSONObject inboxAction, Player player) {
            m_Player = player;
            
            m_StageOpener = new StageOpener(
                onDownloadCompleted,
                onStageDownloadStarted,
                onDownloadProgressChange,
                openStage,
                shouldOpenStageAfterDownload);
            
            string[] machines;
            inboxAction.GetStringArraySafe(out machines, "machines");
            // Only the first entry of "machines" is used, and an empty array throws
            // IndexOutOfRangeException here.
            m_Machine = machines[0];
        }

        private RaceStageData raceStageData;
        public void setRaceData(RaceStageData raceData){
            raceStageData = raceData;
        }

        private Action<bool> m_ClaimAction;
        public void PreClaim(Action<bool> claim) {
            inboxVisible = true;
            
            // A repeated claim during a download returns without calling its callback, so the
            // callback stored earlier is the one that completion answers.
            if (m_IsDownloading) {
                return;
            }
            m_ClaimAction = claim;
            
            // A download started from here leaves m_ShouldEnterAfterDownload unset, so the stage
            // opens after the download only if ApplyAction also ran.
            if (AssetBundleManager.instance.needToDownloadAssetBundle(m_Machine)) {
                

                if (onStageOpen != null) {
                    onStageOpen();
                }

                m_StageOpener.startOpenStageRequest(m_Machine, m_Player, this);
            } else {
                m_ClaimAction(false);
            }
        }
        
        public event Action<CoinPackData, string, string, Vector3> onPurchase;
        public event Action<long, Vector3> OnAddBalance;
        public event Action<long, Vector3> OnAddPremiumBalance;
        public event Action OnOpenStore;
        public event Action OnOpenPremiumStore;
        public event Action<int, int, System.Collections.Generic.List<string>> OnFreeSpinsAdd;
        public event Action<System.Collections.Generic.List<string>, FBGiftsService.GIFT_TYPE> OnSendGift;

        private bool m_ShouldEnterAfterDownload;
        public bool CanBeDeleted() {
            return true;
        }

        public void ApplyAction() {
            // Ignored while a download is running, so a request during a download neither restarts
            // it nor sets the open-after-download flag.
            if (!m_IsDownloading) {
                m_ShouldEnterAfterDownload = true;

                if (onStageOpen != null) {
                    onStageOpen();
                }

                m_StageOpener.startOpenStageRequest(m_Machine, m_Player, this);
            }
        }

        public void RegisterMessageDisplay(InboxMessageDisplay messageDisplay) {
            m_Display = messageDisplay as ProgressInboxMessageDisplay;

            // The as-cast gives null for any other display type, and such displays then get no
            // progress updates.
            if (m_Display) {
                m_Display.progress = m_LastDownloadProgress;
                m_Display.showProgress = m_IsDownloading;
                m_Display.OnDestroyed = onDisplayDestroyed;
            }
        }

        public InboxActionType type {
            get { return InboxActionType.INBOX_OPEN_MACHINE; }
        }

        private void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo) {
            // The opener reports every stage, so events for other machines are filtered out.
            if (stageName == m_Machine) {
                m_IsDownloading = false;
                if (m_Display) {
                    m_Display.showProgress = false;
                    m_Display.progress = 1.0f;
                    
                    // Completion answers the claim with false only while a display exists and has
                    // not been destroyed since the claim.
                    if (inboxVisible) {
                        m_ClaimAction(false);
                    }
                }
            }
        }

        private void onDisplayDestroyed() {
            inboxVisible = false;
        }
        
        private void onStageDownloadStarted(string stageName) {
            if (stageName == m_Machine) {
                m_IsDownloading = true;
                if (m_Display) {
                    m_Display.showProgress = true;
                    m_Display.progress = 0;
                }
            }
        }

        private void onDownloadProgressChange(string stageName, float progress) {
            if (stageName == m_Machine) {
                if (m_Display) {
                    // Follows m_IsDownloading, so a late progress event after completion does not
                    // bring the bar back.
                    m_Display.showProgress = m_IsDownloading;
                    m_Display.progress = progress;
                }
                // Cached even without a display so RegisterMessageDisplay can restore it.
                m_LastDownloadProgress = progress;
            }
        }

        private void openStage(string stageName, object caller) {
            // Only requests made by this instance for its own machine are opened.
            if (caller == this && stageName == m_Machine) {
                if (raceStageData != null)
                {
                    // Race data, if set, is stored as pending data for the stage before it opens.
                    AppEnvironment.instance.setPendingStageData(stageName, raceStageData);
                }
                
                m_StageOpener.openStage(stageName);
            }
        }

        private bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo) {
            // The download info is ignored; the answer depends only on whether ApplyAction started
            // the request.
            return m_ShouldEnterAfterDownload;
        }

        public void onMessageRemoved() {}
    }
}
