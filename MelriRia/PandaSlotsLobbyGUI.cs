/*
 * Runs the slots lobby screen. It lays out machine buttons for the selected tab inside a
 * horizontally scrolling container, keeps the balance, level, inbox and collect widgets current,
 * and forwards button presses to the base-class handlers. Awake restores the last tab from a
 * shared persistent-data object, and initializeTabGui then receives the tab provider and runs the
 * first clearMachines and populateMachines pass. clearMachines resets the container and its
 * bookkeeping, while populateMachines creates only the buttons whose columns fall inside a
 * horizontal range and runs again on each scroll. Lock, requirement, download and race state is
 * kept per machine name and reapplied to every button in machineButtonsDictionary, so buttons
 * created later still show it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using MelriRia.GUI;

namespace MelriRia
{
	/// <summary>
	/// Panda slots lobby GUI.<para/>
	/// Functions like onOpenStorePress() are added as callbacks to lobby buttons.
	/// And functions like setBalance() are public and accessible by Router.
	/// See Slots wiki for more information.
	/// </summary>
	public class PandaSlotsLobbyGUI : AbstractLobbyGUI, IRaceLobbyGUI
	{
		private ITextComponent balanceText;
		private GUIBalanceComponent guiBalanceComponent;
		private ITextComponent premiumBalanceText;
		private GUIBalanceComponent guiPremiumBalanceComponent;
		private ITextComponent levelLabel;
		private ITextComponent levelProgressLabel;
		private GUILevelComponent guiLevelComponent;
		/// <summary>
		/// Stages whose download has started and not yet completed, with their last reported
		/// progress. populateMachines reads it to put freshly created buttons back into the
		/// downloading state.
		/// </summary>
		private Dictionary<string, StageDownloadInformation> stageDownloadInfoDict = new Dictionary<string, StageDownloadInformation>();
		/// <summary>
		/// Component on a separate object found by name in Awake. It holds the current tab and each
		/// tab's container position, so a newly created lobby can restore them.
		/// </summary>
		private PandaSlotsLobbyPersistentData _persistentData;	

		//Experiment Variables
		const float distanceBetweenButtons = 30.0f;

		public GameObject bottomBarObject;
		public tk2dUIItem openStoreButton;
		public tk2dUIItem openPremiumStoreButton;
		[SerializeField]
		private tk2dUIItem m_VideoPromotionBtn;
		public GameObject balanceTextObject;
		public GameObject premiumBalanceTextObject;
		public tk2dUIProgressBar levelProgress;
		public GameObject levelLabelObject;
		public GameObject levelProgressLabelObject;
		public PandaSlotsLobbyCollectButton collectButton;
		public tk2dUIItem settingsButton;
		private tk2dUIItem moreGamesButton;
		public GameObject _downloadFailedPopupPrefab;
		public GameObject coinToShootPrefab;
		public PandaFBGuiComponent m_FacecookConnectComponent;
		private bool m_isAnimated = false;
		public GameObject inboxMessageCountText;
		private ITextComponent inboxTextComponent;
		
		public tk2dUIItem inboxButton;
		public GameObject inboxMessageCountHolder;

		public GameObject coinStoreCollectIndication;
		
		private tk2dSpriteCollectionData themeCollection;

		//SWIPE Vars
		private GameObject storeButtonGraphic;
		private GoTween m_currentTween;
		public GoEaseType m_SwipeEypeType;
		public float SWIPE_ANIMATION_DURATION;

		public GameObject competitionInfoButtonObject;

		//Racing
		private SwipeAnimationComponent m_PandaRaceMachineContainer;

		[SerializeField]
		private GameObject m_pandaRaceNotActivePrefab;
		[SerializeField]
		private GameObject m_pandaRaceNoInternetConnection;

		private tk2dUIItem competitionInfoButton;
		private ITextComponent competitionTimeLeftText;
		private List<GameObject> m_ActiveRaceIndiciations = new List<GameObject>();
		private GameObject m_BonusCollectIndicationObject;
		private GameObject m_FavoriteInstructions;
		private List<string> m_FavoriteMachines;

		private ILobbyInOutAnimationController _inOutAnimationController;

		/// <summary>
		/// Props
		/// </summary>
		public GameObject raceLeaderboard { get; set; }

		public Action onPageLoad;

		private ITabProvider tabProvider;

		[SerializeField]
		private tk2dUIItem popularTabButton;
		[SerializeField]
		private tk2dUIItem allTabButton;
		[SerializeField]
		private tk2dUIItem recentTabButton;
		[SerializeField]
		private tk2dUIItem raceTabButton;
		[SerializeField]
		private tk2dUIItem favoritesTabButton;
		/// <summary>
		/// Shown by setCompetitionActive(false) over the race tab and hidden again when the race
		/// becomes active.
		/// </summary>
		[SerializeField]
		private GameObject raceTabDisableLayer;
		[SerializeField]
		private tk2dUIItem homeAllButton;

		/// <summary>
		/// Tab whose highlight, the first tk2dSprite among its children, is currently shown.
		/// onTabClick hides that highlight before showing the new one.
		/// </summary>
		private tk2dUIItem activeTabButton;

		public tk2dUIScrollableArea scrollArea;
		public GameObject machineInstantiationPoint;
		/// <summary>
		/// Local position captured in Awake. Each populateMachines pass moves the cursor back here
		/// before walking the machine list.
		/// </summary>
		private Vector3 machineInstantiationOriginalPoint;
		public GameObject machineButtonsContainer;
		/// <summary>
		/// Maps a machine name to every button created for it in the current tab; a name maps to
		/// several buttons when the list repeats it. clearMachines empties it and
		/// SetupMachineButtons fills it.
		/// </summary>
		private Dictionary<string, List<PandaSlotsLobbyMachineButton>> machineButtonsDictionary = new Dictionary<string, List<PandaSlotsLobbyMachineButton>>();

		/// <summary>
		/// Last value passed to setCompetitionActive. Race indications created afterwards start
		/// hidden while it is false.
		/// </summary>
		private bool currentCompetitionState;
		private GoTween homeAllButtonTween;
		/// <summary>
		/// Target state of the last home-button fade, so populateMachines starts a new fade only
		/// when the state actually changes.
		/// </summary>
		private bool isHomeAllButtonVisible;
		/// <summary>
		/// True while the home scroll animation runs, so the populate pass started alongside it
		/// does not fade the button back in. It is cleared when the move completes.
		/// </summary>
		private bool ignoreHomeAllButtonUpdatingFromPopulate;

		public event Action<InboxServiceUser.INBOX_OPEN_CONTEXT> onInboxClick;
		public event Action<string, float> OnDownloadProgressChange;
		public event Action<string, bool> OnDownloadComplete;

		private void Awake()
		{
			// Subscribed here; clearMachines later detaches and reattaches this handler around its
			// reset.
			scrollArea.OnScroll += onScrollingAreaScroll;

			// Default used only until the persisted tab is read a few lines below.
			CurrentTabType = eTabType.POPULAR;

			machineInstantiationOriginalPoint = machineInstantiationPoint.transform.localPosition;

			balanceText = (ITextComponent)balanceTextObject.GetComponent(typeof(ITextComponent));
			premiumBalanceText = (ITextComponent)premiumBalanceTextObject.GetComponent(typeof(ITextComponent));
			levelProgressLabel = (ITextComponent)levelProgressLabelObject.GetComponent(typeof(ITextComponent));
			levelLabel = (ITextComponent)levelLabelObject.GetComponent(typeof(ITextComponent));

			competitionTimeLeftText = competitionInfoButtonObject.GetComponentInChildren<ITextComponent>();
			competitionInfoButton = competitionInfoButtonObject.GetComponentInChildren<tk2dUIItem>();

			guiBalanceComponent = GUIBalanceComponent.Create (balanceText, gameObject);
			guiPremiumBalanceComponent = GUIBalanceComponent.Create (premiumBalanceText, gameObject);
			guiLevelComponent = new GUILevelComponent(levelProgress, levelLabel, levelProgressLabel);

			// The persistent-data object is looked up by name and created with its component only
			// when absent, so every lobby instance shares the same saved tab and positions.
			GameObject persistentDataGameObject = GameObject.Find ("LobbyPersistentData");
			if (persistentDataGameObject == null)
			{
				persistentDataGameObject = new GameObject("LobbyPersistentData");
				persistentDataGameObject.AddComponent<PandaSlotsLobbyPersistentData> ();
			}
			_persistentData = persistentDataGameObject.GetComponent<PandaSlotsLobbyPersistentData>();

			m_VideoPromotionBtn.OnClick += onVideoAdBtnClicked;

			inboxTextComponent = (ITextComponent)inboxMessageCountText.GetComponent(typeof(ITextComponent));
			inboxButton.OnClick += InboxButton_OnClick;

			// setActiveTab has to run after this assignment so that the highlight matches the
			// restored tab.
			CurrentTabType = _persistentData.m_currentTabType;
			setActiveTab();
		}

		/// <summary>
		/// Shows the highlight of the button for CurrentTabType, taken as the first tk2dSprite
		/// among its children, inactive ones included. It only turns a highlight on, so it sets the
		/// initial state; onTabClick handles switching.
		/// </summary>
		private void setActiveTab() {

			switch (CurrentTabType) {

			case eTabType.ALL:
				activeTabButton = allTabButton;
				break;
			case eTabType.FAVORITES:
				activeTabButton = favoritesTabButton;
				break;
			case eTabType.RECENT:
				activeTabButton = recentTabButton;
				break;
			case eTabType.RACE:
				activeTabButton = raceTabButton;
				break;
			case eTabType.POPULAR:
				activeTabButton = popularTabButton;
				break;
			}

			activeTabButton.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].gameObject.SetActive(true);
		}

		/// <summary>
		/// tabProvider must be stored first because onTabClick and populateMachines read it. If the
		/// restored tab is RACE but the race is disabled, disconnected or has no machines,
		/// onTabClick switches to POPULAR and already rebuilds the buttons, hence the early return.
		/// </summary>
		public override void initializeTabGui(ITabProvider tabProvider, RaceManager raceManager)
		{
			this.tabProvider = tabProvider;
			if (CurrentTabType.Equals(eTabType.RACE) && raceManager != null)
			{
				if (!raceManager.isRaceEnabled || raceManager.raceMachines == null || raceManager.raceMachines.Count <= 0 || !raceManager.isRaceConnected) {
					onTabClick (popularTabButton);
					return;
				}
				tabProvider.setCompetitionMachinesManually(raceManager.raceMachines);
			} else if (raceManager != null && raceManager.isRaceEnabled && raceManager.raceMachines != null
				&& raceManager.raceMachines.Count > 0 && raceManager.isRaceConnected) {

				// On any other tab the race machines are still handed to the provider when the
				// race is usable, so the first populate pass can mark them.
				tabProvider.setCompetitionMachinesManually (raceManager.raceMachines);
			}
										

			clearMachines ();
			populateMachines();
		}

		public override void onTabFetchingRequestComplete()
		{
			// Only the POPULAR tab is rebuilt when fetching completes; other tabs keep their
			// current buttons.
			if (tabProvider != null && CurrentTabType == eTabType.POPULAR) {
				clearMachines ();
				populateMachines ();
			}
		}

		/// <summary>
		/// Does nothing when the clicked tab is already current. Otherwise it saves the outgoing
		/// tab's container position, which clearMachines reads back when that tab is shown again,
		/// moves the highlight and rebuilds the buttons.
		/// </summary>
		public void onTabClick(tk2dUIItem sender)
		{
			eTabType newTab = resolveTabClick (sender);

			if (!newTab.Equals(CurrentTabType)) {

				_persistentData.tabTypeToContainerPositionDict [CurrentTabType] = machineButtonsContainer.transform.localPosition;

				activeTabButton.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].gameObject.SetActive(false);
				sender.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].gameObject.SetActive(true);

				activeTabButton = sender;

				CurrentTabType = newTab;
								
				clearMachines ();
				populateMachines ();
			}
		}


		/// <summary>
		/// On POPULAR this scrolls the container back to its start and fades the button out; on any
		/// other tab it switches to ALL.
		/// </summary>
		public void onHomeAllButtonClick()
		{
			if (CurrentTabType == eTabType.POPULAR) {

				// Input stays blocked until the 1-second move to Vector3.zero completes.
				ScreenManager.sharedManager ().blockInput ();

				GoTween moveTween = machineButtonsContainer.transform.localPositionTo (1, Vector3.zero);
				moveTween.setOnCompleteHandler (t => {

					ScreenManager.sharedManager().enableInput();
					ignoreHomeAllButtonUpdatingFromPopulate = false;
				});

				isHomeAllButtonVisible = false;

				if (homeAllButtonTween != null) {
					// Completing the running fade first lets its completion handler run now
					// instead of overriding this new fade later.
					homeAllButtonTween.complete();
				}

				homeAllButtonTween = homeAllButton.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].Fade (0.3f, 0.0f);

				homeAllButtonTween.setOnCompleteHandler(t2 => {
					
					// The button stops taking clicks only once it is fully faded out.
					homeAllButton.gameObject.GetComponent<tk2dUIItem>().enabled = false;
					homeAllButton.gameObject.GetComponent<Collider>().enabled = false;
				});

				Go.addTween(homeAllButtonTween);
				Go.addTween(moveTween);

				// The range -100000 to 100000 creates every column that has not been created yet,
				// so the scroll back passes no empty slots, and the flag keeps this pass from
				// re-showing the button.
				ignoreHomeAllButtonUpdatingFromPopulate = true;
				populateMachines(-100000, 100000);

			} else {

				onTabClick(allTabButton);
			}
		}

		/// <summary>
		/// When the favorites list is empty this shows the instructions popup. The popup is created
		/// once from its prefab and reused afterwards, and clearMachines hides it on every rebuild.
		/// </summary>
		private void onFavoriteSelected() {

			int favoritesCount = tabProvider.getMachinesListForTab (eTabType.FAVORITES).Count;

			if (favoritesCount == 0) {

				if(m_FavoriteInstructions != null){

					m_FavoriteInstructions.SetActive(true);

				} else {

					GameObject instructPopupPrefab = ResourceManager.sharedManager.LoadPrefab ("FavoritesInstructions", LobbyTag);
					m_FavoriteInstructions = Instantiate(instructPopupPrefab) as GameObject;
					m_FavoriteInstructions.transform.SetParent (transform);

				}
			}		
		}

		void InboxButton_OnClick ()
		{
			if(onInboxClick != null)
			{
				onInboxClick (InboxServiceUser.INBOX_OPEN_CONTEXT.LOBBY);
			}
		}

		/// <summary>
		/// Any sender that is not one of the five tab buttons maps to POPULAR.
		/// </summary>
		private eTabType resolveTabClick(tk2dUIItem sender)
		{
			if (sender == popularTabButton) {
				return eTabType.POPULAR;
			} else if (sender == allTabButton) {
				return eTabType.ALL;
			} else if (sender == recentTabButton) {
				return eTabType.RECENT;
			} else if (sender == raceTabButton) {
				return eTabType.RACE;
			} else if (sender == favoritesTabButton) {
				return eTabType.FAVORITES;
			}

			return eTabType.POPULAR;
		}

		/// <summary>
		/// Each scroll reruns populateMachines with its default range. alreadyPopulated prevents
		/// duplicates, so a scroll only adds columns that have moved into range.
		/// </summary>
		private void onScrollingAreaScroll(tk2dUIScrollableArea scrollArea) {
			populateMachines ();
		}

		/// <summary>
		/// Resets the container for CurrentTabType. It hides the home button, picks its sprite,
		/// sizes the scroll content, empties the per-tab bookkeeping, destroys every descendant
		/// except the instantiation point and restores the tab's saved position. It must run before
		/// populateMachines whenever the list may change, because alreadyPopulated is sized here
		/// from the block-size list.
		/// </summary>
		private void clearMachines() {

			if (m_FavoriteInstructions != null) {

				m_FavoriteInstructions.SetActive(false);
			}

			if (CurrentTabType == eTabType.FAVORITES) {

				onFavoriteSelected();
			}

			tk2dSprite sprite = homeAllButton.GetComponentsInChildren<tk2dSprite>(true)[0];

			if (homeAllButtonTween != null) {
				homeAllButtonTween.complete();
			}

			// The home button is made fully transparent and unclickable here; populateMachines
			// decides afterwards whether to fade it in.
			sprite.color = new Color (1,1,1,0);

			isHomeAllButtonVisible = false;

			homeAllButton.GetComponentsInChildren<tk2dUIItem>(true)[0].enabled = false;
			homeAllButton.GetComponentsInChildren<Collider>(true)[0].enabled = false;
			
			if (CurrentTabType == eTabType.POPULAR) {

				// POPULAR shows the home sprite, which scrolls back to the start; other tabs show
				// the sprite for jumping to ALL.
				sprite.SetSprite("home_btn");

			} else {
			
				sprite.SetSprite("all_btn");
			}


			List<int> blockSizes = tabProvider.getBlockSizesForTab (CurrentTabType);

			int regSizesCount = 0;
			int bigSizesCount = 0;

			// A block size of 1 is a half-height machine that shares a column with another; every
			// other size counts as a full column.
			foreach (int size in blockSizes) {
				
				if (size == 1) {
					regSizesCount++;

				} else {

					bigSizesCount++;
				}
			}

			// One flag per list entry, indexed the same way as the machine list in
			// populateMachines.
			alreadyPopulated = new bool[blockSizes.Count];

			machineButtonsDictionary.Clear();

			alreadyPlacedCompetitionMachines.Clear();

			Transform[] children = machineButtonsContainer.GetComponentsInChildren<Transform>();

			foreach (Transform child in children) {
				if (child.gameObject != machineButtonsContainer && child.gameObject != machineInstantiationPoint) {
					
					Destroy (child.gameObject);
				}
			}

			// The scroll handler is detached while content length and position are reset, so any
			// scroll callback raised here does not run populateMachines ahead of the caller.
			scrollArea.OnScroll -= onScrollingAreaScroll;

			int lineSets = 0;
			// Small machines pair up two per column and big ones take a column each. Example: 8
			// small and 2 big give 4 + 2 = 6 columns, minus 3 gives 3, so the length is 1000 + 750
			// + 150 = 1900. An empty list gives -3 and a length of 400.
			lineSets = (regSizesCount / 2 + regSizesCount % 2) + bigSizesCount;
			lineSets = lineSets - 3; //We started with a 3 line set

			scrollArea.ContentLength = 1000 + lineSets * 250;
			scrollArea.ContentLength += 150;
			machineButtonsContainer.transform.localPosition = _persistentData.tabTypeToContainerPositionDict [CurrentTabType];

			scrollArea.OnScroll += onScrollingAreaScroll;
		}

		bool[] alreadyPopulated;

		/// <summary>
		/// The default range 0 to 1200 is in world x, so only columns currently near the visible
		/// area are created.
		/// </summary>
		private void populateMachines()
		{
			populateMachines (0, 1200);
		}

		/// <summary>
		/// Walks the tab's machine list with a cursor that advances 250 units per column, computing
		/// a world position for each entry. It instantiates only entries whose x lies strictly
		/// between startRange and endRage and that are not yet flagged in alreadyPopulated. The new
		/// buttons are then registered and configured, and the home button's visibility is updated.
		/// </summary>
		private void populateMachines(float startRange, float endRage) {

			// The reset is in local space, so the cursor starts at the same spot relative to the
			// container and the computed world positions follow the current scroll offset.
			machineInstantiationPoint.transform.localPosition = machineInstantiationOriginalPoint;

			List<string> machinesList = tabProvider.getMachinesListForTab (CurrentTabType);
			List<int> blockSizes = tabProvider.getBlockSizesForTab (CurrentTabType);

			List<PandaSlotsLobbyMachineButton> machines = new List<PandaSlotsLobbyMachineButton> ();

			bool topRowTurn = true;
			int machinesPopulated = 0;
			Vector3 machineButtonsContainerPosition = machineButtonsContainer.transform.position;

			int machineIndex = 0;
			foreach (string machine in machinesList) {

				int blockSize = blockSizes[machineIndex];

				Vector3 straightLinePosition = machineInstantiationPoint.transform.position;
					
				// A small machine on the top turn goes 110 up and leaves the cursor in place; the
				// next entry, whatever its size, goes 110 down and advances the cursor 250. A big
				// machine on the top turn sits on the cursor line and advances it 250. Example:
				// sizes 1,1,2 give top at x, bottom at x, then big at x+250.
				if (topRowTurn) {

					if (blockSize == 1) {
						
						straightLinePosition = straightLinePosition + new Vector3 (0, 110, 0);
						topRowTurn = false;

					} else {
						machineInstantiationPoint.transform.position = machineInstantiationPoint.transform.position + new Vector3 (250, 0, 0);
					}

				} else {

					straightLinePosition = straightLinePosition - new Vector3 (0, 110, 0);
					topRowTurn = true;

					machineInstantiationPoint.transform.position = machineInstantiationPoint.transform.position + new Vector3 (250, 0, 0);
				}

				// Example: a column whose world x is 1300 is skipped by the default range and
				// created on a later scroll pass once its x drops below 1200.
				bool shouldInstantiate = alreadyPopulated[machineIndex] == false && (startRange < straightLinePosition.x && straightLinePosition.x < endRage);

				if (shouldInstantiate) {
					
					GameObject machineButtonPrefab = ResourceManager.sharedManager.LoadPrefab (machine, LobbyTag);
					GameObject machineButtonObject = Instantiate (machineButtonPrefab) as GameObject;

					// A prefab whose instance name contains "moregames" gets its click wired to
					// the more-games handler.
					if(machineButtonObject.name.Contains("moregames")){

						UpdateMoreGamesButton(machineButtonObject);
					}

					machineButtonObject.transform.position = straightLinePosition;

					PandaSlotsLobbyMachineButton actualMachineButton = machineButtonObject.GetComponent<PandaSlotsLobbyMachineButton>();
					if(actualMachineButton != null && actualMachineButton.hasProgressiveJackpots)
					{
						// Progressive jackpot values come from the PandaLobby component on this
						// object's parent.
						transform.parent.GetComponent<PandaLobby>().setProgressiveJackpotForMachineButton(machineButtonObject.GetComponent<PandaSlotsLobbyMachineButton>());
					}
					machineButtonObject.transform.parent = machineButtonsContainer.transform;
					
					if(actualMachineButton != null){
						
						machines.Add(actualMachineButton);
						machinesPopulated++;
					}
					
					// The flag is set even when the prefab lacks a machine-button component, so
					// the same entry is not instantiated again.
					alreadyPopulated [machineIndex] = true;
				}


				machineIndex++;
			}

			// Buttons created after a download started are put into the downloading state with the
			// stored progress.
			foreach(PandaSlotsLobbyMachineButton button in machines){
				if(button != null) {
					string machineName = button.machineName;
					if(stageDownloadInfoDict.ContainsKey(machineName))
					{
						button.setStageDownloadStatus(true);
						button.setStageDownloadProgress(stageDownloadInfoDict[machineName].downloadProgress);
					}

				}
			}

			// SetupMachineButtons must come first so the dictionary contains the new buttons;
			// requirements, lock states and race indications are then applied across all
			// registered buttons.
			SetupMachineButtons (machines);
			setupMachinesUsingRequirements (listOfRequirements);
			UpdateLockStates ();

			SetupCompetitionMachines (tabProvider.getCompetitionMachines());

			//Home all button handling
			if (!ignoreHomeAllButtonUpdatingFromPopulate) {

				// The button shows when the container is within 100 units of its right end, or
				// when the content is at most 100 longer than the view. Example: view 1200,
				// content 1900 and x -650 give 1200 - 1900 + 650 = -50, which is at least -100, so
				// it shows.
				if(scrollArea.VisibleAreaLength - scrollArea.ContentLength - machineButtonsContainer.transform.localPosition.x >= -100
					|| scrollArea.ContentLength - scrollArea.VisibleAreaLength <= 100) {
					if (!isHomeAllButtonVisible) {
						
						isHomeAllButtonVisible = true;
						
						if (homeAllButtonTween != null) {
							homeAllButtonTween.complete();
						}
						
						homeAllButtonTween = homeAllButton.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].Fade (0.3f, 1.0f);
						
						homeAllButtonTween.setOnCompleteHandler(tween => {
							
							homeAllButton.gameObject.GetComponent<tk2dUIItem>().enabled = true;
							homeAllButton.gameObject.GetComponent<Collider>().enabled = true;
							
						});
						
						Go.addTween(homeAllButtonTween);
					}
				} else {

					if (isHomeAllButtonVisible) {

						isHomeAllButtonVisible = false;

						if (homeAllButtonTween != null) {
							homeAllButtonTween.complete();
						}
						homeAllButtonTween = homeAllButton.gameObject.GetComponentsInChildren<tk2dSprite>(true)[0].Fade (0.3f, 0.0f);

						homeAllButtonTween.setOnCompleteHandler(tween => {

							homeAllButton.gameObject.GetComponent<tk2dUIItem>().enabled = false;
							homeAllButton.gameObject.GetComponent<Collider>().enabled = false;

						});

						Go.addTween(homeAllButtonTween);
					}
				}	
			}

			// Raised after every pass, scroll-driven passes included.
			if(onPageLoad != null) {
				onPageLoad();
			}

		}

		/// <summary>
		/// Keeps the latest more-games button so SetUIStatus and OnDestroy can reach it.
		/// </summary>
		void UpdateMoreGamesButton (GameObject buttonObject)
		{
			moreGamesButton = buttonObject.GetComponent<tk2dUIItem>();
			moreGamesButton.OnClick += onMoreGamesPress;
		}

		/// <summary>
		/// Registers new buttons under their machine name, then rewires callbacks and favorite
		/// flags on every registered button, including those from earlier passes.
		/// </summary>
		private void SetupMachineButtons (List<PandaSlotsLobbyMachineButton> machineButtons)
		{
			foreach (PandaSlotsLobbyMachineButton machineButton in machineButtons) {
				string machineName = machineButton.machineName;
				if (!machineButtonsDictionary.ContainsKey (machineName)) {
					machineButtonsDictionary.Add (machineName, new List<PandaSlotsLobbyMachineButton> ());
				}

				machineButtonsDictionary [machineName].Add (machineButton);
			}

			List<string> favoriteMachines = new List<string> (tabProvider.getMachinesListForTab (eTabType.FAVORITES));


			foreach (List<PandaSlotsLobbyMachineButton> machineButtonsSet in machineButtonsDictionary.Values) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsSet) {
					machineButton.RequestTag = LobbyTag;
					// Assignment rather than += replaces any earlier handler, so repeated populate
					// passes do not stack callbacks on older buttons.
					machineButton.onMachinePress = ((string name) => {
						onMachineButtonPress (machineButton);
					});
					machineButton.onMachineFavoritePress = ((string name, Lobby.eFavoriteMachineAction action) => {
						onMachineFavoritePress (machineButton, action);
					});

					// The favorite flag is refreshed on every pass, so a change to the favorites
					// list reaches buttons that already exist.
					machineButton.IsFavoriteMachine = favoriteMachines.Contains (machineButton.machineName);
				}
			}

			// Download indications are added only to this pass's buttons and only to those whose
			// stage is not already downloading.
			foreach (PandaSlotsLobbyMachineButton machineButton in machineButtons) {
				if(!stageDownloadInfoDict.ContainsKey(machineButton.machineName)){
					setDownloadIndicationForButton(machineButton);			
				}
			
			}
		}





		/// <summary>
		/// Machine names that have received race indications since the last clear, so later
		/// populate passes do not add a second indication.
		/// </summary>
		private List<string> alreadyPlacedCompetitionMachines = new List<string>();
		/// <summary>
		/// Last array passed to setCompetitionMachinesByName.
		/// </summary>
		private string[] competitionMachines;

		/// <summary>
		/// Adds one race indication to each registered button of every named machine that is not
		/// yet marked as placed. Machines without a created button are skipped and get their
		/// indication on a later pass, once populateMachines has created them.
		/// </summary>
		private void SetupCompetitionMachines(string[] machines) {

			if (machines != null) {

				GameObject indicationPrefab = ResourceManager.sharedManager.LoadPrefab ("ActiveCompetitionIndication");

				foreach (string machineName in machines) {

					if (machineButtonsDictionary.ContainsKey (machineName)) {
				
						if (!alreadyPlacedCompetitionMachines.Contains(machineName)) {
							foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {

								Transform currentMachine = machineButton.transform;
								
								GameObject competitionIndication = Instantiate (indicationPrefab) as GameObject;
								competitionIndication.transform.SetParent (currentMachine, false);
								// Indications are created hidden while the race is inactive;
								// setCompetitionActive toggles every stored indication later.
								if (!currentCompetitionState)
								{
									competitionIndication.SetActive(false);
								}
													
								m_ActiveRaceIndiciations.Add(competitionIndication);

								alreadyPlacedCompetitionMachines.Add(machineName);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the timed-unlock indication on every registered button. A machine shows it
		/// only when it is in the claimed-unlock list and its stage is not open; otherwise it is
		/// hidden with a time of 0.
		/// </summary>
		private void updateTimedUnlockedLayer()
		{
			foreach (string machineName in machineButtonsDictionary.Keys)
			{
				int timeLeft = AppEnvironment.instance.featuredMachineManager.getTimeLeftForMachineUnlock(machineName);
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {

					if (Array.Exists(AppEnvironment.instance.featuredMachineManager.unlockedClaimedMachines, (string unlockedMachine) => unlockedMachine == machineName))
					{
						if (LobbyPersistentData.instance.IsStageOpen(machineName))
						{
							machineButton.machineLockLayer.SetTimedUnlockIndication(false, timeLeft);
						}
						else
						{
							machineButton.machineLockLayer.SetTimedUnlockIndication(true, timeLeft);
						}
					}
					else
					{
						machineButton.machineLockLayer.SetTimedUnlockIndication(false, 0);
					}
				}
			}
		}

		/// <summary>
		/// The race tab is not subscribed here; setCompetitionActive adds and removes that handler
		/// as the race state changes.
		/// </summary>
		void Start ()
		{
			storeButtonGraphic = openStoreButton.GetComponentInChildren<tk2dSprite> ().gameObject;

			// Timed-unlock indications refresh on each machine time update from the manager;
			// OnDestroy removes this handler.
			AppEnvironment.instance.featuredMachineManager.onMachineTimeUpdate += updateTimedUnlockedLayer;

			openStoreButton.OnClick += onOpenStorePress;
			openPremiumStoreButton.OnClick += OnOpenPremiumStorePress;
			collectButton.OnCollectPress += onCollectPress;

			settingsButton.OnClick += onSettingsPress;

			competitionInfoButton.OnClick += onCompetitionInfoPress;

			homeAllButton.OnClick += onHomeAllButtonClick;

			//TABS
			popularTabButton.OnClickUIItem += onTabClick;
			allTabButton.OnClickUIItem += onTabClick;
			recentTabButton.OnClickUIItem += onTabClick;
			favoritesTabButton.OnClickUIItem += onTabClick;

			// The tier popup handler is wired only when the tier component is assigned, and
			// OnDestroy checks the same condition.
			if (balanceTierComponentUI != null)
			{
				balanceTierComponentUI.onPopupClicked += onBalanceTierPopupClick;
			}

			if (m_FacecookConnectComponent != null)
			{
				m_FacecookConnectComponent.Create(onFbConnectButtonPress);
			}

		}

		void onCompetitionInfoPress() {

			OnCompetitionInfoPress ();
		}

		/// <summary>
		/// The indication is parented to the bottom bar with its local transform kept, and its
		/// reference is stored so destroyBonusCollectIndiciation can fade it out.
		/// </summary>
		public override void showBonusCollectIndiciation(string requestTag)
		{
			//Setup the bonus collect indication.
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("BonusCollectIndication", requestTag);
			GameObject bonusCollectIndication = Instantiate(prefab) as GameObject;
			bonusCollectIndication.transform.SetParent(bottomBarObject.transform, false);
			m_BonusCollectIndicationObject = bonusCollectIndication;
		}

		public override void destroyBonusCollectIndiciation()
		{
			// The indication is faded over 0.5 seconds and destroyed only when the fade completes.
			if (m_BonusCollectIndicationObject != null) {
				SpriteRenderer indicationRenderer = m_BonusCollectIndicationObject.GetComponentInChildren<SpriteRenderer>();
				GoTween fadeOutTween = indicationRenderer.Fade(0.5f, 0);

				fadeOutTween.setOnCompleteHandler(t => {Destroy(m_BonusCollectIndicationObject);});
				Go.addTween(fadeOutTween);
			}
				
		}

		public override void setCompetitionMachinesByName(string[] machines) {
			
			// Stored, then applied at once to buttons already created.
			competitionMachines = machines;
			SetupCompetitionMachines(machines);
		}

		public GameObject downloadIndicationPrefab;
		/// <summary>
		/// Adds a download marker to a button whose stage appears in the configured requirements
		/// and still needs downloading. A stage with no requirements entry gets no marker.
		/// </summary>
		void setDownloadIndicationForButton (PandaSlotsLobbyMachineButton machineButton)
		{
			string machineName = machineButton.machineName;

			StageRequirements req = GameConfig.data.STAGES_REQUIREMENTS.Find( x => x.stageName.Equals(machineName));
			if(req != null){
				if(AssetBundleManager.instance.needToDownloadStage(req))
				{
					GameObject downloadIndication = Instantiate(downloadIndicationPrefab) as GameObject;
					// The offset places the marker 7 units up and 1.1 toward negative z from the
					// button, and parenting keeps it with the button, so it is destroyed together
					// with the button.
					downloadIndication.transform.position = machineButton.transform.position + new Vector3(0, 7f, -1.1f);
					downloadIndication.transform.parent = machineButton.transform;
					machineButton.downloadIndication = downloadIndication;
				}
			}
		}

		public override void clearCompetitionIndications() {

			// Clearing the placed-names list as well lets the next SetupCompetitionMachines call
			// add indications to those machines again.
			foreach (GameObject indication in m_ActiveRaceIndiciations) {
				Destroy (indication);
			}

			m_ActiveRaceIndiciations.Clear ();
			alreadyPlacedCompetitionMachines.Clear ();

		}

		public override void setCompetitionTimeLeft(string formattedTime) {
		
			competitionTimeLeftText.text = formattedTime;
		}

		/// <summary>
		/// Enables or disables the race tab and shows or hides every race indication, then records
		/// the state for indications created later.
		/// </summary>
		public override void setCompetitionActive(bool active)
		{
			if (active) {
				
				// Removing before adding leaves exactly one subscription, however many times this
				// is called with true.
				raceTabButton.OnClickUIItem -= onTabClick;
				raceTabButton.OnClickUIItem += onTabClick;

				raceTabDisableLayer.SetActive(false);

			} else {
				
				raceTabButton.OnClickUIItem -= onTabClick;
				raceTabDisableLayer.SetActive(true);
			}

			foreach (GameObject indication in m_ActiveRaceIndiciations) {

				if (indication != null) {
					
					indication.SetActive (active);
				}
			}

			currentCompetitionState = active;
		}

		public override void setCompetitionNoConnectionState ()
		{
			// The race tab is left before it is disabled, and the user is told why.
			if (CurrentTabType.Equals (eTabType.RACE)) {
				onTabClick (popularTabButton);
				showRaceNoConnection();
			}

			setCompetitionActive(false);
		}

		public override void setCompetitionOverState ()
		{
			// Same flow as the no-connection case, with the not-active popup.
			if (CurrentTabType.Equals (eTabType.RACE)) {
				onTabClick (popularTabButton);
				showRaceNotActive();
			}

			setCompetitionActive(false);
		}

		public override void SetActiveFacebookConnectIncenative(bool isActive)
		{
				
		}

		public void UpdateFacebookConnectState(bool isActive, Player player)
		{
			if (m_FacecookConnectComponent != null)
			{
				m_FacecookConnectComponent.UpdateState(isActive, player);
			}
		}

		void onFbConnectButtonPress() {

			OnFacebookPress ();
		}

		void onCollectPress()
		{
			OnCollectPress();
		}

		void onSettingsPress() {

			OnSettingsPress ();
		}

		void onMoreGamesPress()
		{
			OnMoreGamesPress();
		}
		
		private List<StageRequirements> listOfRequirements;

		public override void setStagesRequirements (List<StageRequirements> listOfRequirements)
		{
			// Stored so that later populate passes can apply the requirements to newly created
			// buttons.
			this.listOfRequirements = listOfRequirements;
			setupMachinesUsingRequirements (listOfRequirements);
		}

		/// <summary>
		/// Sets the lock text on each registered button whose stage has a requirements entry; a
		/// null list leaves the buttons untouched.
		/// </summary>
		private void setupMachinesUsingRequirements(List<StageRequirements> listOfRequirements)
		{
			if (listOfRequirements == null) {
				return;
			}
			foreach (string machineName in machineButtonsDictionary.Keys) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {

					string stageName = machineButton.machineName;

					StageRequirements currentStageRequirements = listOfRequirements.Find(requirements => requirements.stageName == stageName);

					if (currentStageRequirements != null) {
						
						string machineLockText = getLockedString(currentStageRequirements.requiredLevel, currentStageRequirements.requiredBalance);

						machineButton.init (machineLockText);
					}
				}
			}
		}

		/// <summary>
		/// Applies to buttons already created; buttons created by later passes are not affected.
		/// </summary>
		public override void setStagesButtonEnabledStatus (bool isEnabled)
		{
			foreach (string machineName in machineButtonsDictionary.Keys) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {
					machineButton.setButtonStatus (isEnabled);
				}
			}
		}

		public override void runStageEnterAnimationSequence(System.Action onCompletion)
		{
			_inOutAnimationController.RunStageEnterAnimationSequence(onCompletion);
		}
		
		public override void runStageExitAnimationSequence(System.Action onCompletion)
		{
			_inOutAnimationController.RunStageExitAnimationSequence(onCompletion);
		}
		
		public override void setLevelProgress (int level, long progress)
		{
			guiLevelComponent.setScore(progress, level);
		}
		
		public override void setLevel (int level)
		{
			guiLevelComponent.setLevel(level);
		}
		
		Dictionary<string, bool> stageLockState = new Dictionary<string, bool>();

		public override void setStageLockState (string stageName, bool isLocked)
		{
			// Stored per stage so that later populate passes, through UpdateLockStates, apply it
			// to new buttons.
			stageLockState [stageName] = isLocked;
			UpdateLockStates ();
		}

		/// <summary>
		/// Buttons whose machine has no recorded lock state keep their current lock display; the
		/// timed-unlock layer is refreshed afterwards.
		/// </summary>
		private void UpdateLockStates()
		{
			foreach (string machineName in machineButtonsDictionary.Keys) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {

					if (stageLockState.ContainsKey (machineName)) {
						machineButton.updateLockState (stageLockState[machineName]);
					}
				}
			}

			updateTimedUnlockedLayer();
		}

		/// <summary>
		/// A stage with no recorded state counts as locked.
		/// </summary>
		public bool isStageLocked (string stageName)
		{
			return (!stageLockState.ContainsKey (stageName) || stageLockState [stageName]);
		}
		
		public override  void setCollectState (bool canCollect, string collectTimeString)
		{
			collectButton.Display (canCollect, collectTimeString);
            collectButton.setEnabled(canCollect);
		}

		public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore)
		{
			// The start animation runs only when the indication turns on from an inactive state,
			// and the store button's graphic stays hidden for as long as the indication shows.
			if((CoinStoreManager.instance.canStoreBeDsiplayed && canCollect) != false)
			{
				if(coinStoreCollectIndication.activeSelf == false)
				{
					coinStoreCollectIndication.GetComponent<CoinStoreCollectIndicationAnimation>().runStartAnimation(hasTakenCoinStoreBonusBefore);
					coinStoreCollectIndication.SetActive(true);
				}

				storeButtonGraphic.SetActive(false);
			}
			else
			{
				coinStoreCollectIndication.SetActive(false);
				storeButtonGraphic.SetActive(true);
			}

		}

		public override void disableCoinStoreCollectIndication()
		{
			coinStoreCollectIndication.GetComponent<CoinStoreCollectIndicationAnimation>().disableIndication();
		}

		public override  void setBalance (long balance)
		{
			guiBalanceComponent.setBalance (balance, 1f);
		}
		
		public override void setBalanceImmediate (long balance)
		{
			guiBalanceComponent.setImmediate (balance);
		}
		
		public override void setBalance (long balance, float duration)
		{
			guiBalanceComponent.setBalance (balance, duration);
		}

		public override void setPremiumBalance(long balance)
		{
			guiPremiumBalanceComponent.setBalance (balance, 1f);
		}
		
		public override void setPremiumBalanceImmediate(long balance)
		{
			guiPremiumBalanceComponent.setImmediate (balance);
		}
		
		public override void setPremiumBalance (long balance, float duration)
		{
			guiPremiumBalanceComponent.setBalance (balance, duration);
		}
		
		public void addToDisplayedBalance (long coinsValue, float duration)
		{
			guiBalanceComponent.addToDisplayedBalance (coinsValue, duration);
		}
		
		/// <summary>
		/// Chains 15 coin flights from the collect button to the balance text. Example: 1.5 seconds
		/// gives 0.1 seconds per flight and a delay of 0.5 * 1.35 / 15 = 0.045, so the chain runs
		/// 15 * 0.145 = 2.175 seconds.
		/// </summary>
		public override  void shootCoinsAnimation()
		{
			int coinsToShoot = 15;
			float animationDuration = 1.5f;

			//Animation timing magic
			float maxDurationPart = 0.9f * animationDuration;
			float durationPerCoin = (animationDuration)/coinsToShoot;
			float delayBetweenCoins = 0.5f * (maxDurationPart/coinsToShoot);
			
			GoTweenChain animationChain = new GoTweenChain();
			for (int i = 0; i < coinsToShoot; i++) {
				
				// Every coin is instantiated here at once and stays inactive until its tween
				// begins.
				animationChain.append(getShootingCoinTween(collectButton.transform.position, balanceText.transform.position, durationPerCoin, coinToShootPrefab));
				animationChain.appendDelay(delayBetweenCoins);
			}

			animationChain.play();
		}
		
		public override void shootCoinsAnimationFromPosition (Vector3 shootingSourcePosition)
		{
			if (balanceText != null)
			{
				// The source is moved 1 unit toward negative z, and the destination takes that
				// same z, so the flight stays in one depth plane.
				Vector3 sourcePosition = shootingSourcePosition - new Vector3(0, 0, 1);
				Vector3 destinationPosition = new Vector3(balanceText.transform.position.x, balanceText.transform.position.y, sourcePosition.z);
				Tools.ShootCoinsAt(sourcePosition, destinationPosition, 1f, 7, this);
			}
                
		}
		
		public override  void shootPremiumCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
		{
			if (premiumBalanceText != null)
			{
				Vector3 sourcePosition = shootingSourcePosition - new Vector3(0, 0, 1);
				Vector3 destinationPosition = new Vector3(premiumBalanceText.transform.position.x, premiumBalanceText.transform.position.y, sourcePosition.z);
				Tools.ShootPremiumCoinsAt(sourcePosition, destinationPosition, 1f, 7, this);
			}

		}
		
		/// <summary>
		/// Creates an inactive coin at the source that appears when its tween begins and is
		/// destroyed with a sound when it lands. The caller must add the tween to a chain or start
		/// it, or the coin is never shown or removed.
		/// </summary>
		private GoTween getShootingCoinTween(Vector3 fromPosition, Vector3 toPosition, float duration, GameObject prefab)
		{
			GameObject coin = Instantiate(prefab) as GameObject;
			coin.SetActive(false);
			
			coin.transform.position = fromPosition;
			
			GoTween coinLand = coin.transform.positionTo(duration, toPosition);
			coinLand.setOnBeginHandler(t => coin.SetActive(true));
			coinLand.setOnCompleteHandler(t => 
                {
                    SoundManager.sharedManager().playEffect("Sounds/coin_hit_balance_tune");
                    DestroyImmediate(coin.gameObject);
                });
			return coinLand;
		}


		public void setInboxMessagesCount(int count)
		{
            // The counter holder is hidden for a count of zero or below, but the text is still
            // updated.
            if (0 < count)
            {
                inboxMessageCountHolder.SetActive(true);
            }
            else
            {
                inboxMessageCountHolder.SetActive(false);
            }
			inboxTextComponent.text = count.ToString();
		}
		
		/// <summary>
		/// Stored progress is updated only for stages registered by onStageDownloadStarted, while
		/// listeners and buttons receive every report.
		/// </summary>
		public override void setStageDownloadProgress (string stageName, float progress)
		{
			if (stageDownloadInfoDict.ContainsKey(stageName) == true)
			{
				stageDownloadInfoDict[stageName].downloadProgress = progress;
			}
			
			if(OnDownloadProgressChange != null)
			{
				OnDownloadProgressChange(stageName, progress);
			}
			
			if (machineButtonsDictionary.ContainsKey (stageName)) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[stageName]) {
					// A button not yet in the downloading state is switched into it on the first
					// progress above zero.
					if(machineButton.isDownloading == false && progress > 0f)
					{
						machineButton.onStageDownloadStarted();
					}
					
					machineButton.setStageDownloadProgress(progress);
				}
			}
		}
		
		/// <summary>
		/// The stage is removed from the tracking dictionary before any notification, so populate
		/// passes stop restoring its downloading state.
		/// </summary>
		public override  void onStageDownloadCompleted (string stageName, bool downloadSucceeded, string resultString)
		{
			if (stageDownloadInfoDict.ContainsKey(stageName) == true)
			{
				stageDownloadInfoDict.Remove(stageName);
			}
			
			if(OnDownloadComplete != null)
			{
				OnDownloadComplete(stageName, downloadSucceeded);
			}
			
			// On failure the buttons receive the result only after the failure popup is closed.
			if (downloadSucceeded == false)
			{
				ShowDownloadFailedPopup(
					()=>
					{
						if(machineButtonsDictionary.ContainsKey(stageName))
						{
							foreach(PandaSlotsLobbyMachineButton button in machineButtonsDictionary[stageName])
							{
								button.onStageDownloadCompleted(downloadSucceeded, resultString);
							}
						}
					});
				
				
			}
			else
			{
				if (machineButtonsDictionary.ContainsKey (stageName)) {
					foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[stageName]) {
						machineButton.onStageDownloadCompleted (downloadSucceeded, resultString);
					}
				}
			}
		}
		
		public void HandleChapterDownloadCompletion(string stageName, bool downloadSucceeded, string resultString)
		{
			if (downloadSucceeded == false)
			{
				// On a failed chapter download the lobby controls are re-enabled before the
				// failure popup opens.
				SetUIStatus(true);
				ShowDownloadFailedPopup(null);
			}
		}
		
		/// <summary>
		/// The popup is parented to this lobby and moved 10 units toward negative z; onClose may be
		/// null and is invoked only when set.
		/// </summary>
		private void ShowDownloadFailedPopup(System.Action onClose)
		{
			GameObject downloadFailedPopup = Instantiate(_downloadFailedPopupPrefab) as GameObject;
			downloadFailedPopup.transform.parent = transform;
			Vector3 popupPosition = downloadFailedPopup.transform.position;
			popupPosition.z = popupPosition.z - 10f;
			downloadFailedPopup.transform.position = popupPosition;
			
			IDownloadFailedPopup popupScript = (IDownloadFailedPopup)downloadFailedPopup.GetComponent(typeof(IDownloadFailedPopup));
			popupScript.Show(()=> {if(onClose != null){onClose();}});
		}
		
		public override void runStageLaunchAnimationSequence (string stageName, System.Action onComplete)
		{
			// Completion is reported immediately; a null callback throws.
			onComplete();
		}
		
		public override void runStageLockedAnimationSequence (string stageName, System.Action onComplete)
		{
		}
		
		/// <summary>
		/// Records the download so buttons created later can show it. Dictionary.Add throws if the
		/// stage is already registered, so each start must be followed by onStageDownloadCompleted
		/// before the next start.
		/// </summary>
		public override void onStageDownloadStarted (string stageName)
		{
			StageDownloadInformation stageDownloadInformation = new StageDownloadInformation();
			
			stageDownloadInformation.downloadProgress = 0f;
			stageDownloadInformation.isDownloading = true;
			
			stageDownloadInfoDict.Add(stageName, stageDownloadInformation);
			
			if (machineButtonsDictionary.ContainsKey (stageName)) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[stageName]) {
					machineButton.onStageDownloadStarted ();
				}
			}
		}
		
		public override void SetUIStatus (bool enabled)
		{
			openStoreButton.enabled = enabled;
			collectButton.setEnabled(enabled);
			settingsButton.enabled = enabled;
			
			// The more-games button exists only after a populate pass has created the more-games
			// entry.
			if (moreGamesButton != null) {
			
				moreGamesButton.enabled = enabled;
			}
			
			competitionInfoButton.enabled = enabled;
			
			foreach (List<PandaSlotsLobbyMachineButton> machineButtonSet in machineButtonsDictionary.Values) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonSet) {
					machineButton.setButtonStatus (enabled);
				}
			}
		}
		
		public override void setStageDownloadStatus (string stageName, bool isDownloading)
		{
			if (machineButtonsDictionary.ContainsKey (stageName)) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[stageName]) {
					machineButton.setStageDownloadStatus (isDownloading);
				}
			}
		}

		public override bool ShouldEnterStageAfterDownload (string stageName)
		{
			// True only when the stage has a button in the current tab's layout.
			return machineButtonsDictionary.ContainsKey(stageName) ? true : false;
		}

		void onMachineButtonPress (PandaSlotsLobbyMachineButton machineButton)
		{
			if (m_currentTween != null) {
				// Finishing the running tween before leaving keeps it from running on after the
				// press.
				m_currentTween.complete();
			}

			// Saves the tab and scroll position so that the next Awake restores them.
			setPersistentData();

			OnMachinePress (machineButton.machineName);
		}

		void onMachineFavoritePress (PandaSlotsLobbyMachineButton machineButton, Lobby.eFavoriteMachineAction action)
		{
			List<string> favoriteMachines = tabProvider.getMachinesListForTab(eTabType.FAVORITES);

			// An action is acted on only when it changes membership, so repeated add or remove
			// presses do nothing.
			bool shouldAdd = (action == Lobby.eFavoriteMachineAction.AddedMachineToFavorites) && !favoriteMachines.Contains (machineButton.machineName);
			bool shouldRemove = (action == Lobby.eFavoriteMachineAction.RemovedMachineFromFavorites) && favoriteMachines.Contains (machineButton.machineName);

			if (shouldAdd || shouldRemove) {
				//Notify about the change
				OnMachineFavoritePress (machineButton.machineName);

				//Unpopulate machines and repopulate if we are in favourite mode
				if (CurrentTabType == eTabType.FAVORITES) {
					clearMachines ();
					populateMachines ();

					//Handle container position
					if (scrollArea.VisibleAreaLength - scrollArea.ContentLength > machineButtonsContainer.transform.localPosition.x) {

						//If we currently go too far in the left
						if (scrollArea.VisibleAreaLength - scrollArea.ContentLength > 0) {
							
							// After a removal shortens the content and the container sits past the
							// new right end: if the content is now shorter than the view, the
							// container returns to the start.
							machineButtonsContainer.transform.localPosition = Vector3.zero;

						} else { //Go to the far right

							// Otherwise the container is right-aligned. Example: view 1200,
							// content 1650 and x -650 give -450 > -650, so it moves to x = -450.
							machineButtonsContainer.transform.localPosition = new Vector3(scrollArea.VisibleAreaLength - scrollArea.ContentLength, 0, 0);
						}

						// The clamped position is saved because the following clearMachines
						// restores the position from persistent data.
						_persistentData.tabTypeToContainerPositionDict [CurrentTabType] = machineButtonsContainer.transform.localPosition;
					}

					// Rebuilt again because populate positions depend on the container position,
					// which may have just changed.
					clearMachines ();
					populateMachines ();
				}
			}
		}	
		
		void onOpenStorePress()
		{
			OnOpenStore();
		}

		void OnOpenPremiumStorePress()
		{
			OnOpenPremiumStore();
		}

		/// <summary>
		/// The required level takes priority over the required balance. Example: level 10 with
		/// balance 5000 gives "10"; level 0 with balance 5000 gives the formatted balance; both
		/// zero give an empty string.
		/// </summary>
		protected override string getLockedString (int requiredLevel, long requiredBalance)
		{
		
			if (requiredLevel > 0) {
				
				return requiredLevel.ToString ();

			} else if (requiredBalance > 0) {

				return Tools.getNumericFormatString(requiredBalance);
			}

			return string.Empty;
		}

		void OnDestroy()
		{
			// The manager outlives this lobby, so its handler is removed here.
			AppEnvironment.instance.featuredMachineManager.onMachineTimeUpdate -= updateTimedUnlockedLayer;

			openStoreButton.OnClick -= onOpenStorePress;
			openPremiumStoreButton.OnClick -= OnOpenPremiumStorePress;
			collectButton.OnCollectPress -= onCollectPress;
			
			settingsButton.OnClick -= onSettingsPress;

			// The more-games button is null if no populate pass created it.
			if (moreGamesButton != null)
			{
				moreGamesButton.OnClick -= onMoreGamesPress;
			}
			
			competitionInfoButton.OnClick -= onCompetitionInfoPress;

			scrollArea.OnScroll -= onScrollingAreaScroll;
			m_VideoPromotionBtn.OnClick -= onVideoAdBtnClicked;

			homeAllButton.OnClick -= onHomeAllButtonClick;

			popularTabButton.OnClickUIItem -= onTabClick;
			allTabButton.OnClickUIItem -= onTabClick;
			recentTabButton.OnClickUIItem -= onTabClick;
			favoritesTabButton.OnClickUIItem -= onTabClick;

			balanceText = null;

			if (balanceTierComponentUI != null)
			{
				balanceTierComponentUI.onPopupClicked -= onBalanceTierPopupClick;
			}
		}

		public void showRaceNotActive() {
			
			Instantiate(m_pandaRaceNotActivePrefab);
		}

		public void showRaceNoConnection() {
			
			Instantiate(m_pandaRaceNoInternetConnection);
		}

		public void showVideoPromotion() {

			if (m_VideoPromotionBtn != null) {
				m_VideoPromotionBtn.gameObject.SetActive(true);
			}
		}

		public void hideVideoPromotion() {

			m_VideoPromotionBtn.gameObject.SetActive(false);
		}

		public Action OnVideoAdBtnClicked;
		private void onVideoAdBtnClicked() {

			if (OnVideoAdBtnClicked != null) {

				OnVideoAdBtnClicked();
			}

		}

		public List<PandaSlotsLobbyMachineButton> getMachineSettingsForProgressiveJackpotMachines()
		{
			List<PandaSlotsLobbyMachineButton> machineButtonsForProgressiveJackpotMachines = new List<PandaSlotsLobbyMachineButton> ();
			foreach (string machineName in machineButtonsDictionary.Keys) {
				foreach (PandaSlotsLobbyMachineButton machineButton in machineButtonsDictionary[machineName]) {
					if(machineButton.hasProgressiveJackpots) {
						machineButtonsForProgressiveJackpotMachines.Add(machineButton);
					}
				}
			}
			return machineButtonsForProgressiveJackpotMachines;
		}

		public override void OnShowDailyBonus(string resourceRequestTag, Player player, Action<long> onFBconnectDone, Action<long> onDailyBonusWin)
		{
			
		}

		public Vector3 getVideoButtonPosition()
		{
			return m_VideoPromotionBtn.gameObject.transform.position;
		}

		public Vector3 getFacebookConnectPosition()
		{
			return m_FacecookConnectComponent.gameObject.transform.position;
		}

		public override Vector3 getCollectButtonPosition() {

			return collectButton.transform.position;
		}

		public void setPersistentData()
		{
			// Called before entering a machine so that the next lobby instance restores this tab
			// and scroll offset.
			_persistentData.tabTypeToContainerPositionDict[CurrentTabType] = machineButtonsContainer.transform.localPosition;
			_persistentData.m_currentTabType = CurrentTabType;
		}

		public PandaBalanceTierComponentUI balanceTierComponentUI;
		public Action<GameObject> onBalanceTierClicked;
		public void setBalanceTier(int tier, bool isMaxTier, float progress)
		{
			balanceTierComponentUI.setTier (tier, progress, isMaxTier);
		}

		/// <summary>
		/// Hides the tier widget and shifts the level, gems and coins objects by its movement
		/// vector. Calling it again shifts them again.
		/// </summary>
		public void disableTierSystem()
		{
			balanceTierComponentUI.gameObject.SetActive(false);
			balanceTierComponentUI.levelObj.transform.localPosition += balanceTierComponentUI.movementVector;
			balanceTierComponentUI.gemsObj.transform.localPosition += balanceTierComponentUI.movementVector;
			balanceTierComponentUI.coinsObj.transform.localPosition += balanceTierComponentUI.movementVector;
		}

		public void setTierSystemCollectedPremiumAmount(long amount)
		{
			balanceTierComponentUI.setAccumulatedPremiumAmount(amount);
		}

		/// <summary>
		/// Forwards the tier component's object to any subscriber of onBalanceTierClicked.
		/// </summary>
		private void onBalanceTierPopupClick()
		{
			if (onBalanceTierClicked != null) {
				onBalanceTierClicked(balanceTierComponentUI.gameObject);
			}
		}
	}
}
