/*
 * Base MonoBehaviour for lobby screens that gives every ILobbyGUI member a default, so a concrete
 * lobby overrides only what it uses. The defaults fall into three kinds: many members throw
 * NotImplementedException and must be overridden by any lobby that can receive those calls; many
 * are empty no-ops; and a few do real work (getStageConfiguration reads GameConfig.data,
 * displayPurchaseSuccessfulMessage calls its onClose at once, ShouldEnterStageAfterDownload
 * returns true, getLockedString builds the unlock text). The public Action fields are hooks for
 * outside code to assign, and nothing in this base class invokes them.
 */
namespace MelriRia
{
    using UnityEngine;
    using System.Collections.Generic;
    using System;

    public abstract class AbstractLobbyGUI : MonoBehaviour, ILobbyGUI
    {
        /// <summary>
        /// These are plain public delegate fields rather than events, so any holder can assign or
        /// invoke them; each stays null until assigned, so whoever invokes one has to null-check it
        /// first.
        /// </summary>
        public Action<string> OnMachinePress;
        public Action<string> OnMachineFavoritePress;
        public Action OnOpenStore;
        public Action OnOpenPremiumStore;
        public Action OnCollectPress;
        public Action OnSettingsPress;
        public Action OnContactUsPress;
        public Action OnMoreGamesPress;
        public Action OnFacebookPress;
        public Action<string> OnChapterReplace;
        public Action OnCompetitionInfoPress;
        public Action OnFanPageClick;

        /// <summary>
        /// The display name of the lobby for this AbstractLobbyGUI.
        /// This is useful for sites with multiple lobbies.
        /// </summary>
        public string LobbyTag { get; set; }

        /// <summary>
        /// The default does nothing and returns false; only an override changes the result.
        /// </summary>
        public virtual bool OnBackButtonPress()
        {
            return false;
        }

        public virtual void showBonusCollectIndiciation(string requestTag)
        {
            // do nothing by default
        }

        public virtual void destroyBonusCollectIndiciation()
        {
            // do nothing by default
        }

        /// <summary>
        /// Plain auto-property with no side effects; setting it does not redraw any tab.
        /// </summary>
        public eTabType CurrentTabType { get; set; }

        /// <summary>
        /// Throws NotImplementedException unless overridden, so a lobby that can receive level
        /// updates must supply its own version, because the base gives no fallback.
        /// </summary>
        public virtual void setLevelProgress(int level, long progress)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setLevel(int level)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setCollectState(bool canCollect, string collectTimeString)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakeCoinStoreBonusBefore)
        {
            throw new System.NotImplementedException();
        }

        public virtual void disableCoinStoreCollectIndication()
        {
            throw new System.NotImplementedException();
        }


        /// <summary>
        /// All three coin balance setters throw, while the premium balance setters below are empty,
        /// so a lobby without premium currency can ignore the premium calls but not the coin ones.
        /// </summary>
        public virtual void setBalance(long balance)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setBalanceImmediate(long balance)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setBalance(long balance, float duration)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setPremiumBalance(long balance)
        { }

        public virtual void setPremiumBalanceImmediate(long balance)
        { }

        public virtual void setPremiumBalance(long balance, float duration)
        { }


        /// <summary>
        /// Throws unless overridden; callers that place effects at the collect button need a lobby
        /// that implements it.
        /// </summary>
        public virtual Vector3 getCollectButtonPosition()
        {
            throw new System.NotImplementedException();
        }

        public virtual void shootCoinsAnimation()
        {
            throw new System.NotImplementedException();
        }

        public virtual void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
        {
            throw new System.NotImplementedException();
        }

        public virtual void shootPremiumCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The default shows nothing and ignores amount, but still runs onClose synchronously, so
        /// the caller's continuation proceeds as if a message had been closed.
        /// </summary>
        public virtual void displayPurchaseSuccessfulMessage(long amount, Action onClose)
        {
            // simply call the onClose by default if this function is not overridden
            if (onClose != null)
            {
                onClose();
            }
        }

        public virtual void setStageOpenTriggerType(StageOpenTriggerType openTriggerType)
        {
            // do nothing by default
        }

        public virtual void setStageLockState(string stageName, bool isLocked)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Unlike most members here, the default reads the stage configuration from GameConfig.data
        /// instead of GUI state; an override can substitute its own source.
        /// </summary>
        public virtual AssetBundleConfiguration getStageConfiguration(string stageName)
        {
			return GameConfig.data.getStageConfiguration(stageName);
        }

        public virtual void setStagesRequirements(List<StageRequirements> listOfRequirements)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setStageDownloadProgress(string stageName, float progress)
        {
            throw new System.NotImplementedException();
        }

