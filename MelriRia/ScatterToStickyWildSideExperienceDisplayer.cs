/*
 * Plays the visuals for a scatter-to-sticky-wild win. For each symbol flagged to turn wild, it
 * spawns the wild prefab at the symbol and starts its sprite animation and particles. It also
 * records which reel the symbol came from. Spawned wilds build up across calls in wildToReelDict.
 * When a win's result data marks the last free spin, each wild is passed to its reel through
 * addReelObject and the dictionary is emptied. The win-end callback runs after a one-second
 * coroutine if any wild was spawned, otherwise at once. Most other interface members are empty or
 * return fixed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class ScatterToStickyWildSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {
        private MachineSettings machineSettings;
        public GameObject wildPrefab;

        /// <summary>
        /// Keeps wilds spawned in earlier calls until the last free spin. Each key is a freshly
        /// instantiated object, so Add never meets a duplicate key.
        /// </summary>
        private Dictionary<GameObject, Reel> wildToReelDict = new Dictionary<GameObject, Reel>();

        public ScatterToStickyWildSideExperienceDisplayer() { }

        public static ISideExperienceDisplayer Create(MachineSettings machineSettings, GameObject parent)
        {
            // The component must already exist somewhere under parent. It is looked up here, not
            // added.
            ScatterToStickyWildSideExperienceDisplayer displayer = parent.GetComponentInChildren<ScatterToStickyWildSideExperienceDisplayer>();
            displayer.Construct(machineSettings, parent);
            return displayer;
        }

        private void Construct(MachineSettings machineSettings, GameObject parent)
        {
            // Only the settings are kept; parent is not stored.
            this.machineSettings = machineSettings;
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // Becomes true once at least one wild is spawned, and decides whether the end callback
            // waits.
            bool shouldDelay = false;
            if (win != null && win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = (ISideExperienceWin) win;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SCATTER_TO_STICKY_WILD)
                {
                    ScatterToStickyWildSideExperienceWin scatterToStickyWildSideExperienceWin = sideExperienceWin as ScatterToStickyWildSideExperienceWin;

                    List<ScatterToStickyWildSideExperienceSymbolData> symbolData = scatterToStickyWildSideExperienceWin.getSymbolsSideExperienceData();

                    foreach (ScatterToStickyWildSideExperienceSymbolData symbol in symbolData)
                    {
                        if (symbol.shouldTurnWild)
                        {
                            GameObject wild = Instantiate(wildPrefab);
                            // Places the wild at the symbol's position, moved 0.001 units along
                            // negative z, so the two are not at the same depth.
                            wild.transform.position = symbol.symbol.transform.position + new Vector3(0f, 0f, -0.001f);
                            // The prefab must contain a tk2dSpriteAnimator and a ParticleSystem
                            // among its children.
                            wild.GetComponentInChildren<tk2dSpriteAnimator>().Play();
                            wild.GetComponentInChildren<ParticleSystem>().Play();
                            wildToReelDict.Add(wild, symbol.reelObject);
                            shouldDelay = true;
                        }
                    }

                    ScatterToStickyWildSideExperienceResultData resultData = scatterToStickyWildSideExperienceWin.getResultData();
                    // On the last free spin, every stored wild is handed to its reel, including
                    // those from earlier calls. The dictionary is then cleared, so the next round
                    // starts empty.
                    if (resultData != null && resultData.isLastFreeSpin)
                    {
                        foreach(KeyValuePair<GameObject, Reel> keyValuePair in this.wildToReelDict)
                        {
                            keyValuePair.Value.addReelObject(keyValuePair.Key);
                        }
                        wildToReelDict.Clear();
                    }
                }
            }

            // onWinEnd is called once with 0, either after the delay or immediately, including for
            // null or non-matching wins.
            if (shouldDelay)
            {
                StartCoroutine(delayRoutine(onWinEnd));
            }
            else
            {
                onWinEnd(0L);
            }
        }

        private IEnumerator delayRoutine(System.Action<long> onWinEnd)
        {
            // WaitForSeconds counts scaled game time, so a changed Time.timeScale changes the real
            // wait.
            yield return new WaitForSeconds(1f);
            onWinEnd(0L);
        }

        public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate)
        {
        }

        public void SetOnDisplayWinGain(System.Action<long> onWinGain)
        {
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnSpinEnd()
        {
        }

        public void DisplayInitialState(ResultSet spinResult)
        {
        }

        public void DisplayInitialState(CompositeResultSet compResultSet)
        {
        }

        /// <summary>
        /// Reports something to display for any win, even null. DisplaySideExperience does its own
        /// type filtering.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win)
        {
            return true;
        }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

        public IStageData getStageDataByContext(MachineStageDataContext context)
        {
            return null;
        }

        public void OnMachineExit()
        {
        }

        public void onBetUpPressed()
        {
        }

        public void onBetDownPressed()
        {
        }

        public void onMaxBetPressed()
        {
        }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
        {
        }

        public System.Action<GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue
        {
            get;
            set;
        }

        public bool shouldDisableQuickSpin
        {
            get
            {
                return false;
            }
        }

        public bool shouldDisableStopSpin
        {
            get
            {
                return false;
            }
        }
    }
}
