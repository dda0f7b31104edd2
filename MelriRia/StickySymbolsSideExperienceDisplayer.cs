/*
 * Plays sticky-symbol wins on screen by handing them to an IStickySymbolAnimator component. Create
 * adds the displayer to a machine object and stores the settings and any animator already in its
 * children. Start then loads and parents the StickySymbolsExperience prefab if none was found, and
 * passes the settings to the animator, so Create must run before Start. Before-line wins run the
 * animation directly and after-line wins run the animator's coroutine; both report completion
 * through onWinEnd with zero. Spin end and follow-up spins both forward to the animator's
 * OnSpinEnd, and most other interface members are empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia{
	public class StickySymbolsSideExperienceDisplayer : MonoBehaviour,ISideExperienceDisplayer {

		private MachineSettings _machineSettings;

		private IStickySymbolAnimator m_stickySymbolsAnimationController;
		private GameObject m_Machine;
		private GameObject _symbolsCollection;

		public StickySymbolsSideExperienceDisplayer(){}

		public bool shouldDisableQuickSpin{ get; set; }
		public bool shouldDisableStopSpin{ get; set; }
		public void onBetUpPressed(){}
		public void onBetDownPressed(){}
		public void onMaxBetPressed(){}
		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate){}
		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue{ get; set; }
		public void OnAutoSpinStatusChanged(bool isAutoSpinOn){}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult){
			m_stickySymbolsAnimationController.OnSpinEnd();
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain){}

		public void OnMachineExit(){}

		public bool shouldPromptProgressLossOnExit() {
			return false;
		}

		/// <summary>
		/// Construct runs right after AddComponent returns, before Unity calls Start, so Start
		/// already sees the machine settings.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, MachineSettings machineSettings){
			StickySymbolsSideExperienceDisplayer displayer = parent.AddComponent<StickySymbolsSideExperienceDisplayer>();
			displayer.Construct(machineSettings, parent);
			return displayer;
		}

		private void Construct(MachineSettings machineSettings, GameObject parent){
			_machineSettings = machineSettings;
			m_stickySymbolsAnimationController = parent.GetComponentInChildren<IStickySymbolAnimator>();
		}

		void Start(){
			SetupStickySymbolsExperience ();
		}
			
		private void SetupStickySymbolsExperience(){
			if(m_stickySymbolsAnimationController == null){
				// Reached only when no animator was found in the parent's children; the prefab is
				// loaded for this machine's tag and parented under this object.
				GameObject prefabResource = ResourceManager.sharedManager.LoadPrefab ("StickySymbolsExperience", _machineSettings.MACHINE_TAG);
				GameObject symbolExperienceObject = UnityEngine.Object.Instantiate (prefabResource) as GameObject;
				symbolExperienceObject.transform.parent = this.gameObject.transform;
				m_stickySymbolsAnimationController = (IStickySymbolAnimator)symbolExperienceObject.GetComponent (typeof(IStickySymbolAnimator));
			}
			m_stickySymbolsAnimationController.SetMachineSettings (_machineSettings);
		}

		public bool hasSideExperienceToDisplay(IWin win){
		
			if(win.getWinType()== WIN_TYPE.SIDE_EXPERIENCE){
			
				ISideExperienceWin sideEx = (ISideExperienceWin)win;

				if(sideEx.getSideWinType()== SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN){
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Waits for the animator's after-lines coroutine to finish before calling onComplete, so
		/// the caller hears of the end only once that animation is done.
		/// </summary>
		private IEnumerator onAfterLinesDisplay(StickySymbolsSideExperienceWin win,Action onComplete){
			yield return StartCoroutine(m_stickySymbolsAnimationController.OnAfterLinesDisplay(win));
			onComplete();
		}

		public void DisplaySideExperience(IWin win,bool isStopSpinPressed,Action<long> onWinEnd)
		{
			IWin mWin = (IWin)win;
			if(mWin.getWinType() == WIN_TYPE.SIDE_EXPERIENCE){

				ISideExperienceWin sideExWin = (ISideExperienceWin)mWin;
				if(sideExWin.getSideWinType()== SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN){
					StickySymbolsSideExperienceWin stickySymWin = (StickySymbolsSideExperienceWin)mWin;
					List<StickySymbolsSideExperienceSymbolData> symbols_data = stickySymWin.getSymbolsSideExperienceData();

					// Every sticky win reports zero to onWinEnd.
					Action onWinGain =()=>{onWinEnd(0);};
					// Any other position starts nothing, and onWinEnd is not called.
					switch(stickySymWin.position){
						case SideExperienceWinPosition.BEFORE_LINE_DISPLAY:
							m_stickySymbolsAnimationController.setReelSystemForAnimation(((StickySymbolsSideExperienceWin)sideExWin).reelSystem);
							m_stickySymbolsAnimationController.RunStickySymbolsAnimation(symbols_data,onWinGain);
							break;
						case SideExperienceWinPosition.AFTER_LINE_DISPLAY:
							StartCoroutine(onAfterLinesDisplay(stickySymWin,onWinGain));
							break;
					}
				}
			}else{
				// Only a win that is not a side experience is logged; a side-experience win of
				// another side type returns without a call or a log.
				LogManager.sharedManager.LogError("Wrong win passed to side experience!");
			}
		}
	
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult){}
		public void DisplaySideExperienceOnSpinEnd(){
			m_stickySymbolsAnimationController.OnSpinEnd();
		}
		public void DisplayInitialState(CompositeResultSet compResultSet){}
		public void DisplayInitialState(ResultSet spinResult){}

		public IStageData getStageDataByContext(MachineStageDataContext context){
			return null;
		}
	}
}
