/*
 * Shows the additional-free-spins-from-symbol side experience. The constructor loads and attaches
 * an animation controller prefab. DisplaySideExperience accepts only a side-experience win of the
 * matching side type and hands its per-symbol data to that controller. The controller receives a
 * callback that reports the win amount to the caller once the animation ends. All other displayer
 * hooks are no-ops or return fixed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{

    public class AdditionalFreeSpinsFromSymbolDisplayer : ISideExperienceDisplayer 
    {
        /// <summary>
        /// Stays null when the prefab cannot be loaded; DisplaySideExperience checks for this
        /// before playing anything.
        /// </summary>
        AdditionalFreeSpinsFromSymbolAnimationController animationController;
        string m_machineTag;

        public AdditionalFreeSpinsFromSymbolDisplayer(string machineTag, GameObject parent, MachineType machineType)
        {           
            m_machineTag = machineTag;
            
            // The prefab is looked up by name within the given machine tag.
            GameObject animationControllerPrefab = ResourceManager.sharedManager.LoadPrefab("AdditionalFreeSpinsFromSymbolSideExperience", m_machineTag);
            if (animationControllerPrefab != null)
        {
                GameObject animationControllerGo = GameObject.Instantiate(animationControllerPrefab);
                animationController = animationControllerGo.GetComponent<AdditionalFreeSpinsFromSymbolAnimationController>();
                // Parenting is done before Init, so the controller is already under the machine's
                // parent object when it initialises for the machine type.
                animationControllerGo.transform.parent = parent.transform;
                animationController.Init(machineType);
        }
        else
        {
                LogManager.sharedManager.LogError("AdditionalFreeSpinsFromSymbolSideExperience prefab was not found");
        }
    }

        //Free Spins are not triggered from side experience
    public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate) { }

        //Currently Side experience does not influince machine win
    public void SetOnDisplayWinGain(System.Action<long> onWinGain) { }

    public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
    {
        // Non-side-experience wins only log an error. Side-experience wins of another side type
        // fall through and nothing is shown.
        if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
        {
            ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
            if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN)
            {
                AdditionalFreeSpinsFromSymbolWin freeSpinsWin = win as AdditionalFreeSpinsFromSymbolWin;
                var symbolsData = freeSpinsWin.getSymbolsSideExperienceData();

                    // The symbol data is copied into a new list, so the controller gets its own
                    // list rather than the one held by the win.
                    List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsWithNumberOfSpins = new List<AdditionalFreeSpinsSymbolDataSideExperience>();
                    foreach (var symbol in symbolsData)
                {
                        symbolsWithNumberOfSpins.Add(symbol);
                    }

                    // AdditionalFreeSpinsFromSymbolWin.getWinAmount always returns 0, so onWinEnd
                    // is called with 0 for this experience.
                    Action onSideExperienceWinEnd = () => onWinEnd(freeSpinsWin.getWinAmount());

                if (animationController != null)
                {
                    animationController.playAnimationOnSymbolList(symbolsWithNumberOfSpins, onSideExperienceWinEnd);
                }
                else
                {
                        // Without a controller the end callback runs at once, so the caller's win
                        // sequence still moves on.
                        onSideExperienceWinEnd();
                    }
                }
            }
        else
        {
            LogManager.sharedManager.LogError("Wrong win passed to side experience!");
            }
        }



        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) { }
    public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) { }
    public void DisplaySideExperienceOnSpinEnd() { }
    public void DisplayInitialState(ResultSet spinResult) { }
    public void DisplayInitialState(CompositeResultSet compResultSet) { }

    /// <summary>
    /// Returns true only for a side-experience win whose side type is
    /// ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN.
    /// </summary>
    public bool hasSideExperienceToDisplay(IWin win)
    {
        if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
        {
            ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
            return sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN;
        }
        return false;
    }

    public bool shouldDisableQuickSpin { get; set; }
        public bool shouldDisableStopSpin { get; set; }

        public bool shouldPromptProgressLossOnExit()
        {
            return false;
        }

    public void OnMachineExit() { }
    public void onBetUpPressed() { }
    public void onBetDownPressed() { }
    public void onMaxBetPressed() { }

    public Action<UnityEngine.GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

    public IStageData getStageDataByContext(MachineStageDataContext context)
        {
            return null;
        }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn) { }

}

}
