/*
 * Implements the lobby screen on top of AbstractLobbyGUI. It wires the store, collect, settings
 * and more-games buttons, shows balance and level through helper components, and routes per-stage
 * calls to machine panels looked up by name. Awake indexes the panels and forwards their presses.
 * Start then picks the initial scroll position, which relies on the level, the requirements and
 * the open trigger having been set already. The last scroll value is kept on a shared
 * LobbyPersistentData object so a return from a stage can restore it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelriRia.GUI;

namespace MelriRia
{
    public class LegendSlotsLobbyGUI : AbstractLobbyGUI
    {
        public tk2dUIItem openStoreButton;
        public tk2dTextMesh balanceText;
        GUIBalanceComponent guiBalanceComponent;

        public tk2dTextMesh levelLabel;
        public tk2dUIProgressBar levelProgress;
        public tk2dTextMesh levelProgressLabel;
        GUILevelComponent guiLevelComponent;

        public tk2dUIItem collectButton;
        public tk2dUIItem settingsButton;
        public tk2dUIItem moreGamesButton;

        public LegendSlotsLobbyCollectPanel collectPanel;

        public GameObject _machineLockedPopupPrefab;
        public GameObject _downloadFailedPopupPrefab;

        public LegendSlotsLobbyMachinePanel[] machinePanels;
        /// <summary>
        /// Keyed by MachineName. If two panels share a name, the later one replaces the earlier in
        /// lookups, though both still forward presses.
        /// </summary>
        private Dictionary<string, LegendSlotsLobbyMachinePanel> machinePanelsDictionary = new Dictionary<string, LegendSlotsLobbyMachinePanel>();

        public tk2dUIScrollableArea scrollableArea;
        StageOpenTriggerType stageOpenTriggerType;

        private LegendSlotsLobbyPersistentData _persistentData;



        /// <summary>
        /// Set by setLevel; Start reads it to choose which panel to scroll to.
        /// </summary>
        int playerLevel;

        void Awake()
        {
            guiBalanceComponent = GUIBalanceComponent.Create(balanceText, this.gameObject);

            guiLevelComponent = new GUILevelComponent(levelProgress, levelLabel, levelProgressLabel);
            List<LegendSlotsLobbyMachinePanel> machinePanelList = new List<LegendSlotsLobbyMachinePanel>();

            foreach (LegendSlotsLobbyMachinePanel machinePanel in machinePanels)
            {
                machinePanelsDictionary[machinePanel.MachineName] = machinePanel;
                machinePanelList.Add(machinePanel);

                // Forwards to onMachineButtonPress, which saves the scroll position before raising
                // the lobby event.
                machinePanel.OnMachineButtonPress += (name) =>
                    {
                        onMachineButtonPress(name);
                    };

                AssetBundleConfiguration stageConfiguration = getStageConfiguration(machinePanel.MachineName);
                // Every panel gets the same locked-popup prefab.
                machinePanel.Init(_machineLockedPopupPrefab);
            }

            
        }

        // Use this for initialization
        void Start()
        {
            openStoreButton.OnClick += new System.Action(onOpenStorePress);
            collectButton.OnClick += new System.Action(onCollectPress);
            settingsButton.OnClick += new System.Action(onSettingsPress);
            moreGamesButton.OnClick += new System.Action(onMoreGamesPress);

            int initialScrollPosIndex = 0;
            // Picks the last panel in array order whose RequiredLevel the player meets, or index 0
            // if none qualifies. Required levels 1, 5, 10 with player level 7 give index 1. If
            // neither setLevel nor setStagesRequirements has run, every value is 0 and the last
            // panel is chosen.
            for (int i = 0; i < machinePanels.Length; i++)
            {
                if (playerLevel >= machinePanels[i].RequiredLevel)
                {
                    initialScrollPosIndex = i;
                }
            }

            // Found by name, or created with the data component when absent; the saved scroll
            // value lives there.
            GameObject persistentDataContainer = GameObject.Find("LobbyPersistentData");
            if (persistentDataContainer == null)
            {
                persistentDataContainer = new GameObject("LobbyPersistentData");
                persistentDataContainer.AddComponent<LegendSlotsLobbyPersistentData>();
            }
            _persistentData = persistentDataContainer.GetComponent<LegendSlotsLobbyPersistentData>();

            float initialScrollPos = 0;

            // Any other trigger type leaves the scroll at 0.
            switch (stageOpenTriggerType)
            {
                case StageOpenTriggerType.OnApplicationLaunch:
                    initialScrollPos = machinePanels[initialScrollPosIndex]._scrollAreaFocusPosition;
                    break;

                case StageOpenTriggerType.OpenedFromAnotherStage:
                    initialScrollPos = _persistentData._lastScrollAreaPosition;
                    break;
            }

            // Applied without raising the scroll area's change event.
            scrollableArea.SetScrollPercentWithoutEvent(initialScrollPos);
        }

        private void  onCollectPress()
        {
	        OnCollectPress();
        }

        private void onSettingsPress()
        {
            OnSettingsPress();
        }

        private void onMoreGamesPress()
        {
            OnMoreGamesPress();
        }

        override public void setLevelProgress(int level, long progress)
        {
            guiLevelComponent.setScore(progress, level);
        }

        /// <summary>
        /// Also caches the level for Start and updates every panel's marker and grey-out.
        /// </summary>
        override public void setLevel(int level)
        {
            playerLevel = level;
            guiLevelComponent.setLevel(level);

            foreach (LegendSlotsLobbyMachinePanel machinePanel in machinePanelsDictionary.Values)
            {
                machinePanel.UpdateLevelMarker(level);
            }
        }


        /// <summary>
        /// Checks every panel by name, so an unknown stage name changes nothing.
        /// </summary>
        override public void setStageLockState(string stageName, bool isLocked)
        {
            foreach (LegendSlotsLobbyMachinePanel machinePanel in machinePanelsDictionary.Values)
            {
                if (machinePanel.MachineName.Equals(stageName))
                {
                    machinePanel.MachineLocked = isLocked;
                }
            }
        }

        override public void setCollectState(bool canCollect, string collectTimeString)
        {
            collectPanel.SetPanelStatus(canCollect, collectTimeString);
        }
        override public void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakeCoinStoreBonusBefore)
        {
        }
        override public void disableCoinStoreCollectIndication()
        {
        }
        

        override public void setBalance(long balance)
        {
            // Animated over one second.
            guiBalanceComponent.setBalance(balance, 1.0f);
        }

        override public void setBalanceImmediate(long balance)
        {
            guiBalanceComponent.setImmediate(balance);
        }

        override public void setBalance(long balance, float duration)
        {
            guiBalanceComponent.setBalance(balance, duration);
        }

        public override void shootCoinsAnimation()
        {
	        Tools.ShootCoinsAt(collectButton.transform.position, balanceText.transform.position, 2.0f, 20, this);
        }

        public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
        {
	        // The source moves 1 unit lower on z. The target takes the balance text's x and y with
	        // the source's z, so the coins travel at one depth.
	        Vector3 shootFrom = shootingSourcePosition - new Vector3(0,0,1);
 
            Vector3 shootTo = balanceText.transform.position;
            shootTo = new Vector3(shootTo.x, balanceText.transform.position.y, shootFrom.z);

		    Tools.ShootCoinsAt(shootFrom, shootTo, 1.0f, 7, this);
        }


        public override void setStageOpenTriggerType(StageOpenTriggerType openTriggerType)
        {
            this.stageOpenTriggerType = openTriggerType;
        }

        override public void setStageDownloadProgress(string stageName, float progress)
        {
            // stageName must be a key in the panel dictionary; an unknown name throws
            // KeyNotFoundException. The same holds for the other per-stage calls below except
            // setStageDownloadStatus, which checks first.
            machinePanelsDictionary[stageName].setStageDownloadProgress(progress);
        }

        override public void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string resultString)
        {
            //Show download failure popup
            if (!downloadSucceeded)
            {
                // On failure the whole lobby is disabled until the popup closes. Only then is the
                // UI re-enabled and the panel told that the download finished, so the panel's
                // reset runs last.
                SetUIStatus(false);
                GameObject popupObject = (GameObject)GameObject.Instantiate(_downloadFailedPopupPrefab);
                popupObject.transform.parent = this.transform;
                Vector3 popupPosition = popupObject.transform.position;
                // The popup keeps its instantiated x and y and moves 10 units lower on z.
                popupPosition.z = popupPosition.z - 10.0f;
                popupObject.transform.position = popupPosition;

                LobbyDownloadFailedPopup popup = popupObject.GetComponent<LobbyDownloadFailedPopup>();
                popup.Show(() =>
                    {
                        SetUIStatus(true);
                        machinePanelsDictionary[stageName].onStageDownloadCompleted(downloadSucceeded, resultString);
                    }
                    );
            }
            else
                machinePanelsDictionary[stageName].onStageDownloadCompleted(downloadSucceeded, resultString);
        }

        override public void runStageLaunchAnimationSequence(string stageName, Action onComplete)
        {
            machinePanelsDictionary[stageName].runStageLaunchAnimationSequence(() =>
                {
                    onComplete();
                });
        }

        override public void runStageLockedAnimationSequence(string stageName, Action onComplete)
        {
            machinePanelsDictionary[stageName].runStageLockedAnimationSequence(() =>
                {
                    onComplete();
                });
        }

        override public void onStageDownloadStarted(string stageName)
        {
            machinePanelsDictionary[stageName].onStageDownloadStarted();
        }

        public override void SetUIStatus(bool enabled)
        {
            // Disables scrolling as well as every machine button.
            scrollableArea.enabled = enabled;
            SetAllMachinesButtonStates(enabled);
        }

        override public void setStageDownloadStatus(string stageName, bool isDownloading)
        {
            if (!machinePanelsDictionary.ContainsKey(stageName))
                return;

            machinePanelsDictionary[stageName].setStageDownloadStatus(isDownloading);
        }

        override public void setStagesRequirements(List<StageRequirements> listOfRequirements)
        {
            // Only stages with a matching panel are initialised and sorted; other requirements are
            // skipped.
            List<LegendSlotsLobbyMachinePanel> panelsListToSort = new List<LegendSlotsLobbyMachinePanel>();

            foreach (StageRequirements requirements in listOfRequirements)
            {
                if (machinePanelsDictionary.ContainsKey(requirements.stageName))
                {
                    string lockedString = getLockedString(requirements.requiredLevel,
                                                    requirements.requiredBalance);

                    machinePanelsDictionary[requirements.stageName].init(lockedString, requirements);
                    panelsListToSort.Add(machinePanelsDictionary[requirements.stageName]);
                }
            }

            // Sorts ascending by RequiredLevel. List.Sort is not stable, so panels with equal
            // levels may come out in any order.
            panelsListToSort.Sort(delegate(LegendSlotsLobbyMachinePanel x, LegendSlotsLobbyMachinePanel y)
                {
                    return x.RequiredLevel - y.RequiredLevel;
                }
            );

            //Update level markers ranges
            for (int i = 0; i < panelsListToSort.Count - 1; i++)
            {
                // Each panel's marker spans from its own required level to the next panel's:
                // levels 1, 5, 10 give ranges 1..5 and 5..10. The highest panel gets no range, so
                // its marker keeps 0..0 and fills no tick.
                panelsListToSort[i].SetLevelMarkerRange(panelsListToSort[i].RequiredLevel, panelsListToSort[i + 1].RequiredLevel);
            }
        }

        private void onMachineButtonPress(string machineName)
        {
            // Saved before forwarding so that an OpenedFromAnotherStage return can scroll back
            // here.
            _persistentData._lastScrollAreaPosition = scrollableArea.Value;

            OnMachinePress(machineName);
        }

        private void onOpenStorePress()
        {
            OnOpenStore();
        }
        
        // Update is called once per frame
        void Update()
        {
        }


        private void SetAllMachinesButtonStates(bool enabled)
        {
            foreach (LegendSlotsLobbyMachinePanel machinePanel in machinePanelsDictionary.Values)
            {
                machinePanel.SetButtonState(enabled);
            }
        }
    }
}
