using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// This class holds all the sideExperienceInstances.
	/// It is a MonoBehaviour because it gets added as a child to the displayer composite's side experiece parent so all the
	/// side experiences can have it as a parent and be children of it
	/// </summary>
	public class SymbolSideBarSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		/// <summary>
		/// The key string is stored as written; changing it makes every player see the instructions
		/// again, because only the key's presence is checked.
		/// </summary>
		public static readonly string DID_SEE_SIDE_BAR_INSTRUCTIONS = "DID_SEE_SIDE_BAR_INSTRUTIONS";
		SymbolSideBarComponent symbolSideBarComponent;
		public string resourceRequestTag;
		public Vector3 targetToShootObjectOnBarComplete;

		#region ISideExperienceDisplayer

		//never disable quick spins and bet buttons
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

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
			//throw away
		}


		//this func gets called before the spin is shown to the user. Usually its something like a PA screen that is being launched
		//before the spin is launched
		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}

		//this is called when the autospin status is changed
		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}

		//this function gets called if you are exiting the machine gracefully through some machine launcher.
		// It should destroy all objects needed for the reentry
		public void OnMachineExit()
		{
		}

		/// <summary>
		/// This is called from the composite when there are follow up spins to let the displaer know it needs to prepare stuff
		/// </summary>
		/// <param name="spinResult">Spin result.</param>
		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		//this functions lets the displayer layer if it need to propmt a machine progress loss message
		public bool shouldPromptProgressLossOnExit()
		{
			return false; 
		}

		#endregion

		/// <summary>
		/// Creates side experience related object and puts them as children of the passed in object.
		/// Here you can also request a resource tag for any object you need essential to your experience that you want to load 
		/// from a tag you can request to survive multiple machine hopping.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject parent, string resourceRequestTag, Vector3 targetToShootObjectOnBarComplete)
		{

			// The prefab is loaded under the caller's resource tag, so its lifetime follows that
			// tag rather than this object.
			GameObject symbolSideBarPrefab = ResourceManager.sharedManager.LoadPrefab("SymbolSideBarPrefab", resourceRequestTag);
			GameObject symbolSidebarSideExpereienceObject = Instantiate(symbolSideBarPrefab) as GameObject;
			// Parenting under the passed object lets the composite own and position all side
			// experiences together.
			symbolSidebarSideExpereienceObject.transform.parent = parent.transform;

			SymbolSideBarSideExperienceDisplayer symbolSideBarSideExperienceDisplayer = symbolSidebarSideExpereienceObject.GetComponent<SymbolSideBarSideExperienceDisplayer>();
			symbolSideBarSideExperienceDisplayer.resourceRequestTag = resourceRequestTag;
			symbolSideBarSideExperienceDisplayer.targetToShootObjectOnBarComplete = targetToShootObjectOnBarComplete;

			// construct must run after the component lookup, because the bar component lives on
			// the same prefab object.
			symbolSideBarSideExperienceDisplayer.construct();

			return symbolSideBarSideExperienceDisplayer;
		}

		public void construct()
		{
			symbolSideBarComponent = gameObject.GetComponent<SymbolSideBarComponent>();
			// Progress and reward start at zero until DisplayInitialState copies the server values
			// in.
			symbolSideBarComponent.progress = 0;
			symbolSideBarComponent.currentReward = 0;
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// This is a hard cast, so a win that does not implement ISideExperienceWin throws
			// instead of returning false.
			ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;

			if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN)
			{
				return true;
			}

			return false;
		}

		//this is useful in cases where there is a side experince that needs to take action after the stop spin button is pressed
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;

			if (sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN)
			{
				// The second cast assumes every SYMBOL_SIDEBAR_WIN is a
				// SymbolSideBarSideExperienceWin.
				SymbolSideBarSideExperienceWin symbolSideBarSideExperienceWin = (SymbolSideBarSideExperienceWin)win;
				List<SymbolSideBarSideExperienceData> symbolSideBarSideExperienceDatas = symbolSideBarSideExperienceWin.getSymbolsSideExperienceData();
				// The symbol list is rebuilt from a copy returned by the win, so changing it does
				// not touch the win's data.
				List<Symbol> symbols = new List<Symbol>();

				//get a list of symbols for debug console displaying purpuses
				foreach (SymbolSideBarSideExperienceData data in symbolSideBarSideExperienceDatas)
				{
					symbols.Add(data.symbol);
				}

				// The order is: grow animation, then the optional completion animation, and only
				// then onWinEnd, so the win amount is reported after every visual step.
				symbolSideBarComponent.prepareForWinAnimtion(
					symbols, symbolSideBarSideExperienceWin, resourceRequestTag, () => {
						onGrownAnimtionEnd(symbolSideBarSideExperienceWin, () => {
							onWinEnd(symbolSideBarSideExperienceWin.getWinAmount());
						});
					}
				);
			}
			else
			{
				LogManager.sharedManager.LogError("Wrong win passed to side experience!");
			}
		}

		private void onGrownAnimtionEnd(SymbolSideBarSideExperienceWin win, Action onEnd)
		{
			// Progress of exactly 1 means the bar is full. This matches getWinAmount, which pays
			// the reward only at that value.
			if (win.data.progress == 1)
			{
				symbolSideBarComponent.completeExperinceAnimation(targetToShootObjectOnBarComplete, resourceRequestTag, onEnd);
				return;
			}
			// When the bar is not full, onEnd is still called directly so the win chain always
			// finishes.
			onEnd();
		}

		//display the q side experience initial state taken from the server
		public void DisplayInitialState(ResultSet spinResult)
		{
			List<ISideExperienceResultData> sideExperiences = spinResult.GetSideExperiencesResultData();
			// Only SYMBOL_SIDE_BAR_EXPERIENCE entries are applied. If several are present, the
			// last one wins.
			foreach (ISideExperienceResultData experienceData in sideExperiences)
			{
				if (experienceData.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
				{
					SymbolSideBarSideExperienceResultData specificData = (SymbolSideBarSideExperienceResultData)experienceData;
					symbolSideBarComponent.progress = specificData.data.progress;
					symbolSideBarComponent.currentReward = specificData.data.currentReward;
					symbolSideBarComponent.numberOfSymbolsToCollect = specificData.data.numberOfSymbolsToCollect;
					symbolSideBarComponent.numberOfSymbolsCollected = specificData.data.numberOfSymbolsCollected;

					//null check because doin a hack in the initial state where I call init func but in BC machine it shouldnt be used as it 
					//will then have two bars in the display
					if (symbolSideBarComponent.symbolSprite != null)
					{
						// The sprite name is the lower-cased next symbol identifier.
						symbolSideBarComponent.symbolSprite.SetSprite(specificData.data.nextSymbolToCollect.ToLower());
					}


					//after the data is initaited, check if the user has seen the instructions before, if not, show him the instructions
					if (!PlayerPreferencesWriter.HasKey(DID_SEE_SIDE_BAR_INSTRUCTIONS))
					{
						// The flag is written before the instructions open, so they show once even
						// if the player leaves while they are open.
						PlayerPreferencesWriter.SetString(DID_SEE_SIDE_BAR_INSTRUCTIONS, "yes");
						// The bar is enabled first because the instructions open on top of it.
						symbolSideBarComponent.setIsEnabled(true);
						symbolSideBarComponent.openInstructions();
					}
				}
			}
		}

		//this function gets called in composite spins after spin result is retreived from server
		// to allow the displayer to take a wiser display path
		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			// The bar is disabled for the whole spin and re-enabled at spin end, so these two
			// calls must stay paired.
			symbolSideBarComponent.setIsEnabled(false);
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
			symbolSideBarComponent.setIsEnabled(true);
		}
	}
}
