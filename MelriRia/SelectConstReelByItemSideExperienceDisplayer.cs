/*
 * Connects the side experience to the screen through the animation controller. Create adds this
 * component to the given parent, then loads, instantiates and parents the collect bar prefab and
 * hands it the machine settings. hasSideExperienceToDisplay both answers and drives the bar: a
 * SELECT_CONST_REEL side-experience win calls init, and any other win calls resetBar.
 * DisplaySideExperience then runs the animation for such a win and reports its amount through
 * onWinEnd when the animation finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Select const reel by item side experience displayer.
    /// </summary>
    class SelectConstReelByItemSideExperienceDisplayer: MonoBehaviour, ISideExperienceDisplayer
    {
        public bool shouldDisableQuickSpin { get; set; }
        public bool shouldDisableStopSpin { get; set; }
        public void onBetUpPressed()
        {
        
        }

        public void onBetDownPressed()
        {

        }


        public void onMaxBetPressed()
        {
        
        }

        public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

        public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
        {

        }

		SelectConstReelByItemSideExperienceAnimationController m_selectConstReelByItemAnimationController;

        MachineSettings m_machineSettings;
        /// <summary>
        /// Components are created through Create with AddComponent, so this constructor does no
        /// setup.
        /// </summary>
        public SelectConstReelByItemSideExperienceDisplayer (string machineTag)
        {

        }

        /// <summary>
        /// Use this instead of constructing directly; the controller field stays null until setup
        /// runs.
        /// </summary>
        public static ISideExperienceDisplayer Create (GameObject parent, MachineSettings machineSettings)
        {
            SelectConstReelByItemSideExperienceDisplayer selectConstReelByItemItem = parent.AddComponent<SelectConstReelByItemSideExperienceDisplayer> ();
            selectConstReelByItemItem.Construct (machineSettings);
            return selectConstReelByItemItem;
        }

        private void Construct (MachineSettings machineSettings)
        {
            this.m_machineSettings = machineSettings;
            setup ();
        }

        public void SetOnFreeSpinsUpdate (Action onFreeSpinsUpdate)
        {

        }

        private void setup ()
        {
            // The prefab is loaded by name for the machine's tag and must carry a
            // SelectConstReelByItemSideExperienceAnimationController, or the next call on it
            // throws.
            GameObject loadedPrefab = ResourceManager.sharedManager.LoadPrefab ("SelectConstReelByItemCollectBar", m_machineSettings.MACHINE_TAG);
            GameObject animationGameObject = Instantiate (loadedPrefab) as GameObject;
            animationGameObject.transform.parent = this.gameObject.transform;

			m_selectConstReelByItemAnimationController = animationGameObject.GetComponent<SelectConstReelByItemSideExperienceAnimationController> ();
            m_selectConstReelByItemAnimationController.SetMachineSettings (m_machineSettings);
        }

       
        public void SetOnDisplayWinGain (Action<long> onWinGain)
        {

        }
        public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
			// For a side-experience win of another side type, nothing is shown and onWinEnd is not
			// called here.
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SELECT_CONST_REEL) {
					SelectConstReelByItemSideExperienceWin selectConstReelByItemWin = (SelectConstReelByItemSideExperienceWin)win;
					List<SelectConstReelByItemSideExperienceSymbolData> symbolsList = selectConstReelByItemWin.getSymbolsSideExperienceData();
					// onWinEnd receives the win amount only after both animation phases finish, or
					// at once when the symbol list is empty.
					Action onCompletion = () => {
						onWinEnd (selectConstReelByItemWin.getWinAmount ());
					};
					m_selectConstReelByItemAnimationController.RunAnimation(symbolsList, onCompletion);

				}
			} else {
				LogManager.sharedManager.LogError ("Wrong win passed to side experience!");
			}

        }

        public void DisplaySideExperienceOnSpinStart (ISpinResult spinResult)
        {
        }

        public void DisplaySideExperienceOnSpinEnd ()
        {
        }

        public void DisplayInitialState (ResultSet spinResult)
        {

        }

        public void DisplayInitialState (CompositeResultSet compResultSet)
        {
        }

		public bool hasSideExperienceToDisplay (IWin win)
		{
			if (win.getWinType () == WIN_TYPE.SIDE_EXPERIENCE) {
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if (sideWin.getSideWinType() == SIDE_WIN_TYPE.SELECT_CONST_REEL) {
					m_selectConstReelByItemAnimationController.init ();
					return true;
				}
			}
			// Every other win slides the bar out and empties it, so the bar stays visible only
			// while such wins keep arriving.
			m_selectConstReelByItemAnimationController.resetBar ();
			return false;
		}

        public bool shouldPromptProgressLossOnExit ()
        {
            return false;
        }

        public void OnMachineExit ()
        {
        }

        public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult) {

        }

        public IStageData getStageDataByContext(MachineStageDataContext context) {
            return null;
        }
    }
}
