/*
 * Runs a paged lobby screen: machine-button pages are laid out side by side at PAGE_LENGTH
 * spacing, and up to five page instances around the current page are kept alive, with indices
 * wrapping at both ends. Next/previous buttons and swipes tween VegasSlotsMachineButtonsHost by a
 * relative amount. The tween's completion handler then updates m_CurrentPage and calls loadPages,
 * which loads the missing neighbours, destroys far pages and shifts the host and buttonsWrapper
 * one page in opposite directions. machineButtonsDictionary is the shared hub: download progress,
 * lock state, requirement tooltips, enable status and press handlers reach buttons only through
 * it. The current page and featured machine are kept on a "LobbyPersistentData" object that Awake
 * finds or creates.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using GoEasing;
using MelriRia.GUI;

namespace MelriRia
{
	public class VegasSlotsLobbyGUI : AbstractLobbyGUI
	{
		const string DISABLED_INDICATOR_SPRITE = "indicator_off";
		const string ENABLED_INDICATOR_SPRITE  = "indicator_on";
		/// <summary>
		/// Width of one page in local units. Values of 440 or less, about half of this, decide
		/// whether a partial scroll snaps back or moves on.
		/// </summary>
		private const int PAGE_LENGTH = 880;
		/// <summary>
		/// Added to a page's x to get the point compared with centerOfScreenPoint when finding the
		/// page nearest the screen centre.
		/// </summary>
		private const int HALF_SCREEN_IN_UNITS = 512;

		/// <summary>
		/// Machine name to every live button showing that machine: page buttons, the featured
		/// button and free-spins screen buttons. Buttons are removed when their page is destroyed,
		/// but keys are never removed, so a list can be empty.
		/// </summary>
		private Dictionary<string,List<VegasSlotsMachineButton>> machineButtonsDictionary = new Dictionary<string, List<VegasSlotsMachineButton>> ();

		public GameObject bottomBarObject                      = null;
		public tk2dUIItem openStoreButton                      = null;
		public GameObject balanceTextObject                    = null;
		private ITextComponent balanceText;
		private GUIBalanceComponent guiBalanceComponent;
		public tk2dUIProgressBar levelProgress                 = null;
		public GameObject levelLabelObject                     = null;
		private ITextComponent levelLabel;
		public GameObject levelProgressLabelObject             = null;
		private ITextComponent levelProgressLabel;
		private GUILevelComponent guiLevelComponent;
		public VegasSlotsCollectButton collectButton           = null;
		public tk2dUIItem settingsButton                       = null;
		private tk2dUIItem moreGamesButton                     = null;
		public GameObject VegasSlotsMachineButtonsHost         = null;
		public GameObject _downloadFailedPopupPrefab           = null;
		public GameObject coinToShootPrefab                    = null;
		public tk2dUIItem _nextPageButton                      = null;
		public tk2dUIItem _prevPageButton						= null;
		private GameObject m_FeaturedMachine                   = null;

		private tk2dSpriteCollectionData themeCollection       = null;
		public VegasSlotsSettingsDropDownMenu dropDownMenu     = null;
		public tk2dUIItem moreSlots                            = null;
		
		
		public GameObject[] m_PageIndicator = null;
		public GameObject[] m_Pages         = null;
		/// <summary>
		/// Same indexing as m_Pages; an entry is null while that page is not instantiated.
		/// </summary>
		public GameObject[] m_PageInstances = null;
		public GameObject m_AllPages        = null;
		
		public GameObject   fbConnectButtonObject                  = null;
		public VegasSlotsFacebookGUIComponent m_FacebookConnectComponent  = null;
		public GameObject   coinStoreCollectIndication             = null;

		public GameObject downloadIndicationPrefab                 = null;
		private ILobbyInOutAnimationController _inOutAnimationController   = null;

		public string m_defaultFeaturedMachine; 
		private const float distanceBetweenButtons                 = 30.0f;

		private int m_CurrentPage                                  = 0;
		private int m_numOfPages                                   = 0;
		private bool m_isAnimated                                  = false;

		private GameObject storeButtonGraphic                      = null;

		private GoTween m_currentTween;

		public GoEaseType m_SwipeEypeType;

		public float SWIPE_ANIMATION_DURATION;
		
		public  GameObject   competitionInfoButtonObject;
		public GameObject raceLeaderboard { get; set; }
		private List<GameObject> m_ActiveRaceIndiciations = new List<GameObject>();

		private SwipeAnimationComponent m_PandaRaceMachineContainer;

		private PandaSlotsLobbyPersistentData _persistentData        = null;
	
		private tk2dSprite m_featuredSprite                        = null;
		private VegasSlotsMachineButton m_featuredMachineButton    = null;


		private GameObject m_BonusCollectIndicationObject          = null;

	    public Action onPageLoad                                   = null;

		public GameObject centerOfScreenPoint                      = null;

		public tk2dUIScrollableArea scrollArea                     = null;

		public float unityUnitsToCountAsSwipe                      = 5f;
		/// <summary>
		/// Host x captured in Awake; loadPages compares the host against it to tell which way the
		/// last move went.
		/// </summary>
		public float initialXValueOfContainer                      = 0f;

		public GameObject buttonsWrapper                           = null;

		public GameObject inboxMessageCountText                    = null;
		private ITextComponent inboxTextComponent;
		public event Action<InboxServiceUser.INBOX_OPEN_CONTEXT> onInboxClick;
		public GameObject inboxButton                              = null;
		public GameObject inboxMessageCountHolder                  = null;

		[SerializeField]
		private AudioClip m_SwipeSoundEffect                       = null;

		[SerializeField]
		private AudioClip m_StageEnterSoundEffect                  = null;

		public tk2dUIItem giftsButton                              = null;
		public Action onGiftsClick;

		/// <summary>
		/// One record per stage with a download in progress, added in onStageDownloadStarted and
		/// removed on completion. Pages instantiated mid-download use it to restore the progress
		/// display.
		/// </summary>
		private Dictionary<string,StageDownloadInformation> stageDownloadInfoDict = new Dictionary<string, StageDownloadInformation>();
		string[] competitionMachines 											  = null;
		private string currentFeaturedMachine                                     = null;

		private List<StageRequirements> listOfRequirements                        = null;

		/// <summary>
		/// Stage name to the isLocked value last given to setStageLockState; stages without an
		/// entry are left untouched by UpdateLockStates.
		/// </summary>
		private Dictionary<string, bool> stageUnlockState                         = new Dictionary<string, bool>();
		
		public VegasSlotsLobbyGUI()
		{
			
		}
		
		/// <summary>
		/// Subscriptions and component lookups must happen before loadPages, because page setup
		/// uses the text components, the persistent data and the host's initial x.
		/// listOfRequirements is still null at this point, so requirement tooltips are applied
		/// later by setStagesRequirements.
		/// </summary>
		void Awake()
		{
			FacebookManager.instance.onDidConnectFacebookRequestAnswer += onDidConnectToFacebookRequestAnswer;

			initialXValueOfContainer = VegasSlotsMachineButtonsHost.transform.localPosition.x;
			scrollArea.OnScroll += onScrollingAreaScroll;
			scrollArea.OnSwipeScrollEnd += onScrollingAreaStopScroll;
			scrollArea.OnSwipeScrollStart += onScrollingAreaStartScroll;
			
			// Sized from m_Pages; Start later copies this length into m_numOfPages, which the page
			// wraparound uses.
			m_PageInstances = new GameObject[m_Pages.Length];
			// ITextComponent is an interface, so the lookup goes through GetComponent(Type) and a
			// cast.
			balanceText = (ITextComponent)balanceTextObject.GetComponent(typeof(ITextComponent));
			levelProgressLabel = (ITextComponent)levelProgressLabelObject.GetComponent(typeof(ITextComponent));
			levelLabel = (ITextComponent)levelLabelObject.GetComponent(typeof(ITextComponent));

			guiBalanceComponent = GUIBalanceComponent.Create(balanceText, gameObject);
			guiLevelComponent = new GUILevelComponent(levelProgress, levelLabel, levelProgressLabel);

			// The persistent object is found by name and created only if absent, so the saved page
			// and featured machine from an earlier lobby instance are reused.
			var lobbyPersistentData = GameObject.Find("LobbyPersistentData");

			if (lobbyPersistentData == null) 
			{
				lobbyPersistentData = new GameObject("LobbyPersistentData");
				lobbyPersistentData.AddComponent<PandaSlotsLobbyPersistentData>();
			}

			_persistentData = lobbyPersistentData.GetComponent<PandaSlotsLobbyPersistentData>();
			_persistentData.defaultFeaturedMachine = this.m_defaultFeaturedMachine;
			
			m_CurrentPage = _persistentData.m_currentPage;
			// The modulo keeps the indicator index in range when there are fewer indicators than
			// pages.
			m_PageIndicator[m_CurrentPage % m_PageIndicator.Length].GetComponent<tk2dSprite>().SetSprite(ENABLED_INDICATOR_SPRITE);

			inboxTextComponent = (ITextComponent)inboxMessageCountText.GetComponent(typeof(ITextComponent));

			var inboxButtonComponent = inboxButton.GetComponent<tk2dUIItem>();
			inboxButtonComponent.OnClick += InboxButtonComponent_OnClick;
			
			loadPages (m_CurrentPage);

			giftsButton.OnClick += onGiftsClicked;
		}

		private void onGiftsClicked()
		{
			if(onGiftsClick != null)
				onGiftsClick();
		}

		private void InboxButtonComponent_OnClick()
		{
			if(onInboxClick != null)
				onInboxClick(InboxServiceUser.INBOX_OPEN_CONTEXT.LOBBY);
		}
		
		/// <summary>
		/// Loads the window currentPage-2 .. currentPage+2, wrapping indices. With 6 pages and
		/// currentPage 0 the window is 4,5,0,1,2; with currentPage 5 it is 3,4,5,0,1. The wrap
		/// formulas assume an index is out of range by less than the page count. Slot 2 is always
		/// the current page, so m_PageInstances[m_CurrentPage] is non-null afterwards, which
		/// onScrollingAreaScroll relies on.
		/// </summary>
		private void loadPages(int currentPage)
		{
			var pageIndicesLoaded = new List<int>();
			Vector3 newButtonsHostPosition;
			Vector3 newButtonsWrapperPosition;
			
			// After a tween the host sits one page away from its initial x. It is moved one
			// PAGE_LENGTH back toward that x while the wrapper moves one PAGE_LENGTH the other
			// way. Next moves the host left, so the host gets +880 and the wrapper -880.
			if (this.VegasSlotsMachineButtonsHost.transform.localPosition.x > this.initialXValueOfContainer) 
			{
				newButtonsHostPosition = new Vector3(this.VegasSlotsMachineButtonsHost.transform.localPosition.x - PAGE_LENGTH, 0, 0);
				newButtonsWrapperPosition = new Vector3(this.buttonsWrapper.transform.localPosition.x + PAGE_LENGTH, 
				                                                        this.buttonsWrapper.transform.localPosition.y, 
				                                                        this.buttonsWrapper.transform.localPosition.z);
			} 
			else if (this.VegasSlotsMachineButtonsHost.transform.localPosition.x < this.initialXValueOfContainer)
			{
				newButtonsHostPosition = new Vector3(this.VegasSlotsMachineButtonsHost.transform.localPosition.x + PAGE_LENGTH, 0, 0);
				newButtonsWrapperPosition = new Vector3(this.buttonsWrapper.transform.localPosition.x - PAGE_LENGTH,
				                                        this.buttonsWrapper.transform.localPosition.y,
				                                        this.buttonsWrapper.transform.localPosition.z);
			} 
			else     
			{
				newButtonsHostPosition = new Vector3(this.initialXValueOfContainer, 0, 0);
				newButtonsWrapperPosition = this.buttonsWrapper.transform.localPosition;
			}
			
			for(int i = 0; i < 5; i++)
			{
				int idx = currentPage + i - 2;
				int instanceIdx = idx;
				if(idx < 0)
				{
					instanceIdx = instanceIdx = m_Pages.Length + (idx);
				}
				else if(idx >= m_Pages.Length)
				{
					instanceIdx = (idx - (m_Pages.Length-1)) - 1;
				}
				
				pageIndicesLoaded.Add (instanceIdx);
				
				if(m_PageInstances[instanceIdx] == null)
				{
					GameObject pagePrefab = m_Pages[instanceIdx];
					GameObject pageInstance = GameObject.Instantiate(pagePrefab);
					pageInstance.transform.parent = buttonsWrapper.transform;
					// New pages are placed at their slot offset minus the wrapper's new x. For
					// example, slot 3 with a new wrapper x of -880 gives a local x of 2640 + 880 =
					// 3520, so the page lands at slot spacing once the wrapper offset is applied.
					pageInstance.transform.localPosition = new Vector3((i * PAGE_LENGTH) - newButtonsWrapperPosition.x, 0, 0);
					
					m_PageInstances[instanceIdx] = pageInstance;

					VegasSlotsMachineButton[] vegasMachineButtons = pageInstance.GetComponentsInChildren<VegasSlotsMachineButton>(true);

					// Each new page re-runs requirement tooltips, lock states, the featured button
					// and the more-games button over all registered buttons, not only the page's
					// own.
					SetupMachineButtons(vegasMachineButtons);

                    setupMachinesUsingRequirements (listOfRequirements);
					UpdateLockStates();

					UpdateFeatureMachineButton(pageInstance);
					UpdateMoreGamesButton(pageInstance);
					UpdateFeaturedMachine();

					foreach (var machineButton in vegasMachineButtons) 
					{
						string machineName = machineButton.machineName;

						// A page created while its stage is still downloading is put back into the
						// downloading state with the stored progress.
						if (stageDownloadInfoDict.ContainsKey (machineName)) 
						{
							machineButton.setStageDownloadStatus(isDownloading: true);
							machineButton.setStageDownloadProgress(stageDownloadInfoDict[machineName].downloadProgress);
						}

					}
					
					if(onPageLoad != null)
						onPageLoad();
				}
			}
			
			// Pages outside the window are destroyed. Their buttons are removed from
			// machineButtonsDictionary first so that later updates do not reach destroyed objects.
			for (int i = 0; i < m_PageInstances.Length; i++) 
			{
				if(m_PageInstances[i]!= null && !pageIndicesLoaded.Contains(i))
				{
					VegasSlotsMachineButton[] vegasMachineButtons = m_PageInstances[i].GetComponentsInChildren<VegasSlotsMachineButton>();

					foreach(var machineButton in vegasMachineButtons)
					{
						if(machineButtonsDictionary.ContainsKey(machineButton.machineName))
						{
							machineButtonsDictionary[machineButton.machineName].Remove(machineButton);
						}
					}

					GameObject.Destroy(m_PageInstances[i]);
				}
			}
			
			this.VegasSlotsMachineButtonsHost.transform.localPosition = newButtonsHostPosition;
			buttonsWrapper.transform.localPosition = newButtonsWrapperPosition;
			
			// Static alpha after a move: 1.0 for the current page's buttons and 0.2 for every
			// other loaded page.
			for (int i = 0; i < m_PageInstances.Length;i++ ) 
			{
				if( m_PageInstances[i] != null && i != m_CurrentPage )
				{
                    VegasSlotsMachineButton[] vegasMachineButtons = m_PageInstances[i].GetComponentsInChildren<VegasSlotsMachineButton>();

                    foreach(var machineButton in vegasMachineButtons)
                    {
                        machineButton.adjustBannerAlpha(0.2f);
                    }
				}
				else if(m_PageInstances[i] != null)
				{
                    VegasSlotsMachineButton[] vegasMachineButtons = m_PageInstances[i].GetComponentsInChildren<VegasSlotsMachineButton>();
                    
                    foreach(var machineButton in vegasMachineButtons)
                    {
                        machineButton.adjustBannerAlpha(1.0f);
                    }
				}
			}
			
			updateIndicatorState();
		}
		
		private void updateIndicatorState()
		{
			// Set's indicator sprites
			for(int i = 0; i < m_PageIndicator.Length;i++)
			{
				m_PageIndicator[i].GetComponent<tk2dSprite>().SetSprite(DISABLED_INDICATOR_SPRITE);
			}
			
			m_PageIndicator[m_CurrentPage % m_PageIndicator.Length].GetComponent<tk2dSprite>().SetSprite(ENABLED_INDICATOR_SPRITE);
		}
		
		/// <summary>
		/// Looks for SwipeComponent/More Games on the page. When found, the field holds the button
		/// from the most recently loaded page that has one, and a press handler is added to it.
		/// </summary>
		private void UpdateMoreGamesButton(GameObject pageInstance)
		{
			var swipeComponent = pageInstance.transform.Find("SwipeComponent");
			if (swipeComponent != null)
			{
				var moreGamesIndication = swipeComponent.Find("More Games");
				if (moreGamesIndication != null)
				{
					this.moreGamesButton = moreGamesIndication.GetComponent<tk2dUIItem>();
					this.moreGamesButton.OnClick += onMoreGamesPress;
				}
			}
		}

		/// <summary>
		/// Only a page with a "Featured" child changes the featured button. Its name is reset from
		/// the persisted featured machine, and its sprite collection becomes themeCollection for
		/// the "_theme" sprite lookups in UpdateFeaturedMachine.
		/// </summary>
		private void UpdateFeatureMachineButton(GameObject pageInstance)
		{
			var featuredArea = pageInstance.transform.Find("Featured");
			if (featuredArea != null) 
			{
				m_featuredMachineButton = featuredArea.Find("ThemeButton").GetComponent<VegasSlotsMachineButton>();
				
				m_featuredSprite = featuredArea.Find("ThemeButton").Find("ButtonGraphic").GetComponent<tk2dSprite>();
				m_featuredMachineButton.machineName = _persistentData.featuredMachine;
				
				themeCollection =  m_featuredSprite.Collection;
			}
		}

		/// <summary>
		/// Registers the buttons by machine name and then reassigns onMachinePress on every
		/// registered button, not only the new ones. Any later call therefore replaces custom
		/// handlers set after an earlier call. Download indications are added only for stages
		/// without an active download record.
		/// </summary>
		private void SetupMachineButtons(VegasSlotsMachineButton[] machineButtons)
		{

			foreach (VegasSlotsMachineButton machineButton in machineButtons) 
			{
				string machineName = machineButton.machineName;

				if(!machineButtonsDictionary.ContainsKey(machineName))
				{
					machineButtonsDictionary.Add(machineName, new List<VegasSlotsMachineButton>());
				}

				machineButtonsDictionary[machineName].Add(machineButton);
			}

			foreach (List<VegasSlotsMachineButton> machineButtonList in machineButtonsDictionary.Values) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonList)
				{
					machineButton.onMachinePress = delegate(string name) 
					{
						onMachineButtonPress(machineButton);
					};
				}
			}


			foreach (VegasSlotsMachineButton machineButton in machineButtons) 
			{
				string machineName = machineButton.machineName;

				if(!stageDownloadInfoDict.ContainsKey(machineName))
				{
					setDownloadIndicationForButton(machineButton);
				}
			}
		}

		private void OnInboxSettingsClick()
		{
			if(onInboxClick != null)
				onInboxClick(InboxServiceUser.INBOX_OPEN_CONTEXT.SETTINGS);
		}
		
		/// <summary>
		/// m_numOfPages is taken from m_PageInstances, so Awake must already have sized it.
		/// </summary>
		void Start()
		{
			storeButtonGraphic = openStoreButton.GetComponentInChildren<tk2dSprite>().gameObject;
			dropDownMenu.onSettingsScreenOpen += onSettingsPress;
			dropDownMenu.onContactScreenOpen += onContactUsOpen;
			dropDownMenu.onFanPageClick += onFanPageClick;
			dropDownMenu.onInboxClick += OnInboxSettingsClick;
			m_numOfPages = m_PageInstances.Length;
			_nextPageButton.OnClick += onNextPagePressed;
			_prevPageButton.OnClick += onPrevPagePressed;
			
			openStoreButton.OnClick += onOpenStorePress;

			collectButton.OnCollectPress += onCollectPress;

			if (m_FacebookConnectComponent != null) 
			{
				m_FacebookConnectComponent.Create(onFbConnectButtonPress);
			}
		}

		public void UpdateFacebookConnectState(bool isActive, Player player)
		{
			if (m_FacebookConnectComponent != null) 
			{
				m_FacebookConnectComponent.UpdateState(isActive, player);
			}
		}
		
		private void onCompetitionInfoPress()
		{
			OnCompetitionInfoPress();
		}

		public override void showBonusCollectIndiciation(string requestTag)
		{

		}

		/// <summary>
		/// Fades the indication's sprite to zero over 0.5 s and destroys the object only when the
		/// fade completes.
		/// </summary>
		public override void destroyBonusCollectIndiciation()
		{
			if (m_BonusCollectIndicationObject != null) 
			{
				SpriteRenderer sr = m_BonusCollectIndicationObject.GetComponentInChildren<SpriteRenderer>();
				
				GoTween fade = sr.Fade(0.5f, 0.0f);
				fade.setOnCompleteHandler(t => 
				{
					GameObject.Destroy(m_BonusCollectIndicationObject);
				});
				
				Go.addTween(fade);
			}
		}

		public override void setCompetitionMachinesByName(string[] machines)
		{
			competitionMachines = machines;
		}

		/// <summary>
		/// Shows the download indication only when the stage has a requirements entry, the asset
		/// bundle manager reports it needs downloading, and the button is not already downloading.
		/// An existing indication is re-activated rather than instantiated again.
		/// </summary>
		private void setDownloadIndicationForButton(VegasSlotsMachineButton machineButton)
		{
			string machineName = machineButton.machineName;

			StageRequirements requirements = GameConfig.data.STAGES_REQUIREMENTS.Find(x => x.stageName.Equals(machineName));

			if (requirements != null && AssetBundleManager.instance.needToDownloadStage(requirements)) 
			{
				if (!machineButton.isDownloading) 
				{
			
					if(machineButton.downloadIndication == null)
					{
						GameObject downloadIndicationObject = GameObject.Instantiate(downloadIndicationPrefab) as GameObject;
						// The indication is placed 1.1 units lower in z than the button before
						// being parented to it, so it keeps that world offset.
						downloadIndicationObject.transform.position = machineButton.transform.position + new Vector3(0,0,-1.1f);
						downloadIndicationObject.transform.parent = machineButton.transform;

						machineButton.downloadIndication = downloadIndicationObject;
					}
					else
					{
						machineButton.downloadIndication.SetActive(true);
					}
				}
			}
		}

		public override void clearCompetitionIndications()
		{
			foreach(GameObject raceIndications in m_ActiveRaceIndiciations)
			{
				GameObject.Destroy(raceIndications);
			}

			m_ActiveRaceIndiciations.Clear();
		}

		/// <summary>
		/// An active competition hides the featured machine and shows the race container and race
		/// indications; inactive does the reverse.
		/// </summary>
		public override void setCompetitionActive(bool active)
		{
			if (m_FeaturedMachine != null) {
				m_FeaturedMachine.SetActive (!active);
			}
			if (m_PandaRaceMachineContainer) {
				m_PandaRaceMachineContainer.gameObject.SetActive(active);
			}

			foreach (GameObject raceIndications in m_ActiveRaceIndiciations)
			{
				raceIndications.SetActive(active);
			}
		}

		/// <summary>
		/// Does nothing until a featured machine name is set and a featured page has been loaded.
		/// The sprite is first set from the persisted name, then switched if the new name differs.
		/// When called from setFeaturedMachineByName both names are already equal, so only the
		/// first SetSprite applies.
		/// </summary>
		private void UpdateFeaturedMachine()
		{
			if (this.currentFeaturedMachine != null  && m_featuredSprite != null)
			{
				StageRequirements requirements = GameConfig.data.STAGES_REQUIREMENTS.Find(x => x.stageName.Equals(this.currentFeaturedMachine));
				
				if (requirements != null) 
				{
					string oldStageName = _persistentData.featuredMachine;
					int spriteIndex = themeCollection.GetSpriteIdByName(oldStageName + "_theme");

					m_featuredSprite.SetSprite(spriteIndex);
					
					m_featuredMachineButton.machineName = currentFeaturedMachine;
					
					if (!oldStageName.Equals(currentFeaturedMachine)) 
					{
						int newIndex = themeCollection.GetSpriteIdByName(currentFeaturedMachine + "_theme");
						
						changeFeaturedMachineAnimation (newIndex);
					}

					// Remove-then-add moves the featured button from its old name's list to the
					// new one, so repeated calls leave at most one entry for it.
					if (machineButtonsDictionary.ContainsKey(oldStageName)) 
					{
						machineButtonsDictionary[oldStageName].Remove(m_featuredMachineButton);
					}
					
					m_featuredMachineButton.machineName = currentFeaturedMachine;

					if(!machineButtonsDictionary.ContainsKey (currentFeaturedMachine))
					{
						machineButtonsDictionary.Add(currentFeaturedMachine, new List<VegasSlotsMachineButton>());
					}
					
					machineButtonsDictionary[currentFeaturedMachine].Add(m_featuredMachineButton);
					
					m_featuredMachineButton.onMachinePress = delegate(string name) 
					{
						onMachineButtonPress(m_featuredMachineButton);
					};
				}
			}
		}

		/// <summary>
		/// A null name falls back to the saved player preference, or else to the default featured
		/// machine. The resolved name is saved to both the persistent data and preferences.
		/// onComplete is invoked unconditionally and must not be null.
		/// </summary>
		public override void setFeaturedMachineByName(string machineName, Action onComplete)
		{
			if (machineName == null) 
			{
				if (PlayerPreferencesWriter.HasKey(Lobby.FEATURED_MACHINE_STRING)) 
				{
					machineName = PlayerPreferencesWriter.GetString(Lobby.FEATURED_MACHINE_STRING);
					_persistentData.featuredMachine = machineName;
				}
				else
				{
					machineName = _persistentData.defaultFeaturedMachine;
				}
			}

			_persistentData.featuredMachine = machineName;
			PlayerPreferencesWriter.SetString(Lobby.FEATURED_MACHINE_STRING, machineName);
			currentFeaturedMachine = machineName;

			this.UpdateFeaturedMachine();
			onComplete();
		}
		
		private void changeFeaturedMachineAnimation(int spriteIndexToChange)
		{
			m_featuredSprite.SetSprite(spriteIndexToChange);
		}

		public override void SetActiveFacebookConnectIncenative(bool isActive)
		{
			if (this.fbConnectButtonObject != null) {
				this.fbConnectButtonObject.SetActive (isActive);
			}
		}
		
		private void onFbConnectButtonPress()
		{
			OnFacebookPress();
		}
		
		private void onCollectPress()
		{
			OnCollectPress();
		}
		
		private void onSettingsPress()
		{
			OnSettingsPress();
		}
		
		private void onContactUsOpen()
		{
			OnContactUsPress();
		}
		
		private void onMoreGamesPress()
		{
			OnMoreGamesPress();
		}

		private void onFanPageClick()
		{
			this.OnFanPageClick();
		}

		public override void setStagesRequirements (List<StageRequirements> listOfRequirements)
		{
			this.listOfRequirements = listOfRequirements;
			setupMachinesUsingRequirements (listOfRequirements);
		}

		/// <summary>
		/// Returns early while no requirements are known. Otherwise every registered button whose
		/// machine name has a requirement entry is initialised with the locked tooltip built by
		/// getLockedString.
		/// </summary>
		private void setupMachinesUsingRequirements (List<StageRequirements> listOfRequirements)
		{
			if (listOfRequirements == null) 
			{
				return;
			}

			foreach (string stage in machineButtonsDictionary.Keys) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stage])
				{
					string stageName = machineButton.machineName;

					StageRequirements stageRequirements = listOfRequirements.Find(requirements => requirements.stageName == stageName);
				
					if (stageRequirements != null) 
					{
						string tooltip = getLockedString(stageRequirements.requiredLevel, stageRequirements.requiredBalance);
						machineButton.init(tooltip);
					}
				}
			}
		}
		
		public override void setStagesButtonEnabledStatus (bool isEnabled)
		{
			foreach (string stage in machineButtonsDictionary.Keys) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stage])
				{
					machineButton.setButtonStatus(isEnabled);
				}
			}
		}
		
		public override void runStageEnterAnimationSequence (Action onCompletion)
		{
			_inOutAnimationController.RunStageEnterAnimationSequence(onCompletion);
		}
		
		public override void runStageExitAnimationSequence (Action onCompletion)
		{
			_inOutAnimationController.RunStageExitAnimationSequence(onCompletion);
		}
		
		public override void setLevelProgress(int level, long progress)
		{
			guiLevelComponent.setScore(progress, level);
		}
		
		public override void setLevel(int level)
		{
			guiLevelComponent.setLevel(level);
		}

		/// <summary>
		/// The stored value is re-applied to every current button of the stage, and to buttons
		/// registered later, through UpdateLockStates.
		/// </summary>
		public override void setStageLockState(string stageName, bool isLocked)
		{
			stageUnlockState [stageName] = isLocked;

			UpdateLockStates ();
		}

		/// <summary>
		/// A stored value of false also refreshes the download indication for that button. The loop
		/// ends by recomputing banner alpha from screen position.
		/// </summary>
		private void UpdateLockStates ()
		{
			foreach (string stageName in machineButtonsDictionary.Keys) 
			{
				foreach (VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName]) 
				{
					if (stageUnlockState.ContainsKey(stageName))  
					{
						machineButton.updateLockState(stageUnlockState[stageName]);
					
						if(!stageUnlockState[stageName])
						{
							setDownloadIndicationForButton(machineButton);
						}
					}
				}
			}

			adjustButtonsAlpha ();
		}

		public override void setCollectState(bool canCollect, string collectTimeString)
		{
			collectButton.Display(canCollect, collectTimeString);
			collectButton.setEnabled(canCollect);
		}
		
		/// <summary>
		/// While the store can be displayed and a collect is possible, the collect indication
		/// replaces the store button graphic. Its start animation runs only when the indication was
		/// not already active.
		/// </summary>
		public override void setCoinStoreCollectState(bool canCollect, string collectTimeString, bool hasTakenCoinStoreBonusBefore)
		{
			if (CoinStoreManager.instance.canStoreBeDsiplayed && canCollect)
			{
				if(!coinStoreCollectIndication.activeSelf)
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
		
		public override void setBalance(long balance)
		{
			guiBalanceComponent.setBalance(balance, 1.0f);
		}
		
		public override void setBalanceImmediate(long balance)
		{
			guiBalanceComponent.setImmediate(balance);
		}
		
		public override void setBalance(long balance, float duration)
		{
			guiBalanceComponent.setBalance(balance, duration);
		}
		
		public override void setPremiumBalance(long balance)
		{
		}
		
		public override void setPremiumBalanceImmediate(long balance)
		{

		}
		
		public override void setPremiumBalance(long balance, float duration)
		{

		}
		
		/// <summary>
		/// 15 coins, each flying for 1.5 / 15 = 0.1 s, with a delay of (1.35 / 15) * 0.5 = 0.045 s
		/// between them. The chain plays them one after another for about 15 * 0.145 = 2.175 s,
		/// from 150 units above the collect button to the balance text.
		/// </summary>
		public override void shootCoinsAnimation()
		{
			int coinsCount = 15;
			float animationDuration = 1.5f;
			float chainDuration = animationDuration * 0.9f;
			float singleAnimationDuration = animationDuration / (float)coinsCount;
			float delay = (chainDuration / (float)coinsCount) * 0.5f;
			
			GoTweenChain chain = new GoTweenChain();
			
			for(int i = 0; i < coinsCount; i++)
			{
				Vector3 start = collectButton.transform.position + new Vector3(0, 150, 0);
				
				Vector3 end = balanceText.transform.position;
				chain.append(this.getShootingCoinTween(start, end, singleAnimationDuration, coinToShootPrefab));
				chain.appendDelay(delay);
			}
			
			chain.play();
		}
		
		public override void shootCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
		{
			if(balanceText != null)
			{
				// The start is moved one unit lower in z, and the end keeps that z so the coins
				// travel in a single plane.
				Vector3 position = shootingSourcePosition - new Vector3(0, 0, 1.0f);
				Vector3 end = new Vector3(balanceText.transform.position.x, balanceText.transform.position.y, position.z);
				Tools.ShootCoinsAt(position, end, 1f, 7, this);
			}
		}
		
		/// <summary>
		/// onClose runs when the purchase screen closes, or immediately if the prefab cannot be
		/// loaded.
		/// </summary>
		public override void displayPurchaseSuccessfulMessage(long amount, Action onClose)
		{
			GameObject screenPrefab = ResourceManager.sharedManager.LoadPrefab ("PurchaseSuccessfulScreen", LobbyTag);
			
			if (screenPrefab != null) 
			{				
				GameObject screenInstance = GameObject.Instantiate(screenPrefab) as GameObject;
				screenInstance.transform.parent = transform;
				
				var purchaseSuccessfulScreen = (AbstractPurchaseSuccessfulScreen)screenInstance.GetComponent(typeof(AbstractPurchaseSuccessfulScreen));
				purchaseSuccessfulScreen.InitScreen(amount, () => 
				                                    {
					if (onClose != null)
						onClose();
				});
			}
			else 
			{
				if (onClose != null)
					onClose();
			}
		}
		
		public override void shootPremiumCoinsAnimationFromPosition(Vector3 shootingSourcePosition)
		{
			
		}
		
		/// <summary>
		/// Coins are instantiated up front but kept inactive until their tween begins, because the
		/// chain creates all of them before any plays. Each coin plays the balance sound and is
		/// destroyed when it arrives.
		/// </summary>
		private GoTween getShootingCoinTween(Vector3 fromPosition, Vector3 toPosition, float duration, GameObject prefab)
		{
			GameObject coin = GameObject.Instantiate(prefab) as GameObject;
			coin.SetActive(false);
			coin.transform.position = fromPosition;
			
			GoTween tween = coin.transform.positionTo(duration, toPosition);
			tween.setOnBeginHandler(t => 
			                        {
				coin.SetActive(true);
			});
			tween.setOnCompleteHandler(t => 
			                           {
				SoundManager.sharedManager().playEffect ("Sounds/coin_hit_balance_tune");
				GameObject.DestroyImmediate(coin.gameObject);
			});
			
			return tween;
		}

		/// <summary>
		/// A button not yet marked as downloading is switched to the downloading state on the first
		/// progress value above zero, before the progress is shown.
		/// </summary>
		public override void setStageDownloadProgress (string stageName, float progress)
		{
			if(stageDownloadInfoDict.ContainsKey(stageName))
			{
				stageDownloadInfoDict[stageName].downloadProgress = progress;
			}

			if (machineButtonsDictionary.ContainsKey (stageName)) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName])
				{
					if(!machineButton.isDownloading && 0 < progress)
					{
						machineButton.onStageDownloadStarted ();
					}

					machineButton.setStageDownloadProgress(progress);
				}
			}
		}

		/// <summary>
		/// The download record is always removed. On failure, the buttons are told only after the
		/// failure popup is closed; on success they are told immediately.
		/// </summary>
		public override void onStageDownloadCompleted (string stageName, bool downloadSucceeded, string resultString)
		{
			if(stageDownloadInfoDict.ContainsKey(stageName))
			{
				stageDownloadInfoDict.Remove(stageName);
			}

			if (!downloadSucceeded) 
			{
				ShowDownloadFailedPopup(onClose : () => 
				                        {
					if (machineButtonsDictionary.ContainsKey(stageName)) 
					{
						foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName])
						{
							machineButton.onStageDownloadCompleted(downloadSucceeded, resultString);
						}
					}
				});
			}
			else if (machineButtonsDictionary.ContainsKey(stageName)) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName])
				{
					machineButton.onStageDownloadCompleted(downloadSucceeded, resultString);
				}
			}
		}

		/// <summary>
		/// Only failure is handled: the lobby UI is re-enabled and a popup without a close callback
		/// is shown.
		/// </summary>
		public void HandleChapterDownloadCompletion (string stageName, bool downloadSucceeded, string resultString)
		{
			if (!downloadSucceeded) 
			{
				SetUIStatus(true);

				ShowDownloadFailedPopup();
			}
		}

		private void ShowDownloadFailedPopup (Action onClose = null)
		{
			GameObject popupInstance = GameObject.Instantiate(_downloadFailedPopupPrefab) as GameObject;
			popupInstance.transform.parent = this.transform;

			Vector3 popupPosition = popupInstance.transform.position;
			// The popup is moved 10 units lower in z after being parented.
			popupPosition.z = popupPosition.z - 10;
			popupInstance.transform.position = popupPosition;

			IDownloadFailedPopup popup = (IDownloadFailedPopup)popupInstance.GetComponent(typeof(IDownloadFailedPopup));
			popup.Show(() => 
			           {
				if (onClose != null)
					onClose();
			});
		}

		public override void runStageLaunchAnimationSequence (string stageName, Action onComplete)
		{
			SoundManager.sharedManager().playEffect (m_StageEnterSoundEffect);

			onComplete ();
		}

		public override void runStageLockedAnimationSequence (string stageName, Action onComplete)
		{

		}

		/// <summary>
		/// Dictionary.Add throws if a record for the stage already exists, so this must not be
		/// called again for a stage before onStageDownloadCompleted removes its record.
		/// </summary>
		public override void onStageDownloadStarted (string stageName)
		{
			StageDownloadInformation stageDownloadInformation = new StageDownloadInformation ();
			stageDownloadInformation.downloadProgress = 0f;
			stageDownloadInformation.isDownloading = true;
			stageDownloadInfoDict.Add (stageName, stageDownloadInformation);

			if(machineButtonsDictionary.ContainsKey(stageName))
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName])
				{
					machineButton.onStageDownloadStarted();
				}
			}
		}

		public override void SetUIStatus (bool enabled)
		{
			openStoreButton.enabled = enabled;
			collectButton.setEnabled (enabled);
			settingsButton.enabled = enabled;

			if (moreGamesButton != null) 
			{
				moreGamesButton.enabled = enabled;
			}

			foreach (List<VegasSlotsMachineButton> machineButtonList in machineButtonsDictionary.Values) 
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonList)
				{
					machineButton.setButtonStatus(enabled);
				}
			}
		}

		public override void setStageDownloadStatus (string stageName, bool isDownloading)
		{
			if(machineButtonsDictionary.ContainsKey(stageName))
			{
				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[stageName])
				{
					machineButton.setStageDownloadStatus(isDownloading);
				}
			}
		}

		/// <summary>
		/// Because keys are never removed, this returns true for any stage that ever had a button
		/// registered, even when its list is now empty.
		/// </summary>
		public override bool ShouldEnterStageAfterDownload (string stageName)
		{
			if (machineButtonsDictionary.ContainsKey(stageName)) {
				return true;
			}

			return false;
		}

		private void onMachineButtonPress(VegasSlotsMachineButton machineButton)
		{
			this.onMachineButtonPress(machineButton.machineName);
		}

		/// <summary>
		/// Completes any running page tween before storing m_CurrentPage in the persistent data,
		/// which is where Awake reads the starting page.
		/// </summary>
		private void onMachineButtonPress(string machineName)
		{
			if (m_currentTween != null) {
				m_currentTween.complete();
			}

			_persistentData.m_currentPage = m_CurrentPage;

			OnMachinePress(machineName);
		}
		
		
		private void onOpenStorePress()
		{		
			OnOpenStore();
		}

		
		private void OnOpenPremiumStorePress()
		{
         
		}
		
		/// <summary>
		/// Takes the host's offset within a page. For example, a host at -300 gives 300 ≤ 440, so
		/// it moves -580 to -880. A host at -600 gives 600 &gt; 440, so it moves -(280) - 880 =
		/// -1160 to -1760. Duration is distance / 3500, e.g. 580 / 3500 ≈ 0.17 s. Scrolling is
		/// disabled until the tween completes.
		/// </summary>
		private void onNextPagePressed()
		{
			float speed = 3500.0f;

			if(!m_isAnimated)
			{
				m_isAnimated = true;
				Vector3 next;
				
				float xPosition = Mathf.Abs(VegasSlotsMachineButtonsHost.transform.localPosition.x % PAGE_LENGTH);
				if(xPosition <= 440)
				{
					next = new Vector3(xPosition-PAGE_LENGTH, 0, 0);
				}
				else
				{
					next = new Vector3(-(PAGE_LENGTH-xPosition)-PAGE_LENGTH, 0, 0);
				}

				float duration = next.magnitude / speed;

				m_currentTween= VegasSlotsMachineButtonsHost.transform.positionTo(duration, next, true);
				scrollArea.enabled = false;

				m_currentTween.setOnCompleteHandler(t => 
				{
					scrollArea.enabled = true;
					m_isAnimated = true;
					// The page index wraps from the last page to 0 before loadPages rebuilds the
					// window around it.
					if(m_CurrentPage == m_numOfPages-1)
					{
						m_CurrentPage = 0;
					}
					else
					{
						m_CurrentPage++;
					}

					// Alpha tracks the moving host every frame through Update while the tween runs
					// and stops once the page is loaded.
					shouldUpdateButtonsAlpha = false;
					loadPages(m_CurrentPage);

				});

				shouldUpdateButtonsAlpha = true;
				
				Go.addTween (m_currentTween);
			}
			else
			{
				// A press while the flag is set completes the current tween, clears the flag and
				// calls this method again to start a new move from the resulting position.
				m_currentTween.complete();
				m_isAnimated = false;
				onNextPagePressed();
			}
		}
		
		/// <summary>
		/// Mirror of onNextPagePressed: a host at -300 moves +1180, and a host at -600 moves +600;
		/// the page index wraps from 0 to the last page.
		/// </summary>
		private void onPrevPagePressed()
		{
			float speed = 3500.0f;

			if(!m_isAnimated)
			{
				m_isAnimated = true;
				Vector3 next;
				
				float xPosition = Mathf.Abs(VegasSlotsMachineButtonsHost.transform.localPosition.x%PAGE_LENGTH);
				
				if(xPosition <= 440)
				{
					next = new Vector3(xPosition + PAGE_LENGTH, 0, 0);
				}
				else
				{
					next = new Vector3(-(PAGE_LENGTH-xPosition)+PAGE_LENGTH, 0, 0);
				}

				float duration = next.magnitude / speed;
				
				m_currentTween = VegasSlotsMachineButtonsHost.transform.positionTo(duration, next, true);
				scrollArea.enabled = false;

				m_currentTween.setOnCompleteHandler(t => 
				{
					scrollArea.enabled = true;

					m_isAnimated = true;
					if(m_CurrentPage == 0)
					{
						m_CurrentPage = m_numOfPages-1;
					}
					else
					{
						m_CurrentPage--;	
					}
					
					shouldUpdateButtonsAlpha = false;
					loadPages(m_CurrentPage);

				});

				shouldUpdateButtonsAlpha = true; 
				
				Go.addTween (m_currentTween);
			}
			else
			{
				m_currentTween.complete();
				m_isAnimated = false;
				onPrevPagePressed();
			}
		}
		
		/// <summary>
		/// Level text comes from the localized "{0}" format and balance text from
		/// Tools.getNumericFormatString. A positive level and balance are joined with " AND ", a
		/// value of zero or less is omitted, and both zero give an empty string.
		/// </summary>
		protected override string getLockedString(int requiredLevel, long requiredBalance)
		{
			string requiredLevelString = string.Empty;
			string requiredBalanceString = string.Empty;
			string joinString = string.Empty;

			if(requiredLevel > 0)
			{
				requiredLevelString = string.Format(LocalizationManager.sharedManager.GetTextValue("{0}"), requiredLevel);
			}

			if(requiredBalance > 0)
			{
				requiredBalanceString = Tools.getNumericFormatString(requiredBalance);
			}

			if(requiredLevel > 0 && requiredBalance > 0)
			{
				joinString = " AND ";
			}

			return string.Format("{0}{1}{2}", requiredLevelString, joinString, requiredBalanceString);
		}
		
		void OnDestroy()
		{
			openStoreButton.OnClick -= onOpenStorePress;
			collectButton.OnCollectPress -= onCollectPress;
			
			if(moreSlots != null)
			{
				moreSlots.OnClick -= onNextPagePressed;
			}

			if (moreGamesButton != null) 
			{
				moreGamesButton.OnClick -= onMoreGamesPress;
			}

			_nextPageButton.OnClick -= onNextPagePressed;
			_prevPageButton.OnClick -= onPrevPagePressed;
			balanceText = null;
		}

		public List<VegasSlotsMachineButton> getMachineSettingsForProgressiveJackpotMachines()
		{
			List<VegasSlotsMachineButton> progressiveMachines = new List<VegasSlotsMachineButton>();

			foreach (string machineName in machineButtonsDictionary.Keys) 
			{

				foreach(VegasSlotsMachineButton machineButton in machineButtonsDictionary[machineName])
				{
					if(machineButton.hasProgressiveJackpots)
					{
						progressiveMachines.Add (machineButton);
					}
				}
			}

			return  progressiveMachines;
		}
		
		/// <summary>
		/// The counter holder is hidden for zero or negative counts, but the text and the drop-down
		/// menu count are still updated.
		/// </summary>
		public void setInboxMessagesCount(int count)
		{
			if(count > 0)
				inboxMessageCountHolder.SetActive(true);
			else
				inboxMessageCountHolder.SetActive(false);
			inboxTextComponent.text = count.ToString();
			dropDownMenu.setInboxCount(count);
		}
		
		/// <summary>
		/// Keeps m_CurrentPage on the loaded page whose x + HALF_SCREEN_IN_UNITS is closest to
		/// centerOfScreenPoint. Each page is compared with the best found so far, so ties keep the
		/// earlier choice. Alpha is recomputed for every non-null page.
		/// </summary>
		private void onScrollingAreaScroll(tk2dUIScrollableArea scrollArea)
		{
			for (int i = 0; i < m_PageInstances.Length; i++) 
			{
				if(m_PageInstances[i] != null)
				{
					Vector3 pageLocalPosition = m_PageInstances[i].transform.position;
					if (Mathf.Abs((pageLocalPosition.x + HALF_SCREEN_IN_UNITS) - centerOfScreenPoint.transform.position.x ) 
					    < Mathf.Abs((m_PageInstances[m_CurrentPage].transform.position.x + HALF_SCREEN_IN_UNITS) - centerOfScreenPoint.transform.position.x)) 
					{
						m_CurrentPage = i;
					}

					adjustButtonsAlpha();
				}
			}
		}

		/// <summary>
		/// Alpha falls linearly with distance from screen centre, 1 - distance / 880, with 0.2 as
		/// the floor. For example, a distance of 440 gives 0.5, while 800 gives about 0.09, which
		/// becomes 0.2. Distances beyond one page are set to 0.2 directly.
		/// </summary>
		private void adjustButtonsAlpha()
		{
			for (int i = 0; i < m_PageInstances.Length; i++) {
				if (m_PageInstances[i] != null) 
				{					
					VegasSlotsMachineButton[] vegasMachineButtons = m_PageInstances[i].GetComponentsInChildren<VegasSlotsMachineButton> ();

					foreach (var machineButton in vegasMachineButtons) {
						float differenceFromCenterOfScreen = Mathf.Abs (centerOfScreenPoint.transform.position.x - (m_PageInstances [i].transform.position.x + HALF_SCREEN_IN_UNITS));
						if (differenceFromCenterOfScreen > PAGE_LENGTH) {
							machineButton.adjustBannerAlpha (0.2f);
						} else {
							float alpha = (1.0f - (differenceFromCenterOfScreen / PAGE_LENGTH));

							if (alpha < 0.2f || alpha > 1) {
								machineButton.adjustBannerAlpha 	 (0.2f);
							} else {
                            	machineButton.adjustBannerAlpha (alpha);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Screen positions of the pointer at scroll start and end, and the page that was current
		/// at scroll start.
		/// </summary>
		private Vector3 startPos;
		private Vector3 endPos;
		private int startSwipePage;
		/// <summary>
		/// A swipe counts only if the nearest page did not change during the drag, it lasted at
		/// most 0.2 s, and the horizontal pointer travel exceeds unityUnitsToCountAsSwipe. Leftward
		/// travel goes to the next page; otherwise the host snaps to the nearer page boundary.
		/// </summary>
		private void onScrollingAreaStopScroll(tk2dUIScrollableArea scrollArea)
		{
			float distanceForStopeAnimationForUnityUnit = 3000f;
			// Stops Update from accumulating swipeTime.
			registerSwipeTime = false;

			if (Input.touchCount > 0) 
			{
				endPos = (Vector3)(Input.GetTouch(0).position);
			} 
			else 
			{
				endPos = Input.mousePosition;
			}
			
			// Check if the user performed valid swipe gesture 
			if (startSwipePage == m_CurrentPage && this.swipeTime <= 0.2f && Mathf.Abs(startPos.x - endPos.x) > unityUnitsToCountAsSwipe) 
			{
				SoundManager.sharedManager ().playEffect (this.m_SwipeSoundEffect);

				if (startPos.x > endPos.x) 
				{
					onNextPagePressed ();
				}
				else 
				{
					onPrevPagePressed ();
				}
			}
			else
			{
				Vector3 next;
				
				// Snap example: offset 300 moves +300 back to the page start, while offset 600
				// moves -280 on to the next boundary. Duration is distance / 3000, and loadPages
				// runs when the snap completes.
				float xPosition = Mathf.Abs(VegasSlotsMachineButtonsHost.transform.localPosition.x%PAGE_LENGTH);
				if(xPosition <= 440)
				{
					next = new Vector3(xPosition, 0, 0);
				}
				else
				{
					next = new Vector3(-(PAGE_LENGTH-xPosition), 0, 0);
				}

				float duration = next.magnitude / distanceForStopeAnimationForUnityUnit;
				
				GoTween snapTween = VegasSlotsMachineButtonsHost.transform.positionTo(duration, next, true);

				snapTween.setOnCompleteHandler(t => 
				                                    {
					loadPages(m_CurrentPage);
				});
				
				Go.addTween (snapTween);
			}

		}

		bool registerSwipeTime = false;
		float swipeTime = 0f;
		/// <summary>
		/// Starts timing the drag and records where it began; onScrollingAreaStopScroll uses both
		/// to decide whether it was a swipe.
		/// </summary>
		private void onScrollingAreaStartScroll(tk2dUIScrollableArea scrollArea)
		{
			this.registerSwipeTime = true;
			this.swipeTime = 0f;

			if (Input.touchCount > 0) {
				startPos = (Vector3)(Input.GetTouch(0).position);
			} else {
				startPos = Input.mousePosition;
			}
			startSwipePage = m_CurrentPage;
		}

		bool shouldUpdateButtonsAlpha = false;
		/// <summary>
		/// Accumulates drag time for swipe detection and, during button-driven page tweens, keeps
		/// banner alpha in step with the host's position.
		/// </summary>
		void Update()
		{
			if (this.registerSwipeTime) 
			{
				this.swipeTime += Time.deltaTime;
			}
			if (shouldUpdateButtonsAlpha) 
			{
				adjustButtonsAlpha();
			}
		}
		
		private void onDidConnectToFacebookRequestAnswer(Player player)
		{
			UpdateFacebookConnectState(FacebookManager.instance.isLoggedIn(), player);
		}

		public void onNoFriendsPermissionGranted(Action onSuccess)
		{
			GameObject permissionScreenPrefab = ResourceManager.sharedManager.LoadPrefab("PermissionScreen", LobbyTag);
			
			GameObject permissionScreenObject = GameObject.Instantiate(permissionScreenPrefab) as GameObject;
			permissionScreenObject.transform.parent = transform;
			
			var noFriendsPermissionScreen = permissionScreenObject.GetComponent<FBGiftsNoPermissonScreen>();
			noFriendsPermissionScreen.OnSuccess = onSuccess;
		}

		/// <summary>
		/// The screen's buttons are registered in machineButtonsDictionary so they receive
		/// download, lock and requirement updates. They are unregistered when the screen closes.
		/// </summary>
		public void openFreeSpinsSelectionScreen(List<string> stages, Action<string> onMachineSelected)
		{
			GameObject screenPrefab = ResourceManager.sharedManager.LoadPrefab("FreeSpinsMachinesSelection", LobbyTag);
			
			GameObject screenInstance = GameObject.Instantiate(screenPrefab) as GameObject;
			screenInstance.transform.parent = transform;
			
			var screen = screenInstance.GetComponent<FreeSpinsMachineSelection>();
			screen.Setup(stages, onMachinesViewClosed : () => 
			{
				foreach (VegasSlotsMachineButton machineButton in screen.getMachineButtonsList()) 
				{
					if(machineButtonsDictionary.ContainsKey(machineButton.machineName))
					{
						machineButtonsDictionary[machineButton.machineName].Remove(machineButton);
					}
				}
			});

			SetupMachineButtons(screen.getMachineButtonsList().ToArray());

			foreach(VegasSlotsMachineButton machineButton in screen.getMachineButtonsList())
			{
				// Replaces the handler set by SetupMachineButtons. The selection callback fires
				// only when no asset bundle download is needed, while the normal press path always
				// runs.
				machineButton.onMachinePress = delegate(string machine) 
				{
					if (!AssetBundleManager.instance.needToDownloadAssetBundle(machine))
					{
						onMachineSelected(machine);
					}

					onMachineButtonPress(machine);
				};
			}

		 	setupMachinesUsingRequirements (listOfRequirements);
			UpdateLockStates();
		}

		public void onSuccessfulGiftsResponse()
		{
			m_FacebookConnectComponent.onSuccessfulGiftsResponse ();
		}
	}
}
