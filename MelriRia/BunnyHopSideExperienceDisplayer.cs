/*
 * Displays the bunny hop side experience. The constructor creates the animation controller under
 * the background and sets it up with the spin button and machine tag. DisplaySideExperience passes
 * a bunny hop win's moves, dice result, symbol data, auto-spin state and free-spins flag to that
 * controller. It also passes a callback that reports the summed move rewards.
 * DisplayInitialState(ResultSet) restores the bunny's position and board from saved result data.
 * The auto-spin flag is kept from OnAutoSpinStatusChanged so each animation knows the current
 * mode.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class BunnyHopSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer {

        private BunnyHopAnimationController m_AnimationController;
        private GameObject m_SpinButton;
        /// <summary>
        /// Updated only by OnAutoSpinStatusChanged and read when an animation starts. It is false
        /// until the first status change arrives.
        /// </summary>
        private bool m_IsAutoSpinOn;
        private string m_MachineTag;

        public BunnyHopSideExperienceDisplayer(GameObject background, string machineTag, GameObject spinButton)
        {
            m_MachineTag = machineTag;
            GameObject animationControllerPrefab = ResourceManager.sharedManager.LoadPrefab("BunnyHopAnimationController", m_MachineTag);

            // There is no null check on the loaded prefab, unlike some other displayers.
            var animationControllerFGO = GameObject.Instantiate(animationControllerPrefab);

            animationControllerFGO.transform.SetParent(background.transform);

            m_AnimationController = animationControllerFGO.GetComponent<BunnyHopAnimationController>();

            m_AnimationController.setup(spinButton, machineTag);
        }

        //BunnyHop side experience does not trigger FreeSpins
        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {
        }

        //BunnyHop side experience does not have sideExp win
        public void SetOnDisplayWinGain(System.Action<long> onWinGain)
        {
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // Wins of other types or side types return without calling onWinEnd.
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.BUNNY_HOP_WIN)
                {
                    var bunnyWin = sideExperienceWin as BunnyHopSideExperienceWin;

                    // The amount passed to onWinEnd is the sum of move rewards computed by
                    // BunnyHopSideExperienceWin.getWinAmount.
                    var onSideExperienceWinEnd = new Action(() => onWinEnd(bunnyWin.getWinAmount()));

                    m_AnimationController.playBunnyHopExperienceAnimation(bunnyWin.m_ResultData.m_BunnyMoves, bunnyWin.m_ResultData.m_DiceResult,bunnyWin.m_SymbolData, m_IsAutoSpinOn, bunnyWin.m_ResultData.m_InFreeSpins, onSideExperienceWinEnd);
                }
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) { }
        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) { }
        public void DisplaySideExperienceOnSpinEnd() { }

        public void DisplayInitialState(CompositeResultSet compResultSet)
        {
        }

        /// <summary>
        /// Restores the board on entry. When the result set has no bunny hop result data, nothing
        /// is changed.
        /// </summary>
        public void DisplayInitialState(ResultSet spinResult)
        {
            var bunnyHopResultData = spinResult.GetSideExperiencesResultData().Find(x => x.type == SideExperienceDataType.BUNNY_HOP_DATA) as BunnyHopSideExperienceResultData;
            if (bunnyHopResultData != null)
            {
                m_AnimationController.SetBunnyAtIndex(bunnyHopResultData.m_BunnyPosition);
                m_AnimationController.DisplayBoard(bunnyHopResultData.m_Board);
            }
        }


        public bool hasSideExperienceToDisplay(IWin win)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.BUNNY_HOP_WIN)
                {
                    return true;
                }
            }
           
            return false;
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

        public void onBetUpPressed() { }
        public void onBetDownPressed() { }
        public void onMaxBetPressed() { }

        public System.Action<GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        /// <summary>
        /// Always false, so quick spin and stop spin stay available during this experience.
        /// </summary>
        public bool shouldDisableQuickSpin
        {
            get { return false; }
        }

        public bool shouldDisableStopSpin
        {
            get { return false; }
        }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
        {
            m_IsAutoSpinOn = isAutoSpinOn;
        }




    }
}
