/*
 * Plays a Cluedo round for each Cluedo win by chaining animation controller calls through
 * callbacks. A new game draws symbol squares and then opens the suspect-choice screen. A later
 * spin draws squares and plays a kill. When the game is over, it also shows the game-over screen,
 * hides the screens and resumes the spin sound. onWinEnd runs only at the end of each chain, so
 * the caller waits for the whole sequence. Most other hooks are no-ops or return fixed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class CluedoSideExperienceDisplayer : ISideExperienceDisplayer
    {
        CluedoSideExperienceAnimationController m_AnimationController;

        string chosenCharacter;
        bool newGame;

        public CluedoSideExperienceDisplayer(CluedoSideExperienceConfiguration config, string machineTag, GameObject parent, SpinButton spinButton)
        {
            GameObject animationControllerPrefab = ResourceManager.sharedManager.LoadPrefab("CluedoAnimationController", machineTag);

            var animationControllerFGO = GameObject.Instantiate(animationControllerPrefab);

            animationControllerFGO.transform.SetParent(parent.transform, true);

            m_AnimationController = animationControllerFGO.GetComponent<CluedoSideExperienceAnimationController>();

            // A copy of config.characters is passed, so the controller's suspect list does not
            // share the configuration's collection.
            m_AnimationController.init(new List<string>(config.characters), machineTag, spinButton);
        }


        public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {
            //Cluedo 3 does not trigger free spins
        }

        public void SetOnDisplayWinGain(System.Action<long> onWinGain)
        {
            /*
             * Cluedo 3 reward is added to machine wingain 
             * in method //displaySideExperienceWin// in MachineController
             */
        }

        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        { 
            if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
                if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.CLUEDU_WIN)
                {
                    CluedoSideExperienceWin cluedoWin = (CluedoSideExperienceWin)sideExperienceWin;

                    var onSideExperienceWinEnd = new Action(() => onWinEnd(cluedoWin.getWinAmount()));

                    // For a new game, the win ends only after the player has picked a suspect.
                    if (cluedoWin.resultData.isNewGame)
                    {
                        m_AnimationController.StartAnimationSquare(cluedoWin.symbolsSideExperienceData, () =>
                        {
                            m_AnimationController.openChooseSuspectScreen(() => onSideExperienceWinEnd());
                        });
                    }
                    else
                    {
                        // The chosen suspect is killed only when the game is over and lost. For
                        // example, isGameOver true and isWon false gives true. A won game or an
                        // ongoing game kills a random other suspect.
                        bool killChosen = !cluedoWin.resultData.isWon && cluedoWin.resultData.isGameOver;

                        m_AnimationController.StartAnimationSquare(cluedoWin.symbolsSideExperienceData, () =>
                        {
                            m_AnimationController.playKillAnimation(killChosen, () =>
                            {
                                if (cluedoWin.resultData.isGameOver)
                                {
                                    m_AnimationController.playGameOverAnimation(cluedoWin.resultData.isWon, cluedoWin.resultData.winAmount, () =>
                                    {
                                        // Screens are hidden and sounds stopped before onWinEnd,
                                        // and the spin sound is restored after it.
                                        m_AnimationController.hideScreens();
                                        onSideExperienceWinEnd();
                                        SoundManager.sharedManager().crossInSpinSound();
                                    });
                                }
                                else
                                {
                                    onSideExperienceWinEnd();
                                }
                            });
                        });
                    }
                }
            }
        }

        public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult) { }
        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) { }
        public void DisplaySideExperienceOnSpinEnd() { }
        public void DisplayInitialState(ResultSet spinResult) { }
        public void DisplayInitialState(CompositeResultSet compResultSet) { }

        /// <summary>
        /// Returns true only for a side-experience win whose side type is CLUEDU_WIN.
        /// </summary>
        public bool hasSideExperienceToDisplay(IWin win)
        {
            if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
            {
                ISideExperienceWin sideExperienceWin = win as ISideExperienceWin;
                return sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.CLUEDU_WIN;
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

        public void OnMachineExit(){}
        public void onBetUpPressed(){}
        public void onBetDownPressed(){}
        public void onMaxBetPressed() { }

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

    public bool shouldDisableQuickSpin
    {
        get { return false; }
    }

        public bool shouldDisableStopSpin
    {
            get { return false; }
        }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn) { }

    }
}