        public virtual void onStageDownloadStarted(string stageName)
        {
            throw new System.NotImplementedException();
        }

        public virtual void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Both animation sequences throw rather than completing, so onComplete is reached only
        /// through an override.
        /// </summary>
        public virtual void runStageLaunchAnimationSequence(string stageName, System.Action onComplete)
        {
            throw new System.NotImplementedException();
        }

        public virtual void runStageLockedAnimationSequence(string stageName, System.Action onComplete)
        {
            throw new System.NotImplementedException();
        }

        public virtual void SetUIStatus(bool enabled)
        {
            throw new System.NotImplementedException();
        }

        public virtual void setStageDownloadStatus(string stageName, bool isDownloading)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Logs a warning on every call instead of throwing, so callers keep running on lobbies
        /// that skip this feature.
        /// </summary>
        public virtual void SetActiveFacebookConnectIncenative(bool isActive)
        {
            // optional
            LogManager.sharedManager.LogWarnning("LobbyGUI does not implement SetActiveFacebookConnectIncenative");
        }

        public virtual void setStagesButtonEnabledStatus(bool isEnabled)
        {
            // optional
        }

        /// <summary>
        /// The default bodies never invoke onCompletion, so a caller that waits for it to continue
        /// will not continue unless the lobby overrides these.
        /// </summary>
        public virtual void runStageEnterAnimationSequence(System.Action onCompletion)
        {
            // optional
        }

        public virtual void runStageExitAnimationSequence(System.Action onCompletion)
        {
            // optional
        }

        /// <summary>
        /// The default returns true, so a lobby that does not override this enters the stage
        /// straight after download.
        /// </summary>
        public virtual bool ShouldEnterStageAfterDownload(string stage)
        {
            /*
             * Allows the GUI to display information before the player wants to auto enter a game after download.
             * In many cases the game may want to provide the player with information on how to play 
             * the game (if the rules are complicated).
             * 
             * Return false to open the stage info page instead of entering the stage directly
             */
            return true;
        }

        /// <summary>
        /// The empty default also never invokes onComplete.
        /// </summary>
        public virtual void setFeaturedMachineByName(string machineName, System.Action onComplete)
        { }

        /// <summary>
        /// The competition members default to no-ops, so lobbies without competitions need no code
        /// for them.
        /// </summary>
        public virtual void setCompetitionMachinesByName(string[] machineName)
        { }

        public virtual void clearCompetitionIndications()
        { }
        public virtual void setCompetitionTimeLeft(string formattedTime)
        { }
        public virtual void setCompetitionNoConnectionState()
        { }
        public virtual void setCompetitionOverState()
        { }
        public virtual void setCompetitionActive(bool active)
        { }

        public virtual void SetGoldJackpotText(long goldJackpot)
        { }

        /**
        * Returns a formatted description of the requirements to unlock an item
        **/
        protected virtual string getLockedString(int requiredLevel, long requiredBalance)
        {
            // Each part starts empty and is filled only when its requirement is above zero, so a
            // zero or negative value drops that part from the text.
            string levelRequiredString = string.Empty;
            string balanceRequiredString = string.Empty;
            string spacerString = string.Empty;

            string noticeString = LocalizationManager.sharedManager.GetTextValue("REQUIRED TO PLAY");

            //set the required level
            if (requiredLevel > 0)
            {
                // Only the level wording and the notice go through LocalizationManager; the
                // balance text and the " AND " connector are fixed strings.
                levelRequiredString = string.Format(LocalizationManager.sharedManager.GetTextValue("LEVEL {0}"), requiredLevel);
            }

            //set the required balance
            if (requiredBalance > 0)
            {
                balanceRequiredString = string.Format("BALANCE {0}", requiredBalance);
            }

            //set up the balance/level connector
            if (requiredLevel > 0 && requiredBalance > 0)
            {
                spacerString = " AND ";
            }

            // For example, level 5 and balance 1000 give "<LEVEL 5 text> AND BALANCE 1000"
            // followed by a newline and the localized notice; with both values at zero the result
            // is a newline followed by the notice.
            return string.Format("{0}{1}{2}\n{3}", levelRequiredString, spacerString, balanceRequiredString, noticeString);
        }

        /// <summary>
        /// The default does nothing, and neither optional callback is ever invoked.
        /// </summary>
        public virtual void OnShowDailyBonus(string resourceRequestTag, Player player, Action<long> onFBConnectDone = null, Action<long> onDailyBonusWin = null)
        { }

        /// <summary>
        /// No-op by default; only an override uses the tab provider or race manager.
        /// </summary>
        public virtual void initializeTabGui(ITabProvider tabProvider, RaceManager raceManger)
        { }

        public virtual void onTabFetchingRequestComplete()
        { }
    }
}
