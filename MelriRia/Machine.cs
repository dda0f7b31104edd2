/*
 * Runs one slot machine stage: it loads the machine's settings and GUI, builds a spin service and
 * a machine view that match the configured machine type, and connects GUI buttons and view events
 * to its handlers. A spin goes from the GUI through spin and performSpin into the spin service,
 * and its result is handed to the view. The view then calls back with display, win, pause-spot and
 * spin-end events, and each win type is sent to a coroutine that pauses the view and continues it
 * when its screen closes. Fields such as currentBetIndex, currentWinAmount, isDuringSpin and the
 * pause-screen queue are shared by these paths. When a balance tier system is present it can
 * reclamp the bet range, but its updates are held back during a spin or gamble and applied when
 * that ends. Start reads the player and the tier component, so setPlayer has to run before it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook.Unity;

namespace MelriRia
{
	[RequireComponent(typeof(MachineSettings))]
	[RequireComponent(typeof(MachineStageSettings))]
	public class Machine : AbstractStage
	{
		/// <summary>
		/// Can be assigned in the scene; Awake creates one from machineGUIPrefab or from the
		/// machine's Menu prefab only when this is still null.
		/// </summary>
		public MachineGUI machineGUI;
		/// <summary>
		/// Base address for openFanPage, which appends the device_id and app_id query parameters to
		/// it.
		/// </summary>
		private const string LANVIREL_URL_ADDRESS = "https://fanpage.example/getfanpage.php";
		private const string BALANCE_TIER_PREFAB_NAME = "BalanceTierPrefab";

		public GameObject machineGUIPrefab;

		/// <summary>
		/// Created in Start according to MACHINE_TYPE (cascade, composite or plain); every spin,
		/// bonus, flying-sack, free-spin and gamble result is computed through it.
		/// </summary>
		private ISpinService spinService;
		/// <summary>
		/// Composite machines get a CompositeMachineView and all others a MachineView; Start
		/// subscribes to its events and OnDisable unsubscribes them.
		/// </summary>
		private IMachineView machineView;
		private MachineSettings machineSettings;
		private MachineData machineData;
		/// <summary>
		/// Speed handed to the view on each spin; Start sets it from the player's quick-spin
		/// choice, and the spin button and speed toggle update it.
		/// </summary>
		private SPIN_SPEED_SETTINGS e_spinSpeed;
		private LineSystem lineSystem;
		/// <summary>
		/// Number of paylines in play when line control is enabled; the line buttons keep it
		/// between 1 and NUMBER_OF_LINES, and getLines ignores it when line control is off.
		/// </summary>
		private int m_nActiveLines;
		/// <summary>
		/// Index into the list of possible bets, not a coin amount; getBet turns it into an amount,
		/// and Start, level-ups and tier changes clamp it to the allowed index range.
		/// </summary>
		private int currentBetIndex;
		/// <summary>
		/// True from performSpin until spinEnded; while it is set, queued screens wait for a pause
		/// spot and presses of the spin button become stops or are ignored.
		/// </summary>
		private bool isDuringSpin;
		/// <summary>
		/// Set once the player has stopped the running spin or auto spin, so a further press is not
		/// read as a new stop; performSpin and the view's stop-available event clear it.
		/// </summary>
		private bool isStopSpinPressed;
		/// <summary>
		/// Copied from ENABLE_STOP_SPIN at Start and at every spin end; a side experience can clear
		/// it for a follow-up spin, which turns off the stop behaviour until that spin ends.
		/// </summary>
		private bool isStopSpinEnabled;
		/// <summary>
		/// Win total for the current spin shown in the GUI; performSpin resets it to zero, line
		/// wins and win screens add to it, and a finished gamble replaces it.
		/// </summary>
		private long currentWinAmount;
		private bool isAutoSpinOn;

		private bool f_isLineControlEnabled;
		/// <summary>
		/// Set while a bonus game runs, so closeBonusScreen acts only during a bonus.
		/// </summary>
		private bool isShowingBonus;
		private BonusWin currentBonusWin;
		private bool isAnyPopupDisplayed;
		/// <summary>
		/// Seconds since the jackpot bar last popped out; Update subtracts the peek interval each
		/// time it fires so leftover time carries over.
		/// </summary>
		private float jackpotPeekCounter;
		/// <summary>
		/// A coin amount, not an index, used as the lower end of the bet list; Start takes it from
		/// the settings or the player's level, and a challenge or a level-up can replace it.
		/// </summary>
		private int minimumBetForMachine;
		public GameObject Background;
		/// <summary>
		/// Copied from SHOULD_AUTO_RAISE_BET in Start; processLevel reads it to choose between
		/// jumping to the new maximum bet and only announcing it.
		/// </summary>
		private bool ShouldAutoRaiseBet;

		/// <summary>
		/// Null when the machine has neither progressive nor quick-hit jackpots, so every use is
		/// guarded by a null check.
		/// </summary>
		private IJackpotMachineComponent jackpotComponent;

		private Vector3 coinStoreCollectButtonPosition;

		/// <summary>
		/// Overlay wild objects keyed by the (column, row) of the reel position they cover;
		/// setStickyWildEffects adds to it while wilds stick and destroys and clears it when they
		/// stop sticking.
		/// </summary>
		public Dictionary<Vector2, GameObject> StickyWildSymbols;

		private MachineTableDimensions machineDimensions;

		/// <summary>
		/// Polled in Start and again on resume from pause; openNoMoreCoins shows its screen only
		/// once it reports ready.
		/// </summary>
		private DynamicNoMoreCoins dynamicNoMoreCoins;

		/// <summary>
		/// Set in Start only when the experience-gain effect is enabled; spinStarted falls back to
		/// updating the score label directly when it is null.
		/// </summary>
		private IExperienceGainAnimation gainAnimation;
		/// <summary>
		/// Set in Start only when showLineWinAmount is enabled; when present, line wins are counted
		/// up through it instead of being added at once.
		/// </summary>
		private ILineWinGainAnimation lineWinGainAnimation;

		/// <summary>
		/// Handle of the pending one-second win-label reset; performSpin stops it and applies the
		/// reset at once before starting a new one.
		/// </summary>
		private Coroutine _resetWinAmountCoroutine;

		private Player player;

		private DebugMenu debugMenu;

		/// <summary>
		/// At most one sliding offer exists: onShowPromotion creates it only while this is null,
		/// and spins disable and enable it.
		/// </summary>
		private SlidingOffer slidingOfferScreen;
		/// <summary>
		/// Kept so a later change in coin-store collect availability can reach the collect
		/// component of the store that is open.
		/// </summary>
		private GameObject coinStoreCollectComponentObject;

		private IBalanceTierComponent balanceTierComponent;
		/// <summary>
		/// True when the stage's requirements ask for a balance; on such machines the level-based
		/// bet ceiling is kept instead of the tier maximum, and the machine's own minimum bet wins
		/// over a lower tier minimum.
		/// </summary>
		private bool isHighRoller;

		/// <summary>
		/// Guards the small X-of-a-kind popup so a second one is not created while one is on
		/// screen.
		/// </summary>
		private bool m_IsDisplayingSmallPopUp;
		/// <summary>
		/// Free spins granted by a user gift; while above zero a spin costs nothing, the GUI shows
		/// this count instead of the service's free spins, and spinEnded starts the next spin right
		/// away.
		/// </summary>
		private int giftedFreeSpins;
		private InboxService inboxService;
		/// <summary>
		/// Lets only one queued promotion screen exist at a time; cleared when its launcher closes.
		/// </summary>
		private bool isDisplayingPromotion;
		/// <summary>
		/// Set when a tier change arrives while canCalculateTierSystem is false; spinEnded or
		/// onGambleEnd then runs the postponed update.
		/// </summary>
		private bool shouldUpdateOnBalanceTierChange;
		/// <summary>
		/// Pending bet clamp for the latest tier change; each change overwrites it, so only the
		/// newest tier is applied when it finally runs.
		/// </summary>
		private System.Action tierBetChangeDelayedAction;
		private bool wasTierSystemInitialized;
		/// <summary>
		/// Set when a tier change lands above the player's stored tier; the path that shows the
		/// tier-up screen clears it before showing it.
		/// </summary>
		private bool didTierUp;
		/// <summary>
		/// False while a spin or a gamble is in progress so a tier change cannot move the bet in
		/// the middle of it.
		/// </summary>
		private bool canCalculateTierSystem = true;
		/// <summary>
		/// Elapsed seconds per jackpot timer: index 0 is bronze and also the single and quick-hit
		/// jackpot timer, 1 is silver and 2 is gold.
		/// </summary>
		private float[] jackpotTickCounter = new float[3];

		/// <summary>
		/// Flying-sack screens pass this key to Pause and to the matching Continue, so their pause
		/// is released by its own key.
		/// </summary>
		private readonly string FLYING_SACK_PAUSE_KEY = "FLYING_SACK_PAUSE_KEY";
		/// <summary>
		/// Used the same way as the flying-sack key for the full-size five-of-a-kind screen.
		/// </summary>
		private readonly string FIVE_OK_A_KIND_PAUSE_KEY = "FIVE_OK_A_KIND_PAUSE_KEY";

		/// <summary>
		/// First-in, first-out queue of screens shown with the view paused; the head stays queued
		/// while on screen and is removed when it closes, which launches the next one.
		/// </summary>
		private Queue<ScreenLauncher> pauseScreenLaunchers = new Queue<ScreenLauncher>();

		/// <summary>
		/// Forwards win, spin, bet, auto-spin and exit events to the side-experience displayers;
		/// initialized in Start once the view and settings exist.
		/// </summary>
		private SideExperienceDisplayersManager sideExperienceManager = new SideExperienceDisplayersManager();
		/// <summary>
		/// Displayers created by handleStageData before the side-experience manager is initialized;
		/// Start hands them to the manager afterwards.
		/// </summary>
		private List<ISideExperienceDisplayer> additionalSideExperiencesToAdd = new List<ISideExperienceDisplayer>();


		/// <summary>
		/// Alert text used by openNoMoreCoins when neither the dynamic screen nor the coin store
		/// can be shown on a coins machine; the diamonds text below is used on premium machines.
		/// </summary>
		public static readonly string NO_MORE_COINS_TEXT = "Oops... Not enough coins for this bet. Connect to the internet to shop in the coin store or wait for your FREE BONUS to recharge.";
		public static readonly string NO_MORE_DIAMONDS_TEXT = "Oops... Not enough diamonds for this bet. Connect to the internet to shop in the store.";

		/// <summary>
		/// Start dereferences player and checks balanceTierComponent, so this must run first; the
		/// tier component is created only when the machine has a tier system and the player's tier
		/// state is true.
		/// </summary>
		public override void setPlayer(Player player)
		{
			this.player = player;

			if (machineSettings.HAS_BALANCE_TIER_SYSTEM && player.getBalanceTierSystemState())
			{
				createBalanceTierComponent();
			}
		}

		public override string getStageName()
		{
			return machineSettings.MACHINE_TAG;
		}

		/// <summary>
		/// Returns true only when the stage is left. The ray starts at the more-games button's x
		/// and y on MAX_Z_ORDER and points forward, so the nearest hit is the button itself only
		/// when no other collider lies in front of it; a covered button or a running spin leaves
		/// the stage as it is.
		/// </summary>
		public override bool OnBackButtonPress()
		{
			if (machineView.isPaused())
			{
				return false;
			}

			Vector3 pos = machineGUI.moreGamesButton.transform.position;
			Camera cam = tk2dCamera.Instance.ScreenCamera;
			Ray ray = new Ray(new Vector3(pos.x, pos.y, ScreenManager.sharedManager().MAX_Z_ORDER), Vector3.forward);
			RaycastHit rHit;
			if (Physics.Raycast(ray, out rHit) && rHit.transform == machineGUI.moreGamesButton.transform && !isDuringSpin)
			{
				ExitStage();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only challenge data is acted on; other stage data types and null fall through with
		/// nothing done. The challenge minimum bet is taken only when the player's tier system is
		/// off, and the displayer is parked in additionalSideExperiencesToAdd until Start
		/// initializes the manager.
		/// </summary>
		public  void handleStageData (IStageData stageData)
		{
			if (stageData != null && stageData.getStageDataType () == eStageDataType.CHALLENGE) {
				if (((ChallengeConstructorData)stageData).hasMinimumBet && !player.getBalanceTierSystemState())
				{
					minimumBetForMachine = ((ChallengeConstructorData)stageData).minimumBet;
				}
				// When the challenge finishes, a pending tier-up screen is shown first and the
				// stage is left only after its coins are added, so the tier reward is not lost by
				// leaving; without a pending tier-up the stage is left at once.
				ChallengeDisplayer challengeDisplayer = ChallengeDisplayer.Create(player, machineSettings, (ChallengeConstructorData)stageData, machineSettings.MACHINE_TAG, gameObject, () => {
					if (didTierUp)
					{
						didTierUp = false;
						GameObject tierUpScreenPrefab = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
						GameObject tierUpScreenObject = GameObject.Instantiate(tierUpScreenPrefab);
						BalanceTierUpScreen tierUpScreen = tierUpScreenObject.GetComponent<BalanceTierUpScreen>();
						updateTierButtonState();


						tierUpScreen.onCoinsCount += (coinsValue) => 
						{
							machineGUI.addToDisplayedBalance(coinsValue, 1.0f);
						};

						tierUpScreen.startAnimation(balanceTierComponent.getCurrentTier(), machineGUI.balanceTierComponentUI.popupButton.transform.position, (coinsToAddToPlayer)=>
						{
							player.addBalance(coinsToAddToPlayer);
							updateTierBetsGUI(true);
							ExitStage();
						});
					}
					else
					{
						ExitStage();
					}
				});

				// A player who already connected to Facebook gets a zero reward from the
				// challenge's connect button; otherwise the configured reward for this player is
				// granted.
				if (player.didConnectToFB())
				{
					challengeDisplayer.OnFBConnect = () => { onFacebookConnectFB(0,0); };
				}
				else
				{
					challengeDisplayer.OnFBConnect = () => { onFacebookConnectFB(GameConfig.data.getFBConnectRewardForPlayer(player), 0); };
				}

				// The challenge queues its screens through the same pause-launcher queue as the
				// machine's own popups.
				challengeDisplayer.addScreenToScreenLaunchingQueue = onDisplayerAddScreenToLauncher;
				additionalSideExperiencesToAdd.Add(challengeDisplayer);
			}
		}

		/// <summary>
		/// Every branch except the side-experience one pauses the view before starting its display
		/// coroutine, and that coroutine or its screen's close callback continues it, so reels stay
		/// still until the win has been shown.
		/// </summary>
		private void onWin (IWin win, IMachineView view)
		{
			if (win.getWinType () == WIN_TYPE.SCATTER) {
				machineView.Pause ();
				StartCoroutine (DisplayScatter (win));
			}
			else if (win.getWinType () == WIN_TYPE.BONUS) {
				machineView.Pause ();
				// Kept in a field so closeBonusScreen can end the bonus with this win's score.
				currentBonusWin = (BonusWin)win;								
				StartCoroutine (DisplayBonus (currentBonusWin));
			}
			else if (win.getWinType() == WIN_TYPE.JACKPOT)
			{
				machineView.Pause();
				JackpotWin jackpot = (JackpotWin)win;
				StartCoroutine(DisplayJackpotWin(jackpot));

				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"win", jackpot.getWinAmount().ToString()},
					{"jackpot_type", jackpot.JackpotType.ToString()}
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("JACKPOT", parameters);
			}
			else if (win.getWinType() == WIN_TYPE.MYSTERY_BOX)
			{
				machineView.Pause();

				MysteryBoxWin mysteryBoxWin = (MysteryBoxWin)win;
				StartCoroutine(DisplayMysteryBoxWin(mysteryBoxWin.getWinAmount()));

				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"win", mysteryBoxWin.getWinAmount().ToString()}
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("MYSTERY_BOX", parameters);

			}
			else if (win.getWinType () == WIN_TYPE.BIG_WIN) {
				machineView.Pause ();
				BigWin bigWin = (BigWin)win;
				StartCoroutine (DisplayBigWin (bigWin));
				
				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"win", bigWin.getWinAmount().ToString()}
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("BIG_WIN", parameters);

			}
			else if (win.getWinType () == WIN_TYPE.LEVEL_UP) {
				machineView.Pause ();
				StartCoroutine (DisplayLevelUp (win.getWinAmount ()));
				
				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"win", win.getWinAmount().ToString()}
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("LEVEL_UP", parameters);

			}
			else if (win.getWinType () == WIN_TYPE.FLYING_SACK) {
				FlyingSackWin flyingSackWin = (FlyingSackWin)win;
				// Uses the flying-sack key so only showFlyingSack or onFlyingSackEnd releases this
				// pause.
				machineView.Pause (FLYING_SACK_PAUSE_KEY );
				StartCoroutine (DisplayFlyingSack (win.getWinAmount (), flyingSackWin.getSackWinType()));
				
				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"win", win.getWinAmount().ToString()}
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("FLYING_SACK", parameters);
			}
			else if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{

				// For each displayer the manager passes back, gains it reports are added to
				// currentWinAmount; the view is paused only when that displayer has something to
				// show for this win and continued when its display finishes.
				sideExperienceManager.handleWin(view, (ISideExperienceDisplayer sideExperience, IMachineView machineViewRef) =>
				{
					sideExperience.SetOnDisplayWinGain((long winGain) =>
					{
						currentWinAmount += winGain;
						machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
					});

					if (sideExperience.hasSideExperienceToDisplay(win))
					{
						machineViewRef.Pause();
						sideExperience.DisplaySideExperience(win, this.isStopSpinPressed, (long winAmount) =>
						{
							currentWinAmount += winAmount;
							machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
							machineViewRef.Continue();
						});

						// Lets the displayer refresh the free-spin counter and background after it
						// changes free spins.
						sideExperience.SetOnFreeSpinsUpdate(() =>
						{
							UpdateFreeSpinsState();
						});
					}
				});

			}
		}

		/// <summary>
		/// Returns null when no Background object is set or it carries no IBackgroundChanger, so
		/// callers check before changing the background.
		/// </summary>
		private IBackgroundChanger getIBackgroundChanger ()
		{
			if (Background != null) {
				return (IBackgroundChanger)Background.GetComponent (typeof(IBackgroundChanger));
			}
			return null;
		}

		/// <summary>
		/// A jackpot without a win screen is added to the win total and the view continues at once.
		/// Otherwise the screen appears after the configured delay; the view continues when it
		/// closes, while the win total, the jackpot reset and the jackpot component are updated
		/// right after it is created.
		/// </summary>
		private IEnumerator DisplayJackpotWin(JackpotWin jackpot)
		{
			if (!jackpot.ShouldDisplayWinScreen)
			{
				currentWinAmount += jackpot.getWinAmount();
				machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
				machineView.Continue();
				yield break;
			}

			yield return new WaitForSeconds(machineSettings.JACKPOT_CONFIGURATION.jackpotWinScreenDelay);

			AbstractJackpotWinScreen jackpotWinScreen = AbstractJackpotWinScreen.Create(machineSettings.MACHINE_TAG, gameObject, jackpot.getWinAmount(), () =>
			{
				machineView.Continue();
				UniRate.Instance.LogEvent(true, eRateUsEvents.JACKPOT_WIN);
			},
			isAutoSpinOn);
			currentWinAmount += jackpot.getWinAmount();
			machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());

            // Only the progressive tier that was won goes back to its configured initial value and
            // has its GUI amount refreshed; the other tiers keep their grown amounts.
            if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
            {
                foreach (ProgressiveJackpotParams progressiveJackpot in machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots)
                {
                    if (jackpot.JackpotType == progressiveJackpot.jackpotType)
                    {
                        switch (progressiveJackpot.jackpotType)
                        {
                            case eJackpotType.BRONZE:
                                player.setBronzeProgressiveJackpot(machineSettings.MACHINE_TAG, progressiveJackpot.initialJackpot);
                                machineGUI.setProgressiveJackpotAmount(progressiveJackpot.jackpotType, player.getBronzeJackpot(machineSettings.MACHINE_TAG));
                                break;
                            case eJackpotType.SILVER:
                                player.setSilverProgressiveJackpot(machineSettings.MACHINE_TAG, progressiveJackpot.initialJackpot);
                                machineGUI.setProgressiveJackpotAmount(progressiveJackpot.jackpotType, player.getSilverJackpot(machineSettings.MACHINE_TAG));
                                break;
                            case eJackpotType.GOLD:
                                player.setGoldProgressiveJackpot(machineSettings.MACHINE_TAG, progressiveJackpot.initialJackpot);
                                machineGUI.setProgressiveJackpotAmount(progressiveJackpot.jackpotType, player.getGoldJackpot(machineSettings.MACHINE_TAG));
                                break;
                        }
                    }
                }
            }
            else
            {
                // A machine with a single jackpot restarts that jackpot from its configured
                // initial value.
                machineData.Jackpot = machineSettings.JACKPOT_CONFIGURATION.initialJackpot;
            }

			if (jackpotComponent != null) {
				jackpotComponent.setJackpotsOnJackpotWin(jackpot, getBet ());
			}

			AdManager.instance.showPromotion(AdManager.JACKPOT_WIN_PLACEMENT);
		}

		/// <summary>
		/// The screen is given level + 1 because player.levelUp runs inside processLevel, which is
		/// called only when the screen closes; the level reward is added to the balance and the
		/// view continues at that same point.
		/// </summary>
		private IEnumerator DisplayLevelUp (long winAmount)
		{
			SoundManager.sharedManager ().playLevelUpSound (machineSettings.MACHINE_TAG);

			// With scenes configured, the level-up scene is loaded additively and awaited before
			// the screen is created.
			if (machineSettings.data.useScenesInsteadOfScreens) {
				AsyncOperation levelUpLoadOperation = Application.LoadLevelAdditiveAsync ("SceneLevelUp");
				yield return levelUpLoadOperation;
			}

			AbstarctLevelUpScreen.Create (machineSettings.data.useScenesInsteadOfScreens, player.getLevel () + 1, winAmount, machineSettings.MACHINE_TAG, () => {
				AdManager.instance.ShowInterstitial("Level Up");
				AdManager.instance.showPromotion("Level Up");
				processLevel ();
				player.addBalance (winAmount);
				machineGUI.addToDisplayedBalance (winAmount);
				machineView.Continue ();
				SoundManager.sharedManager().playSpinSound(machineSettings.MACHINE_TAG, machineSettings.data.RandomSpinSounds);
			}, 
			isAutoSpinOn,
			player.minimizeLevelUpScreen,
			(bool isMinimized)=>
			{
				player.minimizeLevelUpScreen = isMinimized;
			},
			gameObject, balanceTierComponent != null);
			
			yield return null;
		}

		/// <summary>
		/// Yields once before handing over to showBigWin and waits for it to finish.
		/// </summary>
		private IEnumerator DisplayBigWin (BigWin bigWin)
		{
			yield return new WaitForSeconds (0.0f);

			yield return StartCoroutine(showBigWin (bigWin.getWinAmount (), bigWin.getBigWinType ()));
		}

		/// <summary>
		/// The small variant does not pause the machine and runs alongside the reels; the full
		/// variant pauses with its own key and continues only when its screen closes.
		/// </summary>
		private IEnumerator DisplayFiveOfAKind()
		{
			if (machineSettings.data.useSmallFiveOfAKindScreen)
			{
				StartCoroutine(DisplaySmallXOfAKind(machineSettings.data.fiveOfAKindPrefabName));
			}
			else 
			{          
				machineView.Pause(FIVE_OK_A_KIND_PAUSE_KEY);
				yield return new WaitForSeconds(0.0f);
				GameObject fiveOfAKindPrefab = ResourceManager.sharedManager.LoadPrefab(machineSettings.data.fiveOfAKindPrefabName, machineSettings.MACHINE_TAG);
				GameObject fiveOfAKindObject = GameObject.Instantiate(fiveOfAKindPrefab);
				Screen screen = fiveOfAKindObject.GetComponent<Screen>();
				screen.onClose += (Screen s) =>
				{
					machineView.Continue(FIVE_OK_A_KIND_PAUSE_KEY);
				};
				// Parenting the screen under the machine ties its lifetime to this stage object.
				fiveOfAKindObject.transform.parent = gameObject.transform;
			}
		}

		/// <summary>
		/// Only the small six-of-a-kind popup exists; without it configured nothing is shown.
		/// </summary>
		private IEnumerator DisplaySixOfAKind()
		{
			if (machineSettings.data.useSmallSixOfAKindScreen)
			{
				StartCoroutine(DisplaySmallXOfAKind(machineSettings.data.sixOfAKindPrefabName));
			}
			yield break;
		}

		/// <summary>
		/// While one small popup is on screen a further request is dropped, not queued; the flag
		/// clears when the popup reports completion.
		/// </summary>
		private IEnumerator DisplaySmallXOfAKind(string prefabName)
		{
			yield return new WaitForSeconds(0.0f);
            if (!m_IsDisplayingSmallPopUp)
            {
                m_IsDisplayingSmallPopUp = true;
                GameObject prefab = ResourceManager.sharedManager.LoadPrefab(prefabName, machineSettings.MACHINE_TAG);
                GameObject xOfAKindObject = GameObject.Instantiate(prefab);
                AbstractXOfAKindScreen xOfAKindScreen = xOfAKindObject.GetComponent(typeof(AbstractXOfAKindScreen)) as AbstractXOfAKindScreen;
                xOfAKindScreen.onComplete += () =>
                {
                    m_IsDisplayingSmallPopUp = false;
                };
                xOfAKindObject.transform.parent = gameObject.transform;
            }
		}

		/// <summary>
		/// Ends a running bonus early with the score already carried by the bonus win and brings
		/// back the spin sound; outside a bonus it does nothing.
		/// </summary>
		public void closeBonusScreen ()
		{
			if (isShowingBonus) {
				SoundManager.sharedManager ().crossInSpinSound ();
				onBonusEnded(currentBonusWin.getBonusScore()); 
			}
		}

		/// <summary>
		/// Sliding offers are held back for the whole bonus and resumed in onBonusEnded. A bonus
		/// triggered by a winning combination waits two seconds first, presumably so the
		/// combination can be seen.
		/// </summary>
		private IEnumerator DisplayBonus (BonusWin bonusWin)
		{
			AdManager.instance.PauseShowingSlidingOffers();
			if(bonusWin.HasWinningSymbolsCombination)
			{
				yield return new WaitForSeconds(2.0f);
			}

			// A bonus object already under this machine is reused; only when none exists is the
			// machine's bonus prefab instantiated.
			IBonus bonus = (AbstractBonus)GetComponentInChildren (typeof(AbstractBonus));
			GameObject bonusObject = null;
			if (bonus != null) {
				bonusObject = ((AbstractBonus)GetComponentInChildren (typeof(AbstractBonus))).gameObject;
			}

			if (bonus == null) {
				GameObject bonusPrefab = ResourceManager.sharedManager.LoadPrefab ("bonus", machineSettings.MACHINE_TAG);
				bonusObject = GameObject.Instantiate (bonusPrefab);
				bonus = bonusObject.GetComponent<AbstractBonus> ();
			}

			bonus.ShouldShowInstructions = false;
			// Instructions are shown only the first time this player reaches a bonus, and that
			// fact is saved on the player.
			if (!player.hasSeenBonus()) {
				bonus.ShouldShowInstructions = true;
				player.setHasSeenBonus (true);
			}

			isShowingBonus = true;
			// The debug menu, when present, gets a skip button and a reference to the bonus screen
			// for the duration of the bonus.
			if (debugMenu != null) {
				debugMenu.SkipBonusButtonState(true);
				debugMenu.bonusScreen = bonusObject.GetComponent<Screen> ();
				debugMenu.hideMenuState (false);
			}

			bonus.SetResourceRequestTag (machineSettings.MACHINE_TAG);
			bonus.SetBonusDenominator (machineSettings.LOWEST_BONUS_DENOMINATION);
			// Start time of the bonus; onBonusEnded subtracts it to report how long the bonus
			// took.
			bonusStartTime = DateTime.Now;
			bonus.SetupBonus (bonusWin.getBonusResultData ());
			bonus.StartBonus (bonusWin.getBonusScore (), onBonusEnded);
		}

		private DateTime bonusStartTime;

		/// <summary>
		/// Adds the bonus score to the spin result through the spin service, gives the changed
		/// result to the view and to a challenge displayer if one is attached, reports analytics,
		/// then shows the bonus win screen that continues the view.
		/// </summary>
		private void onBonusEnded (int bonusScore)
		{
			AdManager.instance.ContinueShowingSlidingOffers();
			isShowingBonus = false;
			if(debugMenu != null)
			{
				debugMenu.SkipBonusButtonState(false);
				debugMenu.hideMenuState(true);
			}

			ISpinResult finalSpinResult = spinService.addBonusToSpinResult (bonusScore);
			machineView.changeSpinResult (finalSpinResult);
			ChallengeDisplayer challenge = GetComponent<ChallengeDisplayer>();
			if (challenge != null)
			{
				challenge.DisplaySideExperienceOnBonusEnd(finalSpinResult);
			}

			// The duration is cut to whole seconds by the cast; a bonus that lasted 90.6 seconds
			// is reported as 90.
			long timeInSeconds = 0;
			DateTime currentTime = DateTime.Now;
			TimeSpan timeDifference = currentTime.Subtract(bonusStartTime);
			timeInSeconds = (long)timeDifference.TotalSeconds;

			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				{"score", bonusScore.ToString()},
				{"time_in_seconds", timeInSeconds.ToString()},
				{"win_amount", finalSpinResult.bonusResult.bonusWin.ToString()}
			};

			// Bonus-specific report parameters are merged in, but a key already present (score,
			// time_in_seconds or win_amount) keeps the standard value.
			Dictionary<string, string> bonusParamters = finalSpinResult.bonusResult.reportParameters;
			if(bonusParamters != null)
			{
				foreach(string key in bonusParamters.Keys)
				{
					if(!parameters.ContainsKey(key))
					{
						parameters.Add(key, bonusParamters[key]);
					}
				}
			}

			AnalyticsManager.sharedManager().reportEventWithStandardParameters("BONUS", parameters);
			
			showBonusWin (finalSpinResult.bonusResult.bonusWin);
		}

		/// <summary>
		/// Waits one second before creating the flying sack; the view stays paused by the
		/// flying-sack key meanwhile.
		/// </summary>
		private IEnumerator DisplayFlyingSack (long winAmount, SackWinType winType)
		{
			yield return new WaitForSeconds (1.0f);
			showFlyingSack (winAmount, winType);
		}

		/// <summary>
		/// A scatter with a winning combination waits the configured show delay first. The scatter
		/// effect is switched on before the win is shown, and UpdateFreeSpinsState switches it off
		/// once no free spins remain.
		/// </summary>
		private IEnumerator DisplayScatter(IWin win)
		{
			ScatterWin scatterWin = (ScatterWin)win;
			if(scatterWin.HasWinningSymbolsCombination)
			{
				yield return new WaitForSeconds(machineSettings.data.scatterConfiguration.showDelay);
			}

			machineView.setScatterEffect (true);
		
			
            // Only a scatter that starts free spins from zero changes the music: with 10 free
            // spins after winning 10, 10 - 10 is 0 and the scatter sound replaces the spin sound;
            // a retrigger during free spins leaves the music alone.
            if (machineSettings.HAS_SCATTER_SOUND && (spinService.getCurrentFreeSpins() - win.getWinAmount()) == 0)
            {
                SoundManager.sharedManager().stopSpinSound(machineSettings.SpecialEffects.stopSpinSoundFadeDuration);
                SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("scatter_spin_sound", machineSettings.MACHINE_TAG));
            }

            StartCoroutine(showWinScatter(win));
            
            
        }

		/// <summary>
		/// Waits two seconds, then shows the mystery-box screen; the win is added and the view
		/// continues only when the screen closes.
		/// </summary>
		private IEnumerator DisplayMysteryBoxWin(long winAmount)
		{
			yield return new WaitForSeconds(2.0f);
			MysteryBoxWinScreen.Construct(machineSettings.MACHINE_TAG, winAmount, gameObject, ()=>
			{
				machineView.Continue();
				currentWinAmount += winAmount;
				machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
			});
		}

        /// <summary>
        /// Composite results skip the X-of-a-kind checks. For other results, the first line with
        /// exactly five (or six) symbols that are not bonus or scatter starts one screen and the
        /// loop stops, so a spin shows at most one of each.
        /// </summary>
        private void onSpinResultDisplay (ISpinResult spinResult)
		{
            if (spinResult.GetType() != typeof(CompositeSpinResult)) 
            {
                if (machineSettings.HAS_FIVE_OF_A_KIND_SCREEN)
                {
                    foreach (WinningSymbolsCombination winLines in spinResult.lineWinsList)
                    {
                        if (winLines.winningSymbols.Count == 5
                            && winLines.symbolType != OddsData.SYMBOLS.BONUS
                            && winLines.symbolType != OddsData.SYMBOLS.SCATTER)
                        {
                            StartCoroutine(DisplayFiveOfAKind());
                            break;
                        }
                    }
                }

                if (machineSettings.HAS_SIX_OF_A_KIND_SCREEN)
                {
                    foreach (WinningSymbolsCombination winLines in spinResult.lineWinsList)
                    {
                        if (winLines.winningSymbols.Count == 6
                            && winLines.symbolType != OddsData.SYMBOLS.BONUS
                            && winLines.symbolType != OddsData.SYMBOLS.SCATTER)
                        {
                            StartCoroutine(DisplaySixOfAKind());
                            break;
                        }
                    }
                }
            }

            // With the line-win animation, the amount is added to the win total in the steps the
            // animation reports and the win sound plays from its callback; without it the whole
            // line win is added and the sound played at once.
            if (lineWinGainAnimation != null && spinResult.lineWinAmount > 0)
            {
                lineWinGainAnimation.OnPlayLineWinSound = () =>
                {
                    PlayLineWinSound(spinResult);
                };

                lineWinGainAnimation.ShowLineWinGain(spinResult.lineWinAmount, (long win) =>
                {
                    currentWinAmount += win;
                    machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
                });
            }
            else
            {
                currentWinAmount += spinResult.lineWinAmount;
                machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
                PlayLineWinSound(spinResult);
            }
		}

        /// <summary>
        /// The line win is divided by the bet to get a multiple that selects the sound. Example: a
        /// win of 500 on a bet of 50 gives 10; with a low threshold of 5 and a high threshold of 20
        /// this picks win_sound_2. Random win sounds, when enabled, replace this choice.
        /// </summary>
        private void PlayLineWinSound(ISpinResult spinResult)
        {
            if (spinResult.lineWinAmount > 0)
            {
                long currentWin = spinResult.lineWinAmount / getBet();
                string soundName = string.Empty;

                if (machineSettings.data.useRandomWinSounds)
                {
                    soundName = getRandomWinSound();
                }
                else if (currentWin <= spinResult.lowPayoutThreshold)
                {
                    soundName = "win_sound_1";
                }
                else if (currentWin <= spinResult.highPayoutThreshold)
                {
                    soundName = "win_sound_2";
                }
                else
                {
                    soundName = "win_sound_3";
                }

                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound(soundName, machineSettings.MACHINE_TAG), null);
            }
        }

		// this one used in machinepromo screen only
		void onWillChangeStageFromMachinePromo(string stage, MachinePromoScreen promoScreen)
		{
			// Cleanup runs before the promo screen changes the stage; if the player declines the
			// exit because of progress loss, the promo screen is told the change was cancelled.
			OnExitStage((bool shouldExitStage)=>
            {
                if (shouldExitStage)
                {
                    CleanupBeforeExit();
                    promoScreen.ChangeStage(stage);
                }
                else
                {
                    promoScreen.ChangeStageCanceled();
                }
            });
		}

		// this one used in unlock screen only
		void onWillChangeStageFromUnlock(string stageName, IStageUnlock stageUnlock)
		{
			// Same flow for the stage-unlock screen: cleanup before its stage change, or a reset
			// of the unlock screen when the exit is declined.
			OnExitStage((bool shouldExitStage)=>
            {
                if (shouldExitStage)
                {
                    CleanupBeforeExit();
                    stageUnlock.ChangeStage(stageName);
                }
                else
                {
                    stageUnlock.Reset();
                }
            });
		}

        /// <summary>
        /// Falls back to win_sound_1 when the random list is empty; otherwise picks an index from 0
        /// up to Count - 1, since the integer Random.Range excludes its upper bound.
        /// </summary>
        private string getRandomWinSound()
        {
            if (machineSettings.RANDOM_SOUNDS_LIST.Count == 0)
            {
                return "win_sound_1";
            }
            return machineSettings.RANDOM_SOUNDS_LIST[UnityEngine.Random.Range(0, machineSettings.RANDOM_SOUNDS_LIST.Count)];
        }
      
		/// <summary>
		/// Does nothing when no new machines were unlocked. The small popup path queues one
		/// minimized screen that lists every new machine and marks each one unlocked; the
		/// full-screen path handles only the first name.
		/// </summary>
		private void displayMachinesUnlocked ()
		{
			List<string> newMachineNames = StageUnlock.getNewMachinesUnlockedForPlayer (player);
			if (newMachineNames.Count > 0) {
				if (machineSettings.data.useSmallUnlockPopup || player.minimizeStageUnlockScreen)
				{
					GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SmallStageUnlock", machineSettings.MACHINE_TAG);
					QueuedSmallStageUnlock  smallStageUnlock = (QueuedSmallStageUnlock)GameObject.Instantiate(prefab).GetComponent(typeof (AbstractMinimizedScreen));
					smallStageUnlock.transform.parent = transform;
					smallStageUnlock.Construct(player, onWillChangeStageFromUnlock);
					smallStageUnlock.addMachineUnlock(newMachineNames.ToArray());
					MinimizedScreenManager.SharedManager.PushScreen(smallStageUnlock);
					foreach (string machineName in newMachineNames)
					{
						// Machines that ask for a balance are also saved as unlocked in the player
						// preferences.
						LobbyPersistentData.instance.SetStageUnlocked(machineName);
						StageRequirements stageReuirment = GameConfig.data.STAGES_REQUIREMENTS.Find(x => x.stageName.Equals(machineName));
                        if (stageReuirment.requiredBalance > 0)
                        {
                            StageUnlock.setStageUnlockedToPlayerPreferences(machineName);
                        }
					}
				}
				else 
				{
                  
					// Only the first unlocked machine gets a full screen, and none at all if that
					// machine is this one.
					string machineName = newMachineNames [0];
					if (machineName != machineSettings.MACHINE_TAG) {
						LobbyPersistentData.instance.SetStageUnlocked (machineName);
						StageRequirements stageReuirment = GameConfig.data.STAGES_REQUIREMENTS.Find(x=>x.stageName.Equals(machineName));
                        if (stageReuirment.requiredBalance > 0)
                        {
                            StageUnlock.setStageUnlockedToPlayerPreferences(machineName);
                        }
						// The unlock screen is queued, so during a spin it waits for a pause spot
						// before it appears.
						addPauseLauncher ("StageUnlockScreen", (Screen screen) => {
							StageUnlock stageUnlock = screen.GetComponent<StageUnlock> ();

							stageUnlock.onMinimizedValueChanged += (bool isMinimized) =>
							{
								player.minimizeStageUnlockScreen = isMinimized;
							};

							stageUnlock.Construct (machineName, player, () => {
							}, isAutoSpinOn);

							// Inside a challenge the play button is disabled, so the unlock screen
							// cannot switch machines.
							if (stageData != null && stageData.getStageDataType () == eStageDataType.CHALLENGE) {
								stageUnlock.disablePlayButton ();
							}

							stageUnlock.onWillChangeStage += onWillChangeStageFromUnlock;
						});
					}
                }
			}
		}

        /// <summary>
        /// Picks a random configured spin sound when the list has entries, else the machine's
        /// spin_sound, and makes it the background music.
        /// </summary>
        private void changeBackgroundMusicToSpinSound()
        {
            if (machineSettings.data.RandomSpinSounds.Count > 0)
            {
                string soundName = machineSettings.data.RandomSpinSounds[UnityEngine.Random.Range(0, machineSettings.data.RandomSpinSounds.Count)];
                SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound(soundName, machineSettings.MACHINE_TAG));
            }
            else 
            {
                SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("spin_sound", machineSettings.MACHINE_TAG));
            }
        }

		/// <summary>
		/// Runs after the level-up screen closes. The level-up itself happens only when
		/// LevelComponent says the player has enough score; bet changes then follow only when no
		/// follow-up spin is pending and the new level unlocks a bet.
		/// </summary>
		private void processLevel()
		{
			if(LevelComponent.shouldLevelUp(player))
			{
				player.levelUp();
				machineGUI.setScore(player.getScore(), player.getLevel());
				machineGUI.setLevel(player.getLevel());

				if (spinService.hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.NONE && LevelComponent.hasBetUnlock(player.getLevel()))
				{
                    // In this mode the minimum bet follows the level: the index is raised to the
                    // new minimum if it was below it, saved, shown, and auto spin is stopped so
                    // the player sees the change.
                    if (GameConfig.data.useVegasCasinoLevelCalculations)
                    {
                        if (machineSettings.CURRENCY_TYPE != CurrencyType.PREMIUM_COINS)
                        {
                            minimumBetForMachine = LevelComponent.getMinimumBetByLevel(player.getLevel());
                            int minIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
                            currentBetIndex = currentBetIndex >= minIndex ? currentBetIndex : minIndex;
                            player.setLastBetIndex(currentBetIndex);
                            refreshGUIBetInfo();
                            updateBetButtonsState();
                            StopAutoSpin();
                        }
                    }
                    else
                    {
					    // With auto raise, the bet jumps to the top of the allowed range; without
					    // it the GUI only announces a new maximum bet.
					    if (ShouldAutoRaiseBet)
					    {
                            if (machineSettings.CURRENCY_TYPE != CurrencyType.PREMIUM_COINS)
                            {

                                int minIndex;
                                if (GameConfig.data.useVegasCasinoLevelCalculations)
                                {
                                    minIndex = LevelComponent.getMinimumIndexbyAmount(LevelComponent.getMinimumBetByLevel(player.getLevel()));
                                }
                                else
                                {
                                    minIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
                                }

                                int maxIndex = LevelComponent.getMaxBetIndexForLevel(player.getLevel());

                                // The tier range replaces the level range only when the tier
                                // minimum is at least the level minimum. Example: level indexes
                                // 2..9 and tier indexes 4..7 give 4..7 and the bet becomes 7; with
                                // a tier minimum of 1 the level range 2..9 is kept.
                                if (balanceTierComponent != null)
                                {
                                    int tierMinIndex = balanceTierComponent.getTierMinBetIndex();
                                    if (tierMinIndex >= minIndex)
                                    {
                                        minIndex = tierMinIndex;
                                        maxIndex = balanceTierComponent.getTierMaxBetIndex();
                                    }
                                }

                                // The bet is moved only when the range holds more than one index;
                                // a range with max equal to or below min leaves the bet where it
                                // is.
                                if (maxIndex > minIndex)
                                {
                                    currentBetIndex = maxIndex;
                                    player.setLastBetIndex(currentBetIndex);
                                }
                                refreshGUIBetInfo();
                                updateBetButtonsState();
                                StopAutoSpin();
                            }
					    }
					    else
					    {
						    machineGUI.showNewMaxBet();
					        updateBetButtonsState();
					    }
                    }
				}
			}
		}

		/// <summary>
		/// Restores the STOP label to SPIN once the reels stop, for manual spins on simple, classic
		/// and composite machines, matching where performSpin set STOP; sticky wild overlays are
		/// then refreshed.
		/// </summary>
		private void spinAnimationEnded()
		{
			if (isStopSpinEnabled)
			{
				if (!isAutoSpinOn)
				{
					if (machineSettings.MACHINE_TYPE == MachineType.SIMPLE ||
						machineSettings.MACHINE_TYPE == MachineType.CLASSIC ||
						machineSettings.MACHINE_TYPE == MachineType.COMPOSITE)
					{	
						machineGUI.spinButton.SetButtonText("SPIN");
					}
				}
			}

			setStickyWildEffects();
		}

		/// <summary>
		/// When service free spins are used up the background is restored. Gifted spins take
		/// priority in the GUI; otherwise the scatter effect is switched off at zero and the
		/// service count is shown.
		/// </summary>
		private void UpdateFreeSpinsState()
		{
			if (spinService.getCurrentFreeSpins() <= 0)
			{
				IBackgroundChanger backgroundChanger = getIBackgroundChanger();
				if (backgroundChanger != null)
				{
					backgroundChanger.RestoreBackground();
				}
			}
			
			if (giftedFreeSpins > 0)
			{
				machineGUI.setFreeSpins(giftedFreeSpins, true);
			}
			else
			{
				if (spinService.getCurrentFreeSpins() == 0)
				{
					machineView.setScatterEffect(false);
				}
				machineGUI.setFreeSpins((int)spinService.getCurrentFreeSpins(), false);
			}
		}
		
		/// <summary>
		/// Resets per-spin state and the GUI, then either starts the next gifted spin or runs the
		/// after-spin steps. Those steps wait behind a pending tier-up screen when one is due, so
		/// auto spin and unlock popups come after the tier reward.
		/// </summary>
		private void spinEnded(IMachineView view)
		{
			isStopSpinEnabled = machineSettings.ENABLE_STOP_SPIN;

			UpdateFreeSpinsState();

			sideExperienceManager.handleSpinEnd();

			// Frees assets no longer referenced after each spin's screens and effects.
			Resources.UnloadUnusedAssets();

			if (slidingOfferScreen != null)
			{
				slidingOfferScreen.Enable();
			}
			
			if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot)
			{
				machineGUI.shouldEnableQuickHitTooltips(true);
			}

			// Read before any further spin so the after-spin steps know whether this spin was
			// followed by a gifted one.
			bool hasMoreGiftedSpins = giftedFreeSpins > 0;
			
			machineGUI.setBalance(player.getBalance());
			machineGUI.setPremiumBalance(player.getPremiumBalance());
			machineGUI.setButtonsToInSpinState(false, machineSettings.MACHINE_TYPE, machineSettings.ENABLE_STOP_SPIN);

			if (machineSettings.ENABLE_GAMBLE && spinService.LastWinAmount > 0)
			{
				machineGUI.EnableGambleButton();
			}
			else
			{
				machineGUI.DisableGambleButton();
			}

            if (machineSettings.data.hasStageUnlockPopup)
            {
                if (machineSettings.data.useSmallUnlockPopup || player.minimizeStageUnlockScreen)
                {
                    MinimizedScreenManager.SharedManager.enableButtons();     
                }
            }
            
			// Clearing isDuringSpin and restoring canCalculateTierSystem before the bet refresh
			// lets the queued tier update below move the bet.
			isDuringSpin = false;
			canCalculateTierSystem = true;
			updateBetButtonsState();
			updateBetColor();
			checkForAverageBet();
			SoundManager.sharedManager().stopSpinSound(machineSettings.SpecialEffects.stopSpinSoundFadeDuration);
			
			// Gifted spins chain straight into the next spin without waiting for the player.
			if (hasMoreGiftedSpins)
			{
				spin();
			}

			System.Action onAfterSpinEnded = ()=>
			{
				// Checks affordability of two more spins without feature tax; with a bet of 100 on
				// 20 lines the check is 4000, and a balance below that triggers the last-spin
				// promotion.
				long spinCostAmount = getBet() * getLines() * 2;
				if (!hasMoreGiftedSpins && !player.canBet(spinCostAmount))
				{
					AdManager.instance.showPromotion(AdManager.LAST_SPIN_BEFORE_NO_MORE_COINS_PLACMENT);
				}
				
				if (isAutoSpinOn)
				{
					spin();
				}	
				
				// Unlock popups and the switch back to normal spin music wait until no free spins
				// remain.
				if (spinService.getCurrentFreeSpins() == 0)
				{
                    if (machineSettings.data.hasStageUnlockPopup)
					{
						displayMachinesUnlocked();
                    }
                    
                    changeBackgroundMusicToSpinSound();
                
				}				
				
			};

			// didTierUp is read before runTierSystemUpdateOnSpinEnd, because that call clears it
			// while showing the tier-up screen; when a tier-up is shown the after-spin steps run
			// from the screen's completion instead of here.
			if (shouldUpdateOnBalanceTierChange)
			{
				bool shouldCallAfterSpinAction = !didTierUp;
				runTierSystemUpdateOnSpinEnd(onAfterSpinEnded);
				if(shouldCallAfterSpinAction)
				{
					onAfterSpinEnded();
				}
			}
			else
			{
				onAfterSpinEnded();
			}			
		}

		/// <summary>
		/// Applies a tier change that arrived during the spin or gamble. On coin machines the
		/// stored bet clamp runs and the bet GUI is refreshed; on other currencies only the
		/// player's stored tier is updated. onComplete runs only after a tier-up animation, so
		/// callers without one run their own follow-up.
		/// </summary>
		private void runTierSystemUpdateOnSpinEnd(System.Action onComplete)
		{
			if (machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
			{
				if (tierBetChangeDelayedAction != null)
				{
					tierBetChangeDelayedAction();
					tierBetChangeDelayedAction = null;
				}

				handleBetChange(true);
			}
			else
			{
				player.setBalanceTier(balanceTierComponent.getCurrentTier());
			}


			if (didTierUp)
			{
				didTierUp = false;
				GameObject tierUpScreenPrefab = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
				GameObject tierUpScreenObject = GameObject.Instantiate(tierUpScreenPrefab);
				BalanceTierUpScreen tierUpScreen = tierUpScreenObject.GetComponent<BalanceTierUpScreen>();
				updateTierButtonState();


				tierUpScreen.onCoinsCount += (coinsValue) =>
				{
					machineGUI.addToDisplayedBalance(coinsValue, 1.0f);
				};

				// The coins from the tier-up are added to the player only when the animation hands
				// them back, and onComplete waits for that moment.
				tierUpScreen.startAnimation(balanceTierComponent.getCurrentTier(), machineGUI.balanceTierComponentUI.popupButton.transform.position, (coinsToAddToPlayer) =>
				{
					player.addBalance(coinsToAddToPlayer);
					updateTierBetsGUI(true);

                    if (onComplete != null)
                    {
                        onComplete();
                    }
				});
			}
			else
			{
				updateTierBetsGUI();
				updateTierButtonState();
			}

			// Cleared last so a tier change raised during this update is not lost while it runs.
			shouldUpdateOnBalanceTierChange = false;
		}

		/// <summary>
		/// Both bet labels turn to the disabled color when the balance is below bet × lines,
		/// without the feature tax; a bet of 50 on 25 lines needs 1250. A missing font changer only
		/// logs a warning.
		/// </summary>
		private void updateBetColor()
		{
			ILabelFontChanger betLabelFontChanger = null;
			// Some GUIs expose a label object instead of a bet label, so the font changer is
			// looked up on whichever exists.
			if (machineGUI.betLabel == null)
			{
				if (machineGUI.betLabelObject != null)
				{
					betLabelFontChanger = (ILabelFontChanger)machineGUI.betLabelObject.GetComponent(typeof(ILabelFontChanger));
				}
			}
			else
			{
				betLabelFontChanger = (ILabelFontChanger)machineGUI.betLabel.GetComponent(typeof(ILabelFontChanger));
			}

			ILabelFontChanger totalBetLabelChanger;
			if (machineGUI.totalBetLabel == null)
			{
				totalBetLabelChanger = (ILabelFontChanger)machineGUI.totalBetLabelObject.GetComponent(typeof(ILabelFontChanger));
			}
			else
			{
				totalBetLabelChanger = (ILabelFontChanger)machineGUI.totalBetLabel.GetComponent(typeof(ILabelFontChanger));
			}

			if (betLabelFontChanger != null)
			{
				if (player.getBalance() < getBet() * getLines())
				{
					betLabelFontChanger.ChangeColorToDisabledBet();
				}
				else
				{
					betLabelFontChanger.RevertColorToEnabledBet();
				}
			}
			else
			{
				LogManager.sharedManager.LogWarnning("Bet label has no labelFontChanger component");
			}

			if (totalBetLabelChanger != null)
			{
				if (player.getBalance() < getBet() * getLines())
				{
					totalBetLabelChanger.ChangeColorToDisabledBet();
				}
				else
				{
					totalBetLabelChanger.RevertColorToEnabledBet();
				}
			}
			else
			{
				LogManager.sharedManager.LogWarnning("Total bet label has no labelFontChanger component");
			}
		}

		/// <summary>
		/// The view raises this when stopping becomes possible, which clears a stop request left
		/// over from the previous spin.
		/// </summary>
		private void onStopSpinAvailableToPerform()
		{
			isStopSpinPressed = false;
		}

		/// <summary>
		/// The score shown is captured at spin start and written to the GUI when the experience
		/// animation finishes; without the animation the GUI is updated at once. Minimized screen
		/// buttons are disabled until spinEnded enables them.
		/// </summary>
		private void spinStarted (ISpinResult spinResult)
		{
			setStickyWildEffects();
			player.increaseEventCounter();
	
			if (gainAnimation != null)
			{
				// Share of the level bar this spin's score fills, passed to the stars animation.
				float gainValue = (float)(spinResult.score / LevelComponent.getLevelUpNeededScore(player.getLevel()));
				long currentScore = player.getScore();
				
				
				gainAnimation.ShowExperienceGainAnimation(gainValue, () =>
				{
					machineGUI.setScore(currentScore, player.getLevel());
				});
			}
			else
			{
				machineGUI.setScore (player.getScore (), player.getLevel ());
			}
			
			MinimizedScreenManager.SharedManager.disableButtons();
		}

		/// <summary>
		/// After a server sync the GUI takes the synced level, balances and score, and the tier
		/// system is rebuilt from the new balance.
		/// </summary>
		private void OnSyncFromServer()
		{
			if(machineGUI != null)
			{
				machineGUI.setLevel(player.getLevel());
				machineGUI.setBalance(player.getBalance());
				machineGUI.setPremiumBalance(player.getPremiumBalance());
				machineGUI.setScore (player.getScore (), player.getLevel ());
			}

			if (balanceTierComponent != null)
			{
				balanceTierComponent.setupTierSystem(player.getBalance());
			}
		}

		

		/// <summary>
		/// The GUI comes from the scene, from machineGUIPrefab, or from the Menu prefab, in that
		/// order. The MachineSettings attached to this object is used only for its tag and GUI
		/// choice; the field is then replaced by a fresh copy instantiated from the settings prefab
		/// for that tag, which every later read uses.
		/// </summary>
		void Awake()
	    {
			machineSettings = GetComponent<MachineSettings>();

		    if (machineGUI == null)
		    {
		      
                if (machineGUIPrefab != null)
                {
                    machineGUI = GameObject.Instantiate(machineGUIPrefab).GetComponent<MachineGUI>();
                    machineGUI.transform.parent = this.transform;
                    
                }
		        
				else if (machineSettings.data.useMenuPrefab)
				{
					GameObject menuPrefab = ResourceManager.sharedManager.LoadPrefab("Menu", machineSettings.MACHINE_TAG);
					GameObject instantiatedPrefab = GameObject.Instantiate(menuPrefab);
					machineGUI = instantiatedPrefab.GetComponent<MachineGUI>();
					machineGUI.transform.parent = this.transform;
					// The Menu prefab's anchor is bound to the main camera so the GUI follows it.
					AnchoredCameraSetter cameraAnchor = instantiatedPrefab.GetComponent<AnchoredCameraSetter>();
					cameraAnchor.SetCamera(Camera.main);
				}
		    }

			GameObject machineSettingsPrefab = ResourceManager.sharedManager.LoadPrefab(MachineSettings.PREFAB_NAME, machineSettings.MACHINE_TAG);
			machineSettingsPrefab = GameObject.Instantiate(machineSettingsPrefab);
			machineSettings = machineSettingsPrefab.GetComponent<MachineSettings>();
			machineSettingsPrefab.transform.parent = this.transform;

			if (machineSettings.data.shouldDisableQuickSpin)
			{
				machineGUI.disableQuickSpin();
			}

            // Only a stage whose requirements ask for a positive balance counts as a high roller;
            // a missing entry leaves the flag false.
            StageRequirements stageReq = GameConfig.data.getStageRequirements(machineSettings.MACHINE_TAG);
            if (stageReq != null && stageReq.requiredBalance > 0)
            {
                isHighRoller = true;
            }

            
		}

		/// <summary>
		/// Instantiates the shared BalanceTierPrefab under this machine and keeps its
		/// IBalanceTierComponent; setPlayer calls this before Start.
		/// </summary>
		private void createBalanceTierComponent()
		{
			GameObject balanceTierPrefab = ResourceManager.sharedManager.LoadPrefab(BALANCE_TIER_PREFAB_NAME);
			GameObject balanceTierObject = GameObject.Instantiate(balanceTierPrefab);
			balanceTierObject.transform.parent = this.transform;

			balanceTierComponent = (IBalanceTierComponent)balanceTierObject.GetComponent(typeof(IBalanceTierComponent));
		}

		/// <summary>
		/// Builds the machine in order: jackpots and minimum bet, spin sound, machine data, stage
		/// data, spin service and view, the starting bet, event wiring, jackpot components, GUI
		/// values, initial symbols, side experiences, then promotions, inbox, gifts and the tier
		/// tutorial. Later steps read values set by earlier ones, such as minimumBetForMachine and
		/// currentBetIndex.
		/// </summary>
		void Start ()
		{
			if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot)
			{
				player.setInitialQuickHitJackpots(machineSettings);
			}
			player.loadQuickHitData(machineSettings.MACHINE_TAG);
			
			if (balanceTierComponent != null)
			{
				// Every balance change is forwarded to the tier component so it can raise
				// onTierChange.
				player.onBalanceChanged += () =>
				{
					balanceTierComponent.onplayerBalanceChange(player.getBalance());
				};

				balanceTierComponent.setupTierSystem(player.getBalance());
			}

            // With level-based calculations the machine's minimum bet comes from the player's
            // level; otherwise from the machine settings.
            if (GameConfig.data.useVegasCasinoLevelCalculations)
            {
                minimumBetForMachine = LevelComponent.getMinimumBetByLevel(player.getLevel());
            }
            else
            {
                minimumBetForMachine = machineSettings.MINIMUM_BET;
            }

            LogManager.sharedManager.Log("Machine Start");
            if (machineSettings.data.RandomSpinSounds.Count > 0)
            {
                var soundName = machineSettings.data.RandomSpinSounds[UnityEngine.Random.Range(0, machineSettings.data.RandomSpinSounds.Count)];

                SoundManager.sharedManager().LoadSpinSound(machineSettings.MACHINE_TAG, soundName);
            }
            else 
            {
                SoundManager.sharedManager().LoadSpinSound(machineSettings.MACHINE_TAG, "spin_sound");
            }
			
			machineData = new MachineData (machineSettings.MACHINE_TAG);
			// The first jackpot for this machine takes the player's stored jackpot when it is
			// larger than the configured initial value: initial 1,000,000 and stored 1,250,000
			// start at 1,250,000.
			if (!machineData.hasJackpotBeenSet () && machineSettings.JACKPOT_CONFIGURATION.hasJackpot) {
				if (player.hasJackpotSet () && machineSettings.JACKPOT_CONFIGURATION.initialJackpot < player.Jackpot) {
					machineData.Jackpot = player.Jackpot;
				}
				else  {
					machineData.Jackpot = machineSettings.JACKPOT_CONFIGURATION.initialJackpot;
				}	
			}

		    // Stage data is copied into the settings before handleStageData so later readers of
		    // the settings see it too.
		    machineSettings.data.instanceStageData.stageData = stageData;
            handleStageData(machineSettings.data.instanceStageData.stageData);
		
            if (machineSettings.MACHINE_TYPE == MachineType.CASCADE)
			{
				spinService = new CascadingSpinService(machineSettings, machineData);
			}
			else if (machineSettings.MACHINE_TYPE == MachineType.COMPOSITE)
			{
				spinService = new CompositeSpinService(machineSettings, machineData);
			}
			else 
			{
				spinService = new SpinService(machineSettings, machineData);
			}

            
            machineDimensions = machineSettings.MACHINE_TABLE_DIMENSIONS;
            if (machineSettings.data.machineType == MachineType.COMPOSITE)
            {
                machineView = CompositeMachineView.Create(machineSettings, this.transform);   
            }
            else 
            {
                machineView = MachineView.Create(machineSettings, this.transform);   
            }

			if (machineSettings.MACHINE_TYPE == MachineType.CLASSIC)
			{
				spinService.lineNumberScoreFactor = 25;
			}

            if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
            {
                spinService.premiumCoinScoreFactor = AppSettingsManager.Instance.LevelUpPremiumCoinFactor;
            }
		

			lineSystem = new LineSystem();
			spinService.setPlayer(player);

			// Gem accumulation from spins is wired only for coin machines with a tier component.
			if(balanceTierComponent != null && machineSettings.data.currencyType == CurrencyType.COINS)
			{
				spinService.initBalanceTierComponent();
				spinService.getBalanceTierComponent().onSpinServiceBalanceTierComponentChange += onSpinServiceBalanceTierChange;
			}

			// Premium machines resume from the last premium bet index, coin machines from the last
			// coin bet index.
			currentBetIndex = player.getLastBetIndex();
            if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
            {
                currentBetIndex = player.getLastPremiumBetIndex();
            }

			// Clamps the saved index on coin machines. Example: level minimum index 2, tier
			// minimum 3, tier maximum 6, saved index 9: the minimum becomes 3, 9 is above 6 and 6
			// > 3, so the bet becomes 6. With minimum 5 and maximum 4, a saved 8 falls back to 5.
			if (machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
			{
				//Check if bet is lower than minimumBetForMachine
				int minBetIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
				if (balanceTierComponent != null && machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
				{
					int tierMinIndex = balanceTierComponent.getTierMinBetIndex();
					if (minBetIndex <= tierMinIndex)
					{
						minBetIndex = tierMinIndex;
					}
				}

				if (currentBetIndex <= minBetIndex)
				{
					currentBetIndex = minBetIndex;
				}
				
				int maxBetIndex = LevelComponent.getMaxBetIndexForLevel(player.getLevel());
				// High rollers keep the level-based maximum even when a tier component exists.
				if (balanceTierComponent != null && !isHighRoller && machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
				{
					maxBetIndex = balanceTierComponent.getTierMaxBetIndex();			
				}

				if (currentBetIndex > maxBetIndex && maxBetIndex > minBetIndex)
            	{
            		currentBetIndex = maxBetIndex;
            	}
            	else if (minBetIndex >= maxBetIndex && currentBetIndex > minBetIndex)
            	{
            		currentBetIndex = minBetIndex;
            	}

			}
			isStopSpinEnabled = machineSettings.ENABLE_STOP_SPIN;
			// Each view and GUI subscription here has a matching removal in OnDisable.
			machineView.onDisplayResult += onSpinResultDisplay;		
			machineView.onWin += onWin;
			machineView.onSpinEnd += spinEnded;
			machineView.onSpinStart += spinStarted;
			machineView.onNextSpinRequest += onNextSpinRequest;
			machineView.onStopSpinAvailable += onStopSpinAvailableToPerform;
			
			machineView.onSpinAnimationEnd += spinAnimationEnded;
			
			machineView.onPauseSpot += onPauseSpot;

            // Quick spin is restored from the player's choice only when the machine allows quick
            // spin; otherwise e_spinSpeed keeps its default value.
            if (!machineSettings.data.shouldDisableQuickSpin)
            {
                SPIN_SPEED_SETTINGS spinSpeed = player.quickSpinSelected ? SPIN_SPEED_SETTINGS.QUICK : SPIN_SPEED_SETTINGS.DEFAULT;
                machineGUI.setInitialSpinSpeed(spinSpeed);
                e_spinSpeed = spinSpeed;
            }
			
			machineGUI.setMachineSettings(machineSettings);
			machineGUI.onBetDownPressed += betDownPressed;
			machineGUI.onBetUpPressed += betUpPressed;
			machineGUI.onLinesUpPressed += linesUpPressed;
			machineGUI.onLinesDownPressed += linesDownPressed;
			machineGUI.onLinesPressed += linesPressed;
			machineGUI.onMaxBetPressed += maxBetPressed;
			machineGUI.onSpinPressed += spinPressed;
			machineGUI.onSpinSpeedChanged += onSpinspeedChanged;
			machineGUI.onCollectPressed += collectPressed;
			machineGUI.onMoreGamesPressed += moreGamesPressed;
			machineGUI.onOpenStorePressed += pressCoinStore;
            machineGUI.onOpenPremiumStorePressed += OnOpenPremiumStore;
            machineGUI.OnFacebookConnectPressed += onFacebookConnectToggleClick;
			machineGUI.onSettingsPressed += openSettings;
			machineGUI.onFanPagePressed += openFanPage;
			machineGUI.onContactUsPressed += openContactUs;
			machineGUI.onPayTableButtonPressed += openPayTable;
			machineGUI.onGambleButtonPressed += openGambleScreen;
			machineGUI.onAutoSpin += onAutoSpin;
			machineGUI.onAutoSpinStopped += StopAutoSpin;
			machineGUI.onMoreCoinsPressed += openFreeCoinsPromotionScreen;
			machineGUI.enableTierComponent(balanceTierComponent != null);
			machineGUI.onBalanceTierClicked += onBalanceTierClick;

			if (GameConfig.data.HAS_TIER_SYSTEM)
			{
				machineGUI.setTierSystemCollectedPremiumAmount((long)player.getTierPremiumCurrencyAccumulated());
			}

			// Progressive jackpots take priority over quick-hit; with neither configured the
			// component stays null.
			if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)			
			{
				jackpotComponent = new ProgressiveJackpotMachineComponent();
			}
			else if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot)
			{
				jackpotComponent = new QuickHitJackpotMachineComponent(player, machineSettings);
			}
            else
            {
                jackpotComponent = null;
            }

			if (jackpotComponent != null)
			{
				jackpotComponent.jackpotMachineGUIObjet = machineGUI.getJackpotGUI();
				jackpotComponent.setJackpotGUI();
			}

			// Progressive amounts are seeded from their initial values only the first time for
			// this player and machine; later entries keep the stored, grown amounts.
			if(!player.hasProgressiveJackpotBeenSet(machineSettings) && machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
			{
                setProgressiveJackpots();
			}

			if(jackpotComponent != null)
			{
				jackpotComponent.setJackpots(getBet());
			}

			machineGUI.setBalanceImmediate(player.getBalance());
			machineGUI.setPremiumBalanceImmediate(player.getPremiumBalance());
			machineGUI.setScore(player.getScore(), player.getLevel());
			machineGUI.setLevel(player.getLevel());
			
			// Lines start at the maximum and can be lowered only when line control is enabled.
			f_isLineControlEnabled = machineSettings.ENABLE_LINE_CONTROL;
			m_nActiveLines = (int)machineSettings.NUMBER_OF_LINES;

            if (GameConfig.data.HAS_LOBBY)
            {
                machineGUI.setMoreGamesButtonText("BACK");
            }

			refreshGUILineInfo();
			updateLineButtonsState();
			refreshGUIBetInfo();
			updateBetButtonsState();

            // Initial symbols come from the spin service so the reels show a real grid before the
            // first spin, and side experiences receive the same grid as their starting state.
            ResultSet generatedResultSet = null;
			CompositeResultSet generatedCompositeResultSet = null;

            if (machineSettings.data.machineType == MachineType.COMPOSITE)
            {
				CompositeSpinService compositeSpinService = spinService as CompositeSpinService;
				generatedCompositeResultSet = compositeSpinService.getResultSet(machineSettings);
				compositeSpinService.addInitialSideExperienceData(generatedCompositeResultSet);
                machineView.handleInitialCompositeData(generatedCompositeResultSet);
                machineView.showCompositeSymbols(generatedCompositeResultSet);
                // The composite view follows the spin service's active-machine changes.
                compositeSpinService.onActiveMachinesChange += machineView.onActiveMachinesChange;
            }
            else 
            {
                MachineTableDimensions dims = machineSettings.MACHINE_TABLE_DIMENSIONS;
                generatedResultSet = spinService.getResultSet(dims.numOfColumns, dims.numOfRows);
				spinService.addInitialSideExperienceData(generatedResultSet);
                machineView.handleInitialData(generatedResultSet);
                machineView.showSymbols(generatedResultSet.actualSymbolsArray);
            }

            

			StickyWildSymbols = new Dictionary<Vector2, GameObject>();
			
			ShouldAutoRaiseBet = machineSettings.SHOULD_AUTO_RAISE_BET;
			
			ResourceManager.sharedManager.onLanguageChange += onLanguageChange;

			// Without a lobby the machine itself tracks the free collect bonus.
			if (!GameConfig.data.HAS_LOBBY)
			{
				AppEnvironment.instance.onCollectChange += collectChange;
			}
			AppEnvironment.instance.onCoinStoreCollectChange += onCoinStoreCollectChange;

			// Classic machines do not subscribe to network interstitials.
			if (machineSettings.MACHINE_TYPE != MachineType.CLASSIC)
			{
				AdManager.instance.onShowNetworkInterstital += onShowInterstital;
			}

			AdManager.instance.onShowPromotion += onShowPromotion;
			AdManager.instance.onSalePromoDisplay += onSalePromoDisplay;
			AppEnvironment.instance.subscribeToSpecialGift(onSpecialGift);
			AppEnvironment.instance.onSyncedFromServer += OnSyncFromServer;


			LoadingManager.sharedManager().setResourceRequestTag(machineSettings.MACHINE_TAG);

			SetupUnirate();

			dynamicNoMoreCoins = new DynamicNoMoreCoins();
			dynamicNoMoreCoins.pollServer(player);

			if (machineSettings.SpecialEffects.hasExperienceGainAnimation)
			{
				gainAnimation = new StarsExperienceGainAnimation(machineGUI.getSpinButtonPosition(), machineGUI.getLevelStarTransform(), machineSettings.MACHINE_TAG);
			}
			
			if (machineSettings.SpecialEffects.showLineWinAmount)
			{
				lineWinGainAnimation = new LineWinGainAnimator(machineGUI.getWinTextPosition(), machineSettings.MACHINE_TAG);
			}

			// The pack is a snapshot taken here; bet, bet index and spin flags in it do not follow
			// later changes.
			SideExperienceDisplayersManager.sideExperienceDisplayersDataPack data = new SideExperienceDisplayersManager.sideExperienceDisplayersDataPack();
			data.machine = this;
			data.background = this.Background;
			data.bet = getBet();
			data.currentBetIndex = currentBetIndex;
			data.isPlayerPerformAnySpin = isPlayerPerformAnySpin();
			data.isStopSpinEnabled = this.isStopSpinEnabled;
			data.machineGUI = machineGUI;
			data.onDisplayerAddScreenToLauncher = onDisplayerAddScreenToLauncher;
			data.player = player;
			data.stageData = stageData;

			sideExperienceManager.initialize(machineView, machineSettings, data);


			foreach (ISideExperienceDisplayer displayer in additionalSideExperiencesToAdd)
			{
				sideExperienceManager.addStageData(displayer);
			}

            if (generatedResultSet != null)
            {
			    sideExperienceManager.displayInitialState(generatedResultSet);
            }

            if (generatedCompositeResultSet != null)
            {
                sideExperienceManager.displayInitialState(generatedCompositeResultSet);
            }

			
            // Shows the progressive jackpot preview while the player's preview flag is false. The
            // bronze tier's minimum bet decides whether the preview or the locked screen appears;
            // 0 is used when no bronze tier is configured.
            if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots && !player.showMachinePreviewScreen)
            {
                //determine if you reach minimal bet which will unlock the screen
                int minBet = 0;
                foreach(ProgressiveJackpotParams param in machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots)
                {
                    if (param.jackpotType == eJackpotType.BRONZE)
                    {
                        minBet = param.minimumBet;
                        break;
                    }
                }

                int maxBet = LevelComponent.getMaxBetForLevel(player.getLevel());
                if (minBet <= maxBet)
                {
                    GameObject prefab = ResourceManager.sharedManager.LoadPrefab("ProgressiveJackpotsScreen", machineSettings.MACHINE_TAG);
                    GameObject newJackpotScreen = GameObject.Instantiate(prefab);
                    ProgressiveJackpotScreen jackpotPreviewScreen = newJackpotScreen.GetComponent<ProgressiveJackpotScreen>();
                    newJackpotScreen.transform.parent = this.transform;
	               
                    Symbol symbol = machineView.getReelSystem().InstantiateSymbol(machineSettings.MACHINE_TAG);
                    symbol.setSymbol((int)OddsData.SYMBOLS.JACKPOT, machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.JACKPOT), machineSettings.HEIGHT_CONFIGURATION);

                    // A bet chosen on the preview is applied only when its index is within the
                    // player's maximal index; otherwise the bet stays unchanged.
                    jackpotPreviewScreen.init(machineSettings, machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots, player, symbol, (int bet) =>
                    {
                        int minBetIndex = LevelComponent.getMinimumIndexbyAmount(bet);
                        if (minBetIndex <= getMaximalBetIndex())
                        {
                            currentBetIndex = minBetIndex;
                            handleBetChange();
                        }
					});
                }
                else
                {
                    GameObject prefab = ResourceManager.sharedManager.LoadPrefab("ProgressiveJackpotsLockedScreen", machineSettings.MACHINE_TAG);
                    GameObject newJackpotScreen = GameObject.Instantiate(prefab);
                    ProgressiveJackpotsLockScreen jackpotLockScreen = newJackpotScreen.GetComponent<ProgressiveJackpotsLockScreen>();
                    jackpotLockScreen.SetLevelToUnlock(LevelComponent.getLevelNeededForBet(minBet));
                }
            }

			// Ends the stage-transition ad state and asks for the machine-entry promotions, which
			// arrive through onShowPromotion.
			AdManager.instance.endTransition();
			AdManager.instance.showPromotion(AdManager.ENTER_MACHINE_SLIDER_PLACEMENT);
			AdManager.instance.showPromotion(AdManager.ENTER_MACHINE_PLACEMENT);

			LogManager.sharedManager.Log("Finished Machine Load");

			// The premium-coin explanation is queued once per player and the flag saved
			// immediately.
			if (machineSettings.data.currencyType.Equals(CurrencyType.PREMIUM_COINS) && !player.seenPremiumCoinsMachineIndication)
			{
				addPauseLauncher("premiumindicationprefab", (Screen screen)=>{});
				player.seenPremiumCoinsMachineIndication = true;
			}

            if (GameConfig.data.HAS_INBOX_SERVICE)
			{
				inboxService = InboxService.instance;
				inboxService.PollInbox(()=>{});
				
				inboxService.onBalanceAdd += InboxService_onBalanceAdd;
				inboxService.onMessageCountChange += InboxService_onMessageCountChange;
				inboxService.OnOpenStore += InboxService_OnOpenStore;
				inboxService.OnOpenPremiumStore += InboxService_OnOpenPremiumStore;
				inboxService.onSendGift += InboxService_OnSendGift;
				inboxService.onFreeSpinsGiftAdd += InboxService_onFreeSpinsGiftAdd;
				inboxService.onPurchase += InboxService_onPurchase;
				machineGUI.onInboxPressed += () => {
					OpenInbox(InboxServiceUser.INBOX_OPEN_CONTEXT.SETTINGS);
				};
				machineGUI.SetInboxCount(inboxService.messageCount);
			}

			// A user gift enters with its free spins and bet; the first gifted spin starts from a
			// coroutine, and spinEnded chains the rest.
			if (stageData != null && stageData.getStageDataType() == eStageDataType.USER_GIFT) {
				giftedFreeSpins = ((UserGift)stageData).freeSpins;
				currentBetIndex = LevelComponent.getMinimumIndexbyAmount (((UserGift)stageData).bet);
				refreshGUIBetInfo ();
				StartCoroutine (performFirstGiftSpin ());
			}

			// Calls the tier handler once by hand with shouldShowTierUp false:
			// wasTierSystemInitialized is still false, so the player's tier is stored and the tier
			// GUI refreshed, and canCalculateTierSystem starts true, so the bet clamp runs at
			// once.
			if(balanceTierComponent != null)
			{
				balanceTierComponent.onTierChange += onBalanceTierChange;

				balanceTierComponent.onTierChange(balanceTierComponent.getCurrentTier(), balanceTierComponent.getTierMinBetIndex(), balanceTierComponent.getTierMaxBetIndex(), false);

				if(!player.hasSeenTierSystemTutorial())
				{
					int minBetIndexTier = balanceTierComponent.getTierMinBetIndex();
					// For high rollers the tutorial's lower bet is the machine minimum when that
					// is above the tier minimum.
					if (isHighRoller && minBetIndexTier < LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine))
					{
						minBetIndexTier = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
					}
					int minBetForCurrentTier =getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[minBetIndexTier];
					int maxBetForCurrentTier =getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[getMaximalBetIndex()];

					BalanceTierSystemTutorialScreen tutorial = GameObject.Instantiate(ResourceManager.sharedManager.LoadPrefab("TierSystemTutorialScreen")).GetComponent<BalanceTierSystemTutorialScreen>();
					tutorial.setTutorialData(machineGUI.balanceTierComponentUI.tooltip, 
					                         machineGUI.balanceTierComponentUI.gameObject, 
					                         machineGUI.balanceLabelObject.transform.parent.gameObject,
					                         machineGUI.premiumBalanceLabelObject.transform.parent.gameObject,
					                         balanceTierComponent.getCurrentTier(),
					                         minBetForCurrentTier,
					                         maxBetForCurrentTier);

					// Closing the tutorial marks it seen, grants the first-time tier bonus to the
					// accumulated gems, reports it, then opens the tier popup by simulating its
					// button.
					tutorial.onScreenClosing += () =>
					{
						tutorial.gameObject.GetComponent<Screen>().Close();
						player.setSeenTierSystemTutorial();

						machineGUI.addTierSystemAccumulated((long)AppSettingsManager.Instance.TierFirstTimeBonus);
						player.setTierPremiumCurrencyAccumulated(player.getTierPremiumCurrencyAccumulated() + AppSettingsManager.Instance.TierFirstTimeBonus);
						AnalyticsManager.sharedManager().reportEventWithStandardParameters("TIER_TUTORIAL_GIFT_ADDED", new Dictionary<string, string> {
							{"tier_premium_added_balance", AppSettingsManager.Instance.TierFirstTimeBonus.ToString() }
						});

						machineGUI.balanceTierComponentUI.popupButton.SimulateClick();
					};
				}
			}
		}

		/// <summary>
		/// Waits one frame, shows the gifted spin count and starts the first spin.
		/// </summary>
		IEnumerator performFirstGiftSpin()
		{
			yield return null;
			machineGUI.addedFreeSpinsAnimation (giftedFreeSpins, true);
			machineGUI.setFreeSpins (giftedFreeSpins, true);
			spin ();
		}
		
		/// <summary>
		/// Sends a gift to the listed recipients; success shows a confirmation screen and failure
		/// shows an alert.
		/// </summary>
		private void InboxService_OnSendGift(List<string> recipientsIds, FBGiftsService.GIFT_TYPE giftType)
		{
			FBGiftsService.instance.SendGift(recipientsIds, giftType, (FBGiftsService.GIFT_TYPE type) =>
	       		{
		            GameObject giftSuccessPrefab = ResourceManager.sharedManager.LoadPrefab("FBGiftSentSuccessFullyScreen", machineSettings.MACHINE_TAG);
		            GameObject giftSuccessObject = GameObject.Instantiate(giftSuccessPrefab);
		            FBGiftSentSuccessFullyScreen giftSuccessScreen = giftSuccessObject.GetComponent<FBGiftSentSuccessFullyScreen>();
		            giftSuccessScreen.Setup(type);
		        },
		        () => 
		        {
					DialogManager.sharedManager().displayAlert("Gift Service Error", "Could not complete your action, please check your internet connection", "OK", string.Empty);
		        },
		        ()=>{});
		}

		private void InboxService_onPurchase(CoinPackData data, string receipt, string saleid, Vector3 shootAnimationStartPosition)
		{
			onPurchase(data);
		}

		/// <summary>
		/// Gifted free spins are played from the first stage, so the gift is stored as pending
		/// stage data for it and the machine is left, unless the player declines because of
		/// progress loss.
		/// </summary>
		private void InboxService_onFreeSpinsGiftAdd(int numberOfFreeSpins, int bet, List<string> stages)
		{

			UserGift userMessage = new UserGift();
			userMessage.freeSpins = numberOfFreeSpins;
			userMessage.bet = bet;
			userMessage.stages = new List<string>(stages);
			OnExitStage ((bool shouldExitStage) => {
				if (shouldExitStage) {
					AppEnvironment.instance.setPendingStageData(GameConfig.data.FIRST_STAGE, userMessage);
					ExitStage ();
				}
			});
		}

		private void InboxService_OnOpenStore()
		{
			tryOpenCoinStore(StoreCurrencyType.COINS);
		}

		private void InboxService_OnOpenPremiumStore()
		{
			tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
		}

		private void InboxService_onMessageCountChange (int inboxCount)
		{
			machineGUI.SetInboxCount(inboxCount);
		}

		/// <summary>
		/// True unless both score and level are still at their initial values.
		/// </summary>
		private bool isPlayerPerformAnySpin()
		{
			return !(player.getScore () == GameData.INITIAL_SCORE && player.getLevel () == GameData.INITIAL_LEVEL);
		}

		/// <summary>
		/// The inbox screen is parented with worldPositionStays false, so it keeps its prefab-local
		/// transform under the machine.
		/// </summary>
		private void OpenInbox (InboxServiceUser.INBOX_OPEN_CONTEXT context)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("Inbox", machineSettings.MACHINE_TAG);
			GameObject instance = GameObject.Instantiate(prefab);
			instance.transform.SetParent(this.transform, false);
			InboxServiceUser messageServiceUser = instance.GetComponent<InboxServiceUser>();
			messageServiceUser.Setup(inboxService, context);
		}

		/// <summary>
		/// The coin animation and the balance update start together; the label shows the new
		/// balance immediately.
		/// </summary>
		private void InboxService_onBalanceAdd (long balanceAddition, Vector3 startPosition)
		{
			Tools.ShootCoinsAt(startPosition, machineGUI.getBalanceLabelPosition(), 2.0f, 20, this);
				
			player.addBalance(balanceAddition);
			machineGUI.setBalance(player.getBalance());
		}

		/// <summary>
		/// Side experiences and challenges queue their screens here, so they share the order of the
		/// pause-launcher queue.
		/// </summary>
		private void onDisplayerAddScreenToLauncher(GameObject prefab, Action<Screen> action)
		{
			addPauseLauncherWithPrefab(prefab, action);
		}

		/// <summary>
		/// A retrigger during running free spins is handled in place with a short counter animation
		/// and no full screen; otherwise the full scatter screen adds the spins when it closes.
		/// Both paths continue the view.
		/// </summary>
		private IEnumerator showWinScatter(IWin win)
		{
			int freeSpins = 0;
			if(machineSettings.data.scatterConfiguration.hasRetrigger)
			{
				// A retrigger is when free spins remain besides the ones just won, or the
				// free-spin counter is still on screen.
				if(spinService.getCurrentFreeSpins() - win.getWinAmount() > 0 || machineGUI.IsfreeSpinsContainerActive())
				{
					if (machineSettings.data.scatterConfiguration.freeSpinsRetrigger > 0)
					{
						// With a fixed retrigger amount the spins just won are removed and the
						// fixed amount added: winning 10 with a retrigger of 5 gives a net gain of
						// 5.
						spinService.decreaseFreeSpinsFromSpinResult((int)((ScatterWin)win).getWinAmount());

						machineGUI.addedFreeSpinsAnimation(machineSettings.data.scatterConfiguration.freeSpinsRetrigger);

						ISpinResult spinResultWithSpins = spinService.addFreeSpinsToSpinResult(machineSettings.data.scatterConfiguration.freeSpinsRetrigger);

						machineView.changeSpinResult(spinResultWithSpins);
						freeSpins = machineSettings.data.scatterConfiguration.freeSpinsRetrigger;
					}
					else
					{
                        machineGUI.addedFreeSpinsAnimation((int)win.getWinAmount(), false);
						freeSpins = (int) win.getWinAmount();
					}

					// For half a second the counter shows one more than the service's count, then
					// the real count, unless a side-experience follow-up spin is pending.
					machineGUI.setFreeSpins((int)spinService.getCurrentFreeSpins() + 1, false);

					Dictionary<string, string> parameters = new Dictionary<string, string>
					{
						{"free_spins", freeSpins.ToString()},
					};
					AnalyticsManager.sharedManager().reportEventWithStandardParameters("SCATTER", parameters);
					yield return new WaitForSeconds(0.5f);

                    if (spinService.hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN)
                    {
                        machineGUI.setFreeSpins((int)spinService.getCurrentFreeSpins(), false);
                    }

					machineView.Continue();
					yield break;

				}

			}

			if (machineSettings.data.useScenesInsteadOfScreens) {
				AsyncOperation scatterWinOperation = Application.LoadLevelAdditiveAsync (machineSettings.data.scatterConfiguration.scatterSceneName);
				yield return scatterWinOperation;
			}

			// The screen's close callback applies the scatter's decrease and its additional free
			// spins to the spin result, then switches the background and continues the view.
			ScatterWinScreenFactory.Create (machineSettings, win, gameObject, () => {
				
				spinService.decreaseFreeSpinsFromSpinResult(((ScatterWin)win).DecreaseFreeSpins);
				ISpinResult spinResult = spinService.addFreeSpinsToSpinResult(((ScatterWin)win).AdditionalFreeSpins);
				machineView.changeSpinResult (spinResult);

				// Net free spins reported: a scatter worth 15 with a decrease of 5 reports 10.
				freeSpins = (int)((ScatterWin)win).getWinAmount() - ((ScatterWin)win).DecreaseFreeSpins;

				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{"free_spins", freeSpins.ToString()},
				};
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("SCATTER", parameters);
				
				machineGUI.setFreeSpins((int)spinService.getCurrentFreeSpins(), false);
				IBackgroundChanger backgroundChanger = getIBackgroundChanger ();
				if (backgroundChanger != null) {
					backgroundChanger.ChangeBackground ();
				}

                machineView.Continue();
            }, isAutoSpinOn); 
		}

		/// <summary>
		/// Only simple machines with sticky wilds enabled take part. While the spin service keeps
		/// wilds sticking, each wild position without an overlay gets one; when sticking ends every
		/// overlay is destroyed and the dictionary cleared.
		/// </summary>
		private void setStickyWildEffects ()
		{
			
			bool hasLoadedStickySound = false;
			if (machineSettings.MACHINE_TYPE == MachineType.SIMPLE && 
                machineSettings.ENABLE_STICKY_WILDS && 
                StickyWildSymbols != null)
            {
                SpinService spinServiceSimple = spinService as SpinService;
				List<Reel> reelsWild = machineView.getReelSystem().reelsList;
				List<string> spriteNamesWild = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);

				if(spinServiceSimple.stickWilds) 
				{
					for(int i=0;i<reelsWild.Count;i++)
					{
						for(int k=0;k<reelsWild[i].symbolList.Count;k++)
						{
							// A position that already has an overlay is skipped, so each reel
							// position gets at most one overlay.
							if(StickyWildSymbols.ContainsKey(new Vector2(i,k)))
							 
							{
								continue;
							}
							if(reelsWild[i].symbolList[k].symbolIndex==(int)OddsData.SYMBOLS.WILD) 
                           {
                                AudioClip stickySound = null;
								// The sticky sound is loaded at most once per call.
								if(!hasLoadedStickySound)
								{
									stickySound = ResourceManager.sharedManager.LoadSound("sticky_wild_sound", machineSettings.MACHINE_TAG);
									hasLoadedStickySound = true;
								}
									
								Symbol symbol = machineView.getReelSystem().InstantiateSymbol(machineSettings.MACHINE_TAG);
								GameObject symbolObj = symbol.gameObject;
								// The overlay sits one unit toward the camera so it covers the
								// reel symbol beneath it.
								symbolObj.transform.position = reelsWild[i].symbolList[k].transform.position + new Vector3(0f,0f,-1);

								symbol.setSymbol((int)OddsData.SYMBOLS.WILD, spriteNamesWild, machineSettings.HEIGHT_CONFIGURATION);
								SymbolAnimator.StickyWildSpinEffect(symbolObj);
								SymbolAnimator.AddStickyWildLightEffect(symbolObj, machineSettings.MACHINE_TAG);
								StickyWildSymbols.Add (new Vector2(i,k), symbolObj);
								SoundManager.sharedManager().playEffectFromClip(stickySound);
							}
						}
					}
					// Every overlay, old and new, replays the spin effect on each refresh.
					foreach (GameObject symbolObj in StickyWildSymbols.Values)
						SymbolAnimator.StickyWildSpinEffect(symbolObj);
				}else 
				{
					foreach (GameObject symbolObj in StickyWildSymbols.Values)
					{
						machineView.getReelSystem().DestroySymbol(symbolObj);
					}
					StickyWildSymbols.Clear();
				}
			}
		}

		/// <summary>
		/// Small sacks use the flying-sack prefab and big ones the diamond-sack prefab. Without a
		/// prefab the error is logged and the keyed pause released at once, so the machine does not
		/// stay paused.
		/// </summary>
		private void showFlyingSack (long winAmount, SackWinType sackType)
		{
			
			GameObject sackPrefab = null;
			
			if (sackType == SackWinType.SMALL) {
				sackPrefab = ResourceManager.sharedManager.LoadPrefab ("flyingSackScreen", machineSettings.MACHINE_TAG);
			}
			else if (sackType == SackWinType.BIG) {
				sackPrefab = ResourceManager.sharedManager.LoadPrefab ("diamondSackScreen", machineSettings.MACHINE_TAG);
			}
			if (sackPrefab == null) {
				LogManager.sharedManager.LogError ("Could not show flying sack");
				machineView.Continue(FLYING_SACK_PAUSE_KEY);
				return;
			}
			GameObject sackObject = GameObject.Instantiate (sackPrefab);
			IFlyingSackScreen flyingSack = (IFlyingSackScreen)sackObject.GetComponent (typeof(IFlyingSackScreen));
			flyingSack.setOnClosedAction(onFlyingSackEnd);
			// The sack gets the win and the current bet × lines.
			flyingSack.setInitialCoinAmount (winAmount, getBet () * getLines());
			flyingSack.informAboutCoinTargetPosition (machineGUI.getWinTextPosition ());
			flyingSack.StartMoving ();
		}
		
		/// <summary>
		/// The sack outcome is merged into the spin result first so the view and a challenge see
		/// the final result; the challenge is told only when the sack was caught. The amount is
		/// added to the win total whether caught or not.
		/// </summary>
		private void onFlyingSackEnd (long flyingSackWinAmount, bool didCatch)
		{
			ISpinResult finalSpinResult = spinService.addFlyingSackToSpinResult (didCatch, flyingSackWinAmount);
			machineView.changeSpinResult (finalSpinResult);
			ChallengeDisplayer challenge = GetComponent<ChallengeDisplayer>();
			if (didCatch && challenge != null)
			{
				challenge.DisplaySideExperienceOnFlyingSackEnd(finalSpinResult);
			}
			
			currentWinAmount += flyingSackWinAmount;
			machineGUI.setWinAmount (currentWinAmount, getTotalBetWithFeatureTax());
			machineView.Continue (FLYING_SACK_PAUSE_KEY);
		}		

		/// <summary>
		/// The bonus win reaches the win total and the view continues only when the player closes
		/// this screen.
		/// </summary>
		private void showBonusWin (long bonusWinAmount)
		{
			WinBonusScreen winBonus = WinBonusScreen.Create(machineSettings.MACHINE_TAG, gameObject);
			winBonus.BonusWin = bonusWinAmount;
			winBonus.onClosePressed += delegate
			{
				currentWinAmount += bonusWinAmount;
				machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
				machineView.Continue();
				UniRate.Instance.LogEvent(true, eRateUsEvents.BONUS_WIN);
			};
		}

        /// <summary>
        /// With scenes configured, the matching big, mega or ultra scene is loaded and awaited
        /// before the screen. The view continues when the screen's Show callback runs; the
        /// promotion for the win tier is requested right after showing.
        /// </summary>
        private IEnumerator showBigWin(long winAmount, BIG_WIN_TYPE bigWinType)
        {
            if (machineSettings.data.useScenesInsteadOfScreens)
            {
                AsyncOperation winOperation = null;
                switch (bigWinType)
                {
                    case BIG_WIN_TYPE.BIG_WIN:
                        winOperation = Application.LoadLevelAdditiveAsync("SceneWinBig");
                        break;
                    case BIG_WIN_TYPE.MEGA_WIN:
                        winOperation = Application.LoadLevelAdditiveAsync("SceneWinMega");
                        break;
                    case BIG_WIN_TYPE.ULTRA_WIN:
                        winOperation = Application.LoadLevelAdditiveAsync("SceneWinUltra");
                        break;
                }

                yield return winOperation;
            }

			IBigWinScreen winBigScreen = BigWinScreenFactory.Create(machineSettings, bigWinType, winAmount, gameObject, getTotalBetWithFeatureTax(), isAutoSpinOn);

            winBigScreen.Show(() =>
            {
                machineView.Continue();
                UniRate.Instance.LogEvent(true, eRateUsEvents.BIG_WIN);
            });

            switch (bigWinType)
            {
                case BIG_WIN_TYPE.BIG_WIN:
                    AdManager.instance.showPromotion(AdManager.BIG_WIN_PLACEMENT);
                    break;
                case BIG_WIN_TYPE.MEGA_WIN:
                    AdManager.instance.showPromotion(AdManager.MEGA_WIN_PLACEMENT);
                    break;
                case BIG_WIN_TYPE.ULTRA_WIN:
                    AdManager.instance.showPromotion(AdManager.ULTRA_WIN_PLACEMENT);
                    break;
            }	
        }

		/// <summary>
		/// The settings screen's more-coins button opens the free-coins promotion screen.
		/// </summary>
		private void openSettings ()
		{
			ISettingsScreen settingsScreen = SettingsScreen.Create (machineSettings.MACHINE_TAG, player.getDeviceId (), gameObject, player, true);
			settingsScreen.onMoreCoins += openFreeCoinsPromotionScreen;
			AnalyticsManager.sharedManager().reportEvent("Opened Settings", null);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("SETTINGS_OPENED");
		}
		
		/// <summary>
		/// The query is built by concatenation as ?device_id=&lt;device id&gt;&amp;app_id=&lt;app
		/// id&gt;, with no escaping of either value.
		/// </summary>
		private void openFanPage ()
		{
			string url = LANVIREL_URL_ADDRESS;
			url += "?";
			url += "device_id=" + player.getDeviceId();
			url += "&";
			url += "app_id=" + GameConfig.data.APP_ID;
			Tools.openUrl (url);
		}
		
		private void openContactUs ()
		{
			openContactUs (eContactUsContext.SETTING_SCREEN);	
		}
		
		/// <summary>
		/// The context tells the contact form where it was opened from; the default is the settings
		/// screen.
		/// </summary>
		private void openContactUs (eContactUsContext Context = eContactUsContext.SETTING_SCREEN)
		{
			addPauseLauncher ("ContactUs", (Screen contactObject) => {
				ContactUsScreen contactScreen = contactObject.GetComponent<ContactUsScreen> ();
				contactScreen.resourceTag = machineSettings.MACHINE_TAG;
				contactScreen.setSupportFormData (player);
				contactScreen.context = Context;
				AnalyticsManager.sharedManager().reportEvent("Opened Contact Us", null);
			});
		}

		public void onFreeCoinsVideoPromotionSeen(int reward)
		{
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
			player.addBalance(reward);
			machineGUI.setBalance(player.getBalance());
		}
		
		/// <summary>
		/// The more-coins screen gets the collect amount for the player's level, the Facebook
		/// reward and zero for the VIP reward; a finished Facebook connect there grants coins
		/// through onFacebookConnectFBPromotionScreen.
		/// </summary>
		private void openFreeCoinsPromotionScreen ()
		{
			int collectAmount = AppEnvironment.instance.getCollectAmountForLevel(player.getLevel());
			int fbReward = GameConfig.data.getFBConnectRewardForPlayer(player);
			int vip5Reward = 0;
			MoreCoinsScreen.Create(machineSettings.MACHINE_TAG, player, collectAmount, fbReward, vip5Reward, onFreeCoinsVideoPromotionSeen, (long coins, long premiumCoins) => {
				onFacebookConnectFBPromotionScreen(coins, premiumCoins, "Free Coins Promotion");
			});

			AnalyticsManager.sharedManager().reportEvent("Opened Free Coins Promotion Screen", null);
		}
		
		/// <summary>
		/// The pay table borrows the sprite collection of the first symbol on the first reel and
		/// the spin service's pay values.
		/// </summary>
		private void openPayTable ()
		{
			GameObject infoPrefab = ResourceManager.sharedManager.LoadPrefab ("InfoScreen", machineSettings.MACHINE_TAG);
			GameObject infoObject = GameObject.Instantiate (infoPrefab);
			IInfoScreen infoScreen = (IInfoScreen)infoObject.GetComponent (typeof(IInfoScreen));

			if (infoScreen != null) {
				infoScreen.setSymbolSprites (machineView.getReelSystem ().reelsList [0].symbolList [0].sprite.Collection);
				infoScreen.setPayValues (spinService.getPayTable);
			}

			AnalyticsManager.sharedManager().reportEvent("Info Pressed", null);
		}
		
		/// <summary>
		/// The view is paused and the win-line display stopped before the gamble screen is queued;
		/// onGambleEnd continues the view.
		/// </summary>
		private void openGambleScreen()
		{
			machineView.Pause();
			machineView.StopWinCoroutine();
			addPauseLauncher("GambleScreen", (Screen screen) => {
				GameObject gambleScreenObject = screen.gameObject;
				IGambleScreen gambleScreen = (IGambleScreen)gambleScreenObject.GetComponent(typeof(IGambleScreen));

				if (gambleScreen != null)
				{
					gambleScreen.Show(spinService.LastWinAmount, machineSettings.CONSTANT_GAMBLE_PAYOUT);
					gambleScreen.onGamble += gamble;
					gambleScreen.onScreenClose += onGambleEnd;
				}

				AnalyticsManager.sharedManager().reportEvent("GAMBLE_PRESSED", Reporter.makeStandardReport(player));
			});
		}
		
		/// <summary>
		/// Tier recalculation is held back until onGambleEnd so a gamble's balance changes cannot
		/// move the bet while the screen is open.
		/// </summary>
		private IGambleResult gamble(float odds, long bet)
		{
			canCalculateTierSystem = false;
			return spinService.gamble(odds, bet);
		}

		/// <summary>
		/// A result with a zero bet leaves the win total unchanged; any other result replaces the
		/// win total with the gamble outcome. A tier update postponed during the gamble runs here,
		/// without a follow-up action.
		/// </summary>
		private void onGambleEnd(IGambleResult result)
		{
			if (machineView.isPaused())
			{
				machineView.Continue();
			}

			if (result.bet != 0)
			{
				currentWinAmount = result.winAmount;
				machineGUI.setWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
				machineGUI.setBalance(player.getBalance());
			}

			canCalculateTierSystem = true;
			if (shouldUpdateOnBalanceTierChange)
			{
				runTierSystemUpdateOnSpinEnd(null);
			}
		}

		/// <summary>
		/// On a premium machine the very first spin shows a confirmation instead of spinning, and
		/// the spin runs only if the player accepts.
		/// </summary>
		private void spinPressed(SPIN_SPEED_SETTINGS speed)
		{
			e_spinSpeed = speed;
			if(shouldPromptPremiumCoinSpin())
			{
				promptSpinPremiumCoinsFirstTime();
			} 
			else 
			{
				spin();
			}
		}

		private void onSpinspeedChanged(SPIN_SPEED_SETTINGS newSpeed)
		{
			player.quickSpinSelected = newSpeed == SPIN_SPEED_SETTINGS.QUICK;
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("SPIN_SPEED_CHANGED",  new Dictionary<string, string>
			{
				{"spinSpeedSettings", newSpeed.ToString()}
			});
			e_spinSpeed = newSpeed;
		}

		/// <summary>
		/// Premium machines go to the last premium bet for the current premium balance; coin
		/// machines go to the last bet in the list, or to the tier maximum when a tier component
		/// exists and the machine is not a high roller.
		/// </summary>
		private void raiseBetToMaximum()
		{
            if (machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS)
            {
                currentBetIndex = machineSettings.GetPossiblePremiumBets(player.getPremiumBalance()).Count - 1;
            }
            else
            {
                int maxIndex = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine).Count - 1;
                if (balanceTierComponent != null && !isHighRoller)
                {
                    maxIndex = balanceTierComponent.getTierMaxBetIndex();
                }

                currentBetIndex = maxIndex;
            }
		}

		/// <summary>
		/// Raises the index by one up to the same ceiling as raiseBetToMaximum and stops there.
		/// </summary>
		public void raiseBet()
		{
			if(machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS)
            {
                if (currentBetIndex < machineSettings.GetPossiblePremiumBets(player.getPremiumBalance()).Count - 1)
                {
                    currentBetIndex++;
                }
            }
            else
            {
                int maxIndex = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine).Count - 1;
                if (balanceTierComponent != null && !isHighRoller)
                {
                    maxIndex = balanceTierComponent.getTierMaxBetIndex();
                }

                if (currentBetIndex < maxIndex)
                {
                    currentBetIndex++;
                }
            }
		}
		
		/// <summary>
		/// Only stops at index 0; the machine and tier minimum are kept by disabling the bet-down
		/// button in updateBetButtonsState.
		/// </summary>
		public void lowerBet()
		{
			if (currentBetIndex > 0)
			{
				currentBetIndex--;
			}
		}
		
		/// <summary>
		/// Falls back to 1 when no bet can be looked up, such as a negative index or a premium
		/// index past the premium list. On coin machines an index past the list returns the last
		/// bet: with 5 bets, index 7 returns the bet at index 4.
		/// </summary>
		public long getBet()
		{
			if (machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS)
            {
                if (currentBetIndex >= 0 && currentBetIndex < machineSettings.GetPossiblePremiumBets(player.getPremiumBalance()).Count)
                {
                    long bet = machineSettings.GetPossiblePremiumBets(player.getPremiumBalance())[currentBetIndex];
                    return bet;
                }
            }
            else
            {
                // With a tier component, an index within the tier maximum, or any non-negative
                // index on a high-roller machine, is read straight from the bet list.
                if (balanceTierComponent != null && currentBetIndex >= 0)
                {
                    if (currentBetIndex <= balanceTierComponent.getTierMaxBetIndex() || isHighRoller)
                    {
                        if (machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
                        {
                            long tierBet = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[currentBetIndex];
                            return tierBet;
                        }
                    }
                }

                if (currentBetIndex >= 0 && currentBetIndex < getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine).Count)
                {
                    long bet = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[currentBetIndex];
                    return bet;
                }
                else if (currentBetIndex >= 0 && currentBetIndex >= getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine).Count)
                {
                    long bet = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine).Count - 1];
                    return bet;
                }
            }
           

			return 1;
		}
		/// <summary>
		/// With a tier component a fixed large value is passed where the player's level goes, so
		/// the bet list does not depend on the level the player has reached; without one the
		/// player's level is passed.
		/// </summary>
		List<int> getPossibleBetsForMachine(int level, int minBetForMachine)
		{
			if (balanceTierComponent != null)
			{
				return machineSettings.GetPossibleBets(999999999, minBetForMachine);
			}
			else
			{
				return machineSettings.GetPossibleBets(player.getLevel(), minBetForMachine);
			}
		}

		/// <summary>
		/// Line control off means all configured lines are played.
		/// </summary>
		public int getLines()
		{
			if (f_isLineControlEnabled)
			{
				return m_nActiveLines;
			}
			
			return (int)machineSettings.NUMBER_OF_LINES;
		}

		
		private bool isReelsStartedMoving()
		{
			return machineView.IsSpinAnimationInProgress();
		}
		
		/// <summary>
		/// Ignored once the reels have stopped moving. Disables the spin button so the stop cannot
		/// be repeated, then stops every column or the single chosen reel.
		/// </summary>
		private void StopSpin(eReel reel)
		{
			if(!isReelsStartedMoving())
			{
				return;
			}
			
			LogManager.sharedManager.Log("Spin stopped");
			machineGUI.DisableSpinButton();			
			this.isStopSpinPressed = true;
			if (reel == eReel.All)
			{
				for (int col = 0;col < machineDimensions.numOfColumns; col++)
				{
					machineView.StopReelMovement(col);
				}
			}
			else
			{
				machineView.StopReelMovement((int)reel);
			}
		}

		/// <summary>
		/// Ok to spin - returns true if its ok to spin (should not wait animation end)
		/// </summary>
		/// <returns></returns>
		private bool IsOKToSpin()
		{
			return machineView.IsDisplayingLineResults();
		}

		/// <summary>
		/// Decides what a spin press means. With stop enabled: a press after a stop is ignored
		/// until line results show; during auto spin it ends auto spin; during a manual spin it
		/// stops all reels; otherwise a new spin starts. With stop disabled a manual spin ignores
		/// presses and an auto spin ends.
		/// </summary>
		private void spin()
		{
			machineGUI.DisableGambleButton();

			if (isStopSpinEnabled)
			{
				if (isDuringSpin & isStopSpinPressed && !IsOKToSpin())
				{
					return;
				}

				if (isDuringSpin && !isStopSpinPressed && isAutoSpinOn)
				{
					isStopSpinPressed = true;
					StopAutoSpin();
					if (isStopSpinEnabled && machineView.IsSpinAnimationInProgress()) 
					{
						machineGUI.DisableSpinButton();
					}
				}
				else if (isStopSpinEnabled && isDuringSpin && !isStopSpinPressed && !isAutoSpinOn)
				{		
					// keep the user from accidental second touch						
					if (machineSettings.MACHINE_TYPE != MachineType.CASCADE)
					{
						AnalyticsManager.sharedManager().reportEventWithStandardParameters("MANUAL_STOP_SPIN");
					}
					StopSpin (eReel.All);
				} else if (!isDuringSpin)
				{
					performSpin();
					
				}

			}
			else
			{
				if (isDuringSpin && !isAutoSpinOn)
				{
					return;
				}
				else if (isDuringSpin && isAutoSpinOn)
				{
					isStopSpinPressed = true;
					StopAutoSpin();
				}
				else
				{
					performSpin ();
				}
				
			}

			
		}
		
		/// <summary>
		/// Charges and starts one spin, or opens the no-more-coins flow when the player cannot pay.
		/// Gifted spins skip both the affordability check and the balance deduction.
		/// </summary>
		private void performSpin()
		{
			machineGUI.onPerformSpin();
			setStickyWildEffects();

            if (machineSettings.HAS_SPIN_START_SOUND)
            {
                SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("spin_start_sound", machineSettings.MACHINE_TAG), null);
            }

			long bet = getBet();
			bool canBet = false;

			bool isGiftedSpin = false;
			if (giftedFreeSpins > 0) {
				isGiftedSpin = true;
				giftedFreeSpins--;
			}

			// Total bet includes the feature tax: a bet of 100 on 20 lines with a tax of 0.1 is
			// 2000 + 200 = 2200.
			long totalBet = (long)(bet * getLines() + bet*getLines()*machineSettings.FEATURE_TAX_PERCENTAGE);

			
			if(!isGiftedSpin) {

				// Premium machines check the bet alone against the premium balance, not bet ×
				// lines.
				if(machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS ){
					canBet = player.canPremiumBet(bet);
				}
				else if(machineSettings.data.currencyType == CurrencyType.COINS ){
					canBet = player.canBet(totalBet);
           
				}
				
			}
			if (canBet || isGiftedSpin)
			{
				isStopSpinPressed = false;
				
				if (isStopSpinEnabled  )
				{
					if (!isAutoSpinOn)
					{
						if (machineSettings.MACHINE_TYPE == MachineType.SIMPLE || 
							machineSettings.MACHINE_TYPE == MachineType.CLASSIC || 
							machineSettings.MACHINE_TYPE == MachineType.COMPOSITE)
						{
							machineGUI.spinButton.SetButtonText("STOP");
						}
					}
				}
				
				// The balance label shows the deducted amount before the spin service deducts it,
				// so the player sees the cost at once.
				if(!isGiftedSpin)
				{
					if(machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS ){
						machineGUI.setPremiumBalance (player.getPremiumBalance() - bet);
					}
					else {
						machineGUI.setBalance (player.getBalance() - totalBet);
              
					}
				}
                
				SpinOptions spinOptions = new SpinOptions();
				spinOptions.removeTotalBetFromBalance = !isGiftedSpin;
				
                // Held false until spinEnded so tier changes from the spin's balance updates are
                // postponed.
                canCalculateTierSystem = false;
				ISpinResult spinResult = spinService.spin(bet, getLines(), spinOptions);
				if (jackpotComponent != null) {
					jackpotComponent.updateOnSpin (bet);
				}
				
				currentWinAmount = 0;

				if (lineWinGainAnimation != null)
				{
					lineWinGainAnimation.Reset();
				}

				// A reset still pending from the last spin is cancelled and applied now, so the
				// label does not reset a second later on top of this spin's wins.
				if (_resetWinAmountCoroutine != null)
				{
					StopCoroutine(_resetWinAmountCoroutine);
					machineGUI.resetWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
				}

				_resetWinAmountCoroutine = StartCoroutine(ResetWinAmountCoroutine());

				if (machineSettings.data.jackpotConfiguration.hasQuickHitJackpot)
				{
					machineGUI.shouldEnableQuickHitTooltips(false);
				}
				
				machineGUI.setButtonsToInSpinState(true, machineSettings.MACHINE_TYPE, machineSettings.ENABLE_STOP_SPIN);
				isDuringSpin = true;
				
				// Auto spin uses the auto-spin display behaviour; manual spins use the default
				// one.
				if (isAutoSpinOn)
				{
					machineView.show(spinResult, DirectorDisplayBehaviour.AUTO_SPIN_DISPLAY, e_spinSpeed);
				}
				else
				{
					machineView.show(spinResult, e_spinSpeed);
				}
				
				SoundManager.sharedManager().playSpinSound(machineSettings.MACHINE_TAG, machineSettings.data.RandomSpinSounds); 
				AnalyticsManager.sharedManager().reportEvent("Spin Pressed", null);

				sideExperienceManager.handleSpinStart(spinResult);

				if (slidingOfferScreen != null)
				{
					slidingOfferScreen.Disable();
				}
			} 
			else
			{
				// A failed bet ends auto spin first, so the no-more-coins flow does not loop.
				if (isAutoSpinOn)
				{
					StopAutoSpin();
				}
				LogManager.sharedManager.Log("player cannot bet this amount");
				openNoMoreCoins ();
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("NO_MORE_COINS");
			}
		}

		/// <summary>
		/// Resets the win label one second after the spin starts, using the win total and total bet
		/// at that moment.
		/// </summary>
		private IEnumerator ResetWinAmountCoroutine()
		{
			yield return new WaitForSeconds(1.0f);
			machineGUI.resetWinAmount(currentWinAmount, getTotalBetWithFeatureTax());
			_resetWinAmountCoroutine = null;
		}

		/// <summary>
		/// Returns null when no follow-up spin is pending. Follow-up spins, such as free spins, use
		/// the current bet and lines without spin options; side experiences may force default speed
		/// or turn off stopping for that spin.
		/// </summary>
		private ISpinResult onNextSpinRequest (MachineView view)
		{		
			ISpinResult spinResult = null;
			int lines = getLines();
			long bet = getBet();
			
			if (spinService.hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.NONE) {
				if(spinService.isFollowUpSpinScatter())
				{
					machineGUI.setFreeSpins((int)spinService.getCurrentFreeSpins(), false);
				}
				checkForAverageBet();
				spinResult = spinService.spin(bet, lines);

				sideExperienceManager.handleNextSpinRequest(spinResult, () =>
				{
					machineView.overrideSpinSpeedThisSpin(SPIN_SPEED_SETTINGS.DEFAULT);
				}, 
				() =>
				{
					isStopSpinEnabled = false;
					machineGUI.DisableSpinButton();
				});


			}

			return spinResult;

		}

		/// <summary>
		/// Tells the GUI whether the next spin uses an average bet from the spin service; zero and
		/// false clear that display.
		/// </summary>
		private void checkForAverageBet()
		{
			if(spinService.shouldUseAverageBetNextSpin())
			{
				machineGUI.onBetChangeFromSpinService(spinService.getAverageBetForNextSpin(), true);
			}
			else 
			{
				machineGUI.onBetChangeFromSpinService(0, false);
			}
		}

		/// <summary>
		/// The seen flag is set as soon as the prompt is chosen, so the prompt appears at most once
		/// even when the player declines.
		/// </summary>
		private bool shouldPromptPremiumCoinSpin()
		{
			if (machineSettings.data.currencyType.Equals(CurrencyType.PREMIUM_COINS) && !player.seenPremiumCoinsSpinIndication)
			{
				player.seenPremiumCoinsSpinIndication = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// The auto-spin variant starts auto spin on acceptance; the plain variant starts a single
		/// spin.
		/// </summary>
		private void promptSpinPremiumCoinsFirstTime(bool isAutoSpin = false)
		{
			GameObject premiumSpinObject = GameObject.Instantiate(ResourceManager.sharedManager.LoadPrefab("premiumspinprefab", machineSettings.MACHINE_TAG));
			PremiumCoinSpinIndicationScript premiumSpinIndication = premiumSpinObject.GetComponent<PremiumCoinSpinIndicationScript>();
			if (isAutoSpin)
			{
				premiumSpinIndication.onPremiumSpinApprovalClick += onPremiumSpinDecisionAutoSpin;
			}
			else
			{
				premiumSpinIndication.onPremiumSpinApprovalClick += onPremiumSpinDecision;
			}
		}

		private void onPremiumSpinDecision(bool spinDecision)
		{
			if (spinDecision)
			{
				spin();
			}
		}

		private void onPremiumSpinDecisionAutoSpin(bool spinDecision)
		{
			if (spinDecision)
			{
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("AUTO_SPIN");
				isAutoSpinOn = true;
				sideExperienceManager.handleAutoSpin(isAutoSpinOn);
				machineView.setIsAutoSpinOn(true);
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("auto_spin_sound", machineSettings.MACHINE_TAG), null);
				machineGUI.showAutoSpin();
				spin();
			}
		}

		/// <summary>
		/// Advances the jackpot timers and, during a manual stoppable spin, switches the spin
		/// button between stoppable and blocked.
		/// </summary>
		void Update()
		{
			if (GameConfig.data != null && machineSettings.JACKPOT_CONFIGURATION.hasJackpot)
			{
				jackpotTickCounter[0] += Time.deltaTime;
				// Subtracting the interval instead of zeroing keeps the leftover time: with a
				// 3-second interval and 3.2 seconds elapsed, 0.2 carries over to the next rise.
				if (jackpotTickCounter[0] > machineSettings.JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds)
				{
					jackpotTickCounter[0] -= machineSettings.JACKPOT_CONFIGURATION.jackpotRiseIntervalSeconds;
					machineData.Jackpot += machineSettings.JACKPOT_CONFIGURATION.jackpotRisePerTick;
					machineGUI.setJackpot(machineData.Jackpot);
				}

				if (machineSettings.JACKPOT_CONFIGURATION.shouldPeekJackpot)
				{
					jackpotPeekCounter += Time.deltaTime;
					if (jackpotPeekCounter > machineSettings.JACKPOT_CONFIGURATION.jackpotPeekIntervalSeconds)
					{
						jackpotPeekCounter -= machineSettings.JACKPOT_CONFIGURATION.jackpotPeekIntervalSeconds;
						machineGUI.popOutJackpotBar(10.0f);
					}
				}
			}

			// The button is disabled when the reels have stopped but a special result is still to
			// be shown, and re-enabled while the reels move and no stop was pressed.
			if (isStopSpinEnabled && isDuringSpin && !isAutoSpinOn)
			{
				if (!isStopSpinPressed && !machineView.IsSpinAnimationInProgress() && machineView.hasSpecialResultToDisplay())
				{
					machineGUI.DisableSpinButton();
				}
				else if (!isStopSpinPressed && machineView.IsSpinAnimationInProgress())
				{
					machineGUI.EnableSpinButton();
				}
			}

			if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
			{
				var progressiveConfig = machineSettings.data.jackpotConfiguration.progressiveJackpotConfig;
				jackpotTickCounter[0] += Time.deltaTime;
				jackpotTickCounter[1] += Time.deltaTime;
				jackpotTickCounter[2] += Time.deltaTime;

				// With a bet multiplier, displayed amounts are scaled by the multiplier for the
				// current bet; the stored amounts are not scaled.
				long jackpotMultiplier = progressiveConfig.hasBetMultiplier ? ProgressiveJackpot.GetJackpotMultiplierByBet(getBet(), progressiveConfig) : 1;

				foreach (ProgressiveJackpotParams jackpotParam in progressiveConfig.progressiveJackpots)
				{
					switch (jackpotParam.jackpotType)
					{
						case eJackpotType.BRONZE:
							if (jackpotTickCounter[0] > progressiveConfig.jackpotRiseIntervalSeconds)
							{
								player.setBronzeProgressiveJackpot(machineSettings.MACHINE_TAG, player.getBronzeJackpot(machineSettings.MACHINE_TAG) + jackpotParam.jackpotRisePerTick);
								machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getBronzeJackpot(machineSettings.MACHINE_TAG) * jackpotMultiplier);
								jackpotTickCounter[0] -= progressiveConfig.jackpotRiseIntervalSeconds;
							}
							break;
						case eJackpotType.SILVER:
							// Silver rises twice as often by half the step and gold four times as
							// often by a quarter: with an 8-second interval and a step of 400,
							// bronze gains 400 every 8 s, silver 200 every 4 s and gold 100 every
							// 2 s, about 400 per 8 s each.
							if (jackpotTickCounter[1] > progressiveConfig.jackpotRiseIntervalSeconds / 2.0f)
							{
								player.setSilverProgressiveJackpot(machineSettings.MACHINE_TAG, player.getSilverJackpot(machineSettings.MACHINE_TAG) + jackpotParam.jackpotRisePerTick / 2);
								machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getSilverJackpot(machineSettings.MACHINE_TAG) * jackpotMultiplier);
								jackpotTickCounter[1] -= progressiveConfig.jackpotRiseIntervalSeconds / 2.0f;
							}
							break;
						case eJackpotType.GOLD:
							if (jackpotTickCounter[2] > progressiveConfig.jackpotRiseIntervalSeconds / 4.0f)
							{
								player.setGoldProgressiveJackpot(machineSettings.MACHINE_TAG, player.getGoldJackpot(machineSettings.MACHINE_TAG) + jackpotParam.jackpotRisePerTick / 4);
								machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getGoldJackpot(machineSettings.MACHINE_TAG) * jackpotMultiplier);
								jackpotTickCounter[2] -= progressiveConfig.jackpotRiseIntervalSeconds / 4.0f;
							}
							break;
					}
				}
			}
			else if (jackpotComponent != null)
			{
				jackpotTickCounter[0] += Time.deltaTime;
				if (jackpotComponent.updateOnTick(jackpotTickCounter[0]))
				{
					jackpotTickCounter[0] -= machineSettings.JACKPOT_CONFIGURATION.quickHitJackpotConfig.jackpotRiseIntervalSeconds;
				}
			}
		}

		/// <summary>
		/// Does nothing when auto spin is already off, so it can be called from several paths
		/// safely repeated.
		/// </summary>
		private void StopAutoSpin()
		{
			if (isAutoSpinOn)
			{
				isAutoSpinOn = false;
				sideExperienceManager.handleAutoSpin(isAutoSpinOn);
				machineView.setIsAutoSpinOn(false);
				machineGUI.disableAutoSpin();
			}
		}

		/// <summary>
		/// Outside a spin this starts auto spin, after the one-time premium confirmation on premium
		/// machines; during a spin it stops all reels instead.
		/// </summary>
		private void onAutoSpin()
		{
			if (!isDuringSpin) 
			{
				if(shouldPromptPremiumCoinSpin())
				{
					promptSpinPremiumCoinsFirstTime(true);
				} 
				else 
				{
					AnalyticsManager.sharedManager().reportEventWithStandardParameters("AUTO_SPIN");
					isAutoSpinOn = true;
					sideExperienceManager.handleAutoSpin(isAutoSpinOn);
					machineView.setIsAutoSpinOn(true);
					SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("auto_spin_sound", machineSettings.MACHINE_TAG), null);
					machineGUI.showAutoSpin();
					spin();
				}
			} else {
				StopSpin (eReel.All);
			}
		}

		/// <summary>
		/// Bet up is enabled below the maximal index. Bet down is enabled above the machine
		/// minimum, or the tier minimum on coin machines when that is higher. When bet up is
		/// disabled short of the machine's absolute maximum index, the button is shown locked: at a
		/// tier maximum of 6 with an absolute maximum of 9, index 6 shows a locked bet-up button.
		/// </summary>
		private void updateBetButtonsState()
		{
			int playerMaxBetForLevelIndex = getMaximalBetIndex();
			bool shouldEnableBetUpButton = currentBetIndex < playerMaxBetForLevelIndex;


			int minBetForPlayerIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
			if (balanceTierComponent != null && minBetForPlayerIndex < balanceTierComponent.getTierMinBetIndex() && machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
			{
				minBetForPlayerIndex = balanceTierComponent.getTierMinBetIndex();
			}
			bool shouldEnableBetDownButton = currentBetIndex > minBetForPlayerIndex;

			bool isNotMaxBet = false;
			if (!shouldEnableBetUpButton)
			{
				isNotMaxBet = !(currentBetIndex == machineSettings.getMaxBetIndex());
			}


			setBetUpState(shouldEnableBetUpButton, isNotMaxBet);
			setBetDownState(shouldEnableBetDownButton);
			setMaxBetState(true);
			setMaxBetToggle(getMaximalBetIndex(), currentBetIndex);
		}

		/// <summary>
		/// Also refreshes the bet info, since the total bet depends on the line count.
		/// </summary>
		private void updateLineButtonsState()
		{
			refreshGUIBetInfo();
			bool shouldEnableLineUpButton = m_nActiveLines < (int)machineSettings.NUMBER_OF_LINES;
			bool shouldEnableLineDownButton = m_nActiveLines > 1;

			setLineUpState(shouldEnableLineUpButton);
			setLineDownState(shouldEnableLineDownButton);
		}

		private void setLineUpState(bool state)
		{
			machineGUI.setLineUpButtonState(state);
		}
		
		private void setLineDownState(bool state)
		{
			machineGUI.setLineDownButtonState(state);
		}

		/// <summary>
		/// Premium machines use the last premium bet for the current premium balance. Coin machines
		/// use the last bet in the list, or the tier maximum when a tier component exists and the
		/// machine is not a high roller.
		/// </summary>
		private int getMaximalBetIndex()
		{
           
            if(machineSettings.data.currencyType == CurrencyType.PREMIUM_COINS){
                
                return machineSettings.GetPossiblePremiumBets(player.getPremiumBalance()).Count - 1;
               
            }
            else 
            {
                int playerMaxBetForLevelIndex = getPossibleBetsForMachine(player.getLevel (), minimumBetForMachine).Count - 1;
                if (balanceTierComponent != null && !isHighRoller && machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
                {
                    playerMaxBetForLevelIndex = balanceTierComponent.getTierMaxBetIndex();
                }
                return playerMaxBetForLevelIndex;

            }
		}

		private void setBetUpState(bool state, bool isLocked)
		{
			machineGUI.setBetUpButtonState(state, isLocked);
		}
		
		private void setBetDownState(bool state)
		{
			machineGUI.setBetDownButtonState(state);
		}

		private void setMaxBetState(bool state)
		{
			machineGUI.setMaxBetButtonState(state);
		}

		private void setMaxBetToggle(int maxBetForPlayerIndex, int currentBetIndex)
		{
			machineGUI.updateMaxBetToggle(maxBetForPlayerIndex, currentBetIndex);
		}

		/// <summary>
		/// Lowers the bet without calling handleBetChange, so it saves the index and updates the
		/// GUI itself and reports a lowered bet.
		/// </summary>
		private void betDownPressed()
		{
			lowerBet();
			refreshGUIBetInfo();
			updateBetButtonsState();

            if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
            {
                player.setLastPremiumBetIndex(currentBetIndex);
            }
            else
            {
                player.setLastBetIndex(currentBetIndex);
            }

            if (machineSettings.HAS_BET_SOUND)
            {
                playBetSound();
            }
			
			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				{"bet", getBet().ToString()},
			};
			AnalyticsManager.sharedManager().reportEvent("Lowered Bet", parameters);

			sideExperienceManager.handleBetDownPressed();
		}

		/// <summary>
		/// Each progressive jackpot is marked active when the current bet reaches that jackpot's
		/// minimum bet.
		/// </summary>
		private void refreshProgressiveJackpots()
		{
			long bet = getBet();
			foreach (ProgressiveJackpotParams jackpotParam in machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots)
			{
				machineGUI.setProgressiveJackpotStatus(jackpotParam.jackpotType, bet >= jackpotParam.minimumBet);
			}
		}

        /// <summary>
        /// Cycles through the bet sounds from the machine minimum upward: with a minimum index of
        /// 3, the current index 7 and 3 sounds, (7 - 3) % 3 picks sound 1.
        /// </summary>
        private void playBetSound()
        {
            if (machineSettings.data.BetSoundsList.Count > 0)
            {
                int minBetIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
                int currentIndex = (currentBetIndex - minBetIndex) % machineSettings.data.BetSoundsList.Count;
                var soundName = machineSettings.data.BetSoundsList[currentIndex];
                SoundManager.sharedManager().playEffect(soundName, machineSettings.MACHINE_TAG);
            }
        }

		/// <summary>
		/// Cycles the line count and wraps past the top: with 20 lines, pressing at 20 goes back to
		/// 1. The win display is stopped and the active lines drawn.
		/// </summary>
		private void linesPressed()
		{
			if (machineSettings.ENABLE_LINE_CONTROL)
			{
				m_nActiveLines++;
				if (m_nActiveLines > (int)machineSettings.NUMBER_OF_LINES)
				{
					m_nActiveLines = 1;
				}
				
				refreshGUIBetInfo();
				refreshGUILineInfo();
				updateLineButtonsState();
				
				machineView.StopWinCoroutine();
				machineView.ShowAllActiveLines(m_nActiveLines);
			}
		}
		
		
		/// <summary>
		/// Raises the line count and holds it at NUMBER_OF_LINES instead of wrapping.
		/// </summary>
		private void linesUpPressed()
		{
			if (machineSettings.ENABLE_LINE_CONTROL)
			{
				m_nActiveLines++;
				if (m_nActiveLines > (int)machineSettings.NUMBER_OF_LINES)
				{
					m_nActiveLines = (int)machineSettings.NUMBER_OF_LINES;
				}
				
				refreshGUIBetInfo();
				refreshGUILineInfo();
				updateLineButtonsState();
				
				machineView.StopWinCoroutine();
				machineView.ShowAllActiveLines(m_nActiveLines);
			}
		}
		
		/// <summary>
		/// Lowers the line count and holds it at 1.
		/// </summary>
		private void linesDownPressed()
		{
			if (machineSettings.ENABLE_LINE_CONTROL)
			{
				m_nActiveLines--;
				if (m_nActiveLines < 1)
				{
					m_nActiveLines = 1;
				}
				
				refreshGUIBetInfo();
				refreshGUILineInfo();
				updateLineButtonsState();
				
				machineView.StopWinCoroutine();
				machineView.ShowAllActiveLines(m_nActiveLines);
			}
		}
		
		void refreshGUILineInfo()
		{
			machineGUI.setLines(m_nActiveLines);
		}
		
		/// <summary>
		/// The total bet includes the feature tax and is flagged as maximum when the index has
		/// reached the maximal index. The jackpot eligibility banner appears only for a single
		/// non-progressive jackpot with peeking on and an eligibility minimum above 1.
		/// </summary>
		void refreshGUIBetInfo()
		{	
			machineGUI.setBet(getBet());
			long totalBet = getTotalBetWithFeatureTax();
			machineGUI.setTotalBet(totalBet, getMaximalBetIndex() <= currentBetIndex);
			
			if (machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY > 1 && !machineSettings.data.jackpotConfiguration.hasProgressiveJackpots && machineSettings.data.jackpotConfiguration.hasJackpot && machineSettings.JACKPOT_CONFIGURATION.shouldPeekJackpot)
			{
				machineGUI.showJackpotEligibiltyBanner(5.0f, getBet() >= machineSettings.MINIMUM_BET_JACKPOT_ELIGIBILITY);	
			}

            if (machineSettings.data.jackpotConfiguration.hasProgressiveJackpots)
            {
                refreshProgressiveJackpots();
            }

			if (jackpotComponent != null) {
				jackpotComponent.refreshJackpots(getBet());
			}

			updateBetColor();
		}

		/// <summary>
		/// Delegates to the spin service, which applies the feature tax to getBet.
		/// </summary>
		private long getTotalBetWithFeatureTax()
		{
			return spinService.getTotalBetWithFeatureTax(getBet());
		}
		
		/// <summary>
		/// raiseBet moves the index first; handleBetChange then refreshes the GUI, saves the index
		/// and may announce maximum bet.
		/// </summary>
		private void betUpPressed()
		{
			raiseBet();
			handleBetChange(true);

			sideExperienceManager.handleBetUpPressed();
		
            if (machineSettings.HAS_BET_SOUND)
            {
                playBetSound();
            }
        }

		/// <summary>
		/// The previous bet is reported before the bet jumps to the maximum.
		/// </summary>
		private void maxBetPressed()
		{
			Dictionary<string, string> analyticsParameters = new Dictionary<string, string>
			{
				{ "previousBet", getBet().ToString()}
			};
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("MAX_BET_PRESSED", analyticsParameters);
			raiseBetToMaximum();

			handleBetChange(true);

			sideExperienceManager.handleMaxBetPressed();

		}
		
		/// <summary>
		/// Button states are left alone during auto spin. The maximum-bet notice appears only for
		/// changes made by the player. The index is saved for the machine's currency, and the
		/// change is reported as a raised bet whatever its direction.
		/// </summary>
		private void handleBetChange(bool byUserSelection = false)
		{
			refreshGUIBetInfo();
			if (!isAutoSpinOn)
			{
				updateBetButtonsState();
			}

			if (byUserSelection && getMaximalBetIndex() <= currentBetIndex)
			{
				machineGUI.showMaxBetSelected();
			}

			if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
			{
				player.setLastPremiumBetIndex(currentBetIndex);
			}
			else
			{
				player.setLastBetIndex(currentBetIndex);
			}
			
			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				{"bet", getBet().ToString()},
			};
			AnalyticsManager.sharedManager().reportEvent("Raised Bet", parameters);
		}

		private void infoPressed()
		{	
			GameObject infoPrefab = ResourceManager.sharedManager.LoadPrefab ("InfoScreen", machineSettings.MACHINE_TAG);
			GameObject.Instantiate(infoPrefab);
			AnalyticsManager.sharedManager().reportEvent("Info Pressed", null);
		}
		
		/// <summary>
		/// With a lobby the machine is left after the progress-loss check; without one the
		/// more-games screen is queued once the ad manager supplies its images.
		/// </summary>
		private void moreGamesPressed()
		{
            if (GameConfig.data.HAS_LOBBY)
            {
                OnExitStage((bool shouldExitStage) =>
                {
                    if (shouldExitStage)
                    {
                        ExitStage();
                    }
                });
            }
            else 
            {
                AdManager.instance.showMoreGames((Texture2D background, List<Texture2D> textures) =>
                {
                    addPauseLauncher("MoreGamesScreen", (Screen screen) => {
                        MoreGamesScreen moreGamesObject = screen.GetComponentInParent<MoreGamesScreen>();
                        List<MoreGamesTileData> data = AdManager.instance.getMoreGamesTilesList();
                        moreGamesObject.loadMoreGames(data, textures, background);
                    });
                });
            }
		}

		/// <summary>
		/// Asks the side-experience manager whether leaving loses progress; if so a dialog asks,
		/// otherwise the decision is true at once.
		/// </summary>
		private void OnExitStage(System.Action<bool> ExitStageDecision)
		{
			bool shouldPromptProgressLoss = false;

			shouldPromptProgressLoss = sideExperienceManager.shouldPromptProgressLoss();

			if (shouldPromptProgressLoss)
			{
				Dialog dialog = DialogManager.sharedManager().displayDialog("Progress Loss","YOU WILL LOSE ALL YOUR POSTCARD PIECES IF YOU EXIT THE MACHINE", "EXIT", "CANCEL", machineSettings.MACHINE_TAG, true);
				dialog.onButton1Press = () => { ExitStageDecision(true); };
				dialog.onButton2Press = () => { ExitStageDecision(false); };
			}
			else
			{
				ExitStageDecision(true);
			}
		}

		/// <summary>
		/// Side experiences and the spin service are told about the exit before the stage changes.
		/// </summary>
		private void CleanupBeforeExit()
		{
			sideExperienceManager.handleMachineExit();

			spinService.onMachineExit();
		}

		/// <summary>
		/// With a stage loader, the previous stage is loaded when its bundle type is a lobby,
		/// otherwise the first stage is. Side-experience exit data is attached as pending data to
		/// whichever stage will be opened.
		/// </summary>
		private void ExitStage()
		{
			AdManager.instance.startTransition();
			AdManager.instance.showPromotion(AdManager.EXIT_MACHINE_PLACEMENT);

            CleanupBeforeExit();

			string stageToLoad;
			IStageData sideExperienceData = null;
			sideExperienceData = sideExperienceManager.handleExitStageData();


			if (GameConfig.data.HAS_STAGE_LOADER)
			{
				stageToLoad = AppEnvironment.instance.PreviousStageName;
				if (GameConfig.data.getStageConfiguration(stageToLoad).assetBundleType != AssetBundleType.Lobby)
				{
					stageToLoad = GameConfig.data.FIRST_STAGE;
				}
				if (sideExperienceData != null)
				{
					AppEnvironment.instance.setPendingStageData(stageToLoad, sideExperienceData);
				}
				LoadingManager.instance.LoadStage(GameConfig.data.FIRST_STAGE, stageToLoad, StageOpenTriggerType.OpenedFromAnotherStage);
			}
			else
			{
				if (sideExperienceData != null)
				{
					AppEnvironment.instance.setPendingStageData(GameConfig.data.FIRST_STAGE, sideExperienceData);
				}
				AppEnvironment.instance.ReplaceStage(GameConfig.data.FIRST_STAGE, StageOpenTriggerType.OpenedFromAnotherStage);
			}
		}

		/// <summary>
		/// Collects the coin-store bonus only when it is available; the balance label counts up
		/// over two seconds while coins fly from the collect button.
		/// </summary>
		private void onCoinstoreCollectPress()
		{
			if(AppEnvironment.instance.canCollectCoinStoreBonus())
			{
				AppEnvironment.instance.CollectCoinStoreBonus();
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
				machineGUI.setBalance(player.getBalance(), 2.0f);
				
				Vector3 balanceLabelPosition = machineGUI.getBalanceLabelPosition();
				// The end point keeps the button's z so the coins move in the button's depth
				// plane.
				Vector3 endPosition = new Vector3(balanceLabelPosition.x, machineGUI.getBalanceLabelPosition().y, coinStoreCollectButtonPosition.z);
				
				Tools.ShootCoinsAt(coinStoreCollectButtonPosition, endPosition, 2.0f, 20, this);
				updateBetColor();
			}	
		}

		/// <summary>
		/// Opens the store asynchronously; a null store means it could not be shown, and nothing
		/// else happens. onGotCoinStore runs only for a store that opened.
		/// </summary>
		private void tryOpenCoinStore(StoreCurrencyType currencyType, System.Action<ICoinStoreScreen> onGotCoinStore = null)
		{
			CoinStoreManager.instance.getCoinStore(machineSettings.MACHINE_TAG, gameObject, currencyType, (ICoinStoreScreen coinStore) => 
			{
				if (coinStore != null)
				{
					CoinStoreCollectComponent coinstoreCollectComponent = coinStore.getCoinstoreScreenObject().GetComponent<CoinStoreCollectComponent>();
					if(coinstoreCollectComponent != null)
					{
						coinStoreCollectComponentObject = coinstoreCollectComponent.gameObject;
						coinstoreCollectComponent.setCollectState(AppEnvironment.instance.canCollectCoinStoreBonus(), player.hasTakenCoinStoreBonus);
						coinstoreCollectComponent.setCollectAmount(AppEnvironment.instance.getCollectCoinStoreAmount());
						coinstoreCollectComponent.onCollect += onCoinstoreCollectPress;
						
						coinStoreCollectButtonPosition = coinstoreCollectComponent.collectButton.transform.position;
					}
                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("COIN_STORE_OPEN");
                    // A coin purchase is added to the player at once; the balance label and coin
                    // animation wait for the success screen when that screen is enabled.
                    coinStore.onStorePurchase = (CoinPackData pack, string reciept) =>
                    {
                        UniRate.Instance.LogEvent(true, eRateUsEvents.PURCHASE);
                        if (0 < pack.totalCoins)
                        {
                            Vector3 from = coinStore.PurchasedItemPosition - new Vector3(0, 0, 1);
                            Vector3 to = new Vector3(machineGUI.getBalanceLabelPosition().x, machineGUI.getBalanceLabelPosition().y, from.z);
                            player.addBalance(pack.totalCoins);

                            if (GameConfig.data.HAS_COIN_STORE_PURCHASE_SUCCESSFUL_SCREEN)
                            {
                                GameObject resultPrefab = ResourceManager.sharedManager.LoadPrefab("PurchaseSuccessfulScreen", machineSettings.MACHINE_TAG);
                                GameObject instantiated_prefab = GameObject.Instantiate(resultPrefab);
                                instantiated_prefab.transform.parent = transform;
                                AbstractPurchaseSuccessfulScreen successScreen = (AbstractPurchaseSuccessfulScreen)instantiated_prefab.GetComponent(typeof(AbstractPurchaseSuccessfulScreen));
                                successScreen.InitScreen(pack.totalCoins, () =>
                                {
                                    Tools.ShootCoinsAt(from, to, 1.0f, 7, this);
                                    machineGUI.setBalance(player.getBalance());
                                });
                            }
                            else
                            {
                                Tools.ShootCoinsAt(from, to, 1.0f, 7, this);
                                machineGUI.setBalance(player.getBalance());
                            }
                        }
                        // Diamonds are animated and added independently of coins, so a pack with
                        // both updates both balances.
                        if (0 < pack.totalDiamonds)
                        {
                            Vector3 from = coinStore.PurchasedItemPosition - new Vector3(0, 0, 1);
                            Vector3 to = new Vector3(machineGUI.getPremiumBalanceLabelPosition().x, machineGUI.getPremiumBalanceLabelPosition().y, from.z);

                            Tools.ShootPremiumCoinsAt(from, to, 1.0f, 7, this);
                            player.addPremiumBalance(pack.totalDiamonds);
                            machineGUI.setPremiumBalance(player.getPremiumBalance());

                           
                        }
                        CoinStoreManager.ReportPurchase(player, pack, reciept, coinStore.type.ToString(), "COIN_STORE", CoinStoreManager.instance.coinStoreSaleId);
                    };
                    coinStore.onCoinStoreClosed += () =>
                    {
                    };
					if(onGotCoinStore != null)
					{
						onGotCoinStore(coinStore);
					}
				}
			});
		}

		private void pressCoinStore()
		{
			tryOpenCoinStore(StoreCurrencyType.COINS);
		}

		private void OnOpenPremiumStore()
		{
			tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
		}

		/// <summary>
		/// Tries, in order: the dynamic no-more-coins screen on coin machines once it is ready, the
		/// coin store for the machine's currency, then an alert with the coins or diamonds text.
		/// </summary>
		private void openNoMoreCoins()
		{
			AdManager.instance.ShowInterstitial("NoMoreCoins");
			AdManager.instance.showPromotion("NoMoreCoins");

			if (dynamicNoMoreCoins.isReadyToDisplay && machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
			{
				List<CoinPackData> packs = dynamicNoMoreCoins.getCoinPacks();
				DynamicNoMoreCoinsScreen noMoreCoinsScreen = DynamicNoMoreCoinsScreen.Create(packs, transform, machineSettings.MACHINE_TAG);
				// The screen is created first and filled when its texture loads; a failed load
				// closes it.
				dynamicNoMoreCoins.loadDynamicNoMoreCoinsTexture((Texture2D texture, string saleId, bool showCoinsAmount) =>
				{
					noMoreCoinsScreen.Construct(texture, saleId, showCoinsAmount);
				}, 
				()=>{
					noMoreCoinsScreen.Close();
				});

				noMoreCoinsScreen.onOpenCoinStore = () => 
				{
					tryOpenCoinStore(StoreCurrencyType.COINS);
				};

				noMoreCoinsScreen.onPurchase = (CoinPackData pack, string reciept, string saleId) =>
				{
					UniRate.Instance.LogEvent(true, eRateUsEvents.PURCHASE);
					SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
					if (0 < pack.totalCoins)
					{
						Vector3 from = noMoreCoinsScreen.getPurchasedItemPoistion(pack.coinPackTag) - new Vector3(0, 0, 1);
						Vector3 to = new Vector3(machineGUI.getBalanceLabelPosition().x, machineGUI.getBalanceLabelPosition().y, from.z);
						Tools.ShootCoinsAt (from, to, 1.0f, 7, this);

						player.addBalance(pack.totalCoins);
						machineGUI.setBalance(player.getBalance());
					}
                    if (0 < pack.totalDiamonds)
					{
						Vector3 from = noMoreCoinsScreen.getPurchasedItemPoistion(pack.coinPackTag) - new Vector3(0, 0, 1);
						Vector3 to = new Vector3(machineGUI.getPremiumBalanceLabelPosition().x, machineGUI.getPremiumBalanceLabelPosition().y, from.z);

						Tools.ShootPremiumCoinsAt(from, to, 1.0f, 7, this);

						player.addPremiumBalance(pack.totalDiamonds);
						machineGUI.setPremiumBalance(player.getPremiumBalance());
					}
					CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.DYNAMIC_NO_MORE_COINS_SOURCE, "NoMoreCoins", saleId);
				};
			}
			else if (CoinStoreManager.instance.canStoreBeDsiplayed)
			{
                if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
                {
                    tryOpenCoinStore(StoreCurrencyType.PREMIUM_COINS);
                }
                else 
                {
				    tryOpenCoinStore(StoreCurrencyType.COINS);
                }
			}
			else 
			{
                string textToShow = NO_MORE_COINS_TEXT;
                if (machineSettings.CURRENCY_TYPE == CurrencyType.PREMIUM_COINS)
                {
                    textToShow = NO_MORE_DIAMONDS_TEXT;
                }
				DialogManager.sharedManager().displayAlert(DialogManager.PURCHASE_ALERT, textToShow, "OK", machineSettings.MACHINE_TAG);
			}
		}

		/// <summary>
		/// Network interstitials are queued, so they appear only at a pause spot or while idle.
		/// </summary>
		private void onShowInterstital (Texture2D texture, InterstitialData ad)
		{
			addPauseLauncher("InterstitialScreen", (Screen screen) => {
				InterstitialScreen smallInterstitial = screen.GetComponentInParent<InterstitialScreen>();
				smallInterstitial.loadInterstitial(texture, ad, player);
				InterstitialManager.sharedManager().reportInterstitialShown(player, ad.placement, InterstitialManager.InterstitialSource.MELRIRIA);
			});
		}

		/// <summary>
		/// Sliding offers are created directly and exist at most once. Other promotions are queued
		/// one at a time; a request while one is open is dropped with a warning.
		/// </summary>
		private void onShowPromotion (IPromotionData data, string placement)
		{
			if (data.promotionType.Equals("slider_pack_promotion")) {

				if(slidingOfferScreen == null)
				{
				
					GameObject prefab = ResourceManager.sharedManager.LoadPrefab(data.prefabName, machineSettings.MACHINE_TAG);
					GameObject instantiatedPrefab = GameObject.Instantiate (prefab);
					slidingOfferScreen = instantiatedPrefab.GetComponent<SlidingOffer> ();
					slidingOfferScreen.transform.parent = transform;
					data.loadPromotionTexture (
						(Texture2D texture) => {
							slidingOfferScreen.Construct (texture, data, placement, player);
						}, 
						() => {
							slidingOfferScreen.Close();
						}
					);
					slidingOfferScreen.onPurchase = (CoinPackData pack, string reciept, string saleId) =>
					{
						onPurchasePromotionScreen(pack, reciept, placement, slidingOfferScreen);
						CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SLIDING_OFFER_SOURCE, placement, saleId);
					};

					// An offer arriving during a spin starts disabled; spinEnded enables it.
					if (isDuringSpin)
					{
						slidingOfferScreen.Disable();
					}
				}

			}
			else 
			{
				if (isDisplayingPromotion)
				{
					LogManager.instance.LogWarnning("Machine: Will not add promotion to screen laucnher, already displaying one");
					return;
				}

				isDisplayingPromotion = true;
				ScreenLauncher promoLauncher = addPauseLauncher(data.prefabName, (Screen screen) => {
					IPromotionScreen promotionScreen = screen.gameObject.GetComponent(typeof(IPromotionScreen)) as IPromotionScreen;
					data.loadPromotionTexture (
						(Texture2D textrue) => {
							LogManager.sharedManager.Log("Showing: " + data.promotionName);
							AnalyticsManager.sharedManager().reportEvent("Shown " + data.promotionName, null);
							promotionScreen.Construct (textrue, data, placement, player);
						},
						() => {
							promotionScreen.Close();
						}
					);
					// The promotion type string selects which concrete screen the component is
					// cast to and which callback is wired.
					if(data.promotionType.Equals("single_pack_promotion"))
					{
						(promotionScreen as SinglePackScreen).onPurchase = (CoinPackData pack, string reciept, string saleId) =>
						{
							onPurchasePromotionScreen(pack, reciept, placement, promotionScreen);
							CoinStoreManager.ReportPurchase(player, pack, reciept, CoinStoreManager.SINGLE_PACK_SOURCE, placement, saleId);
						};
					}
					else if(data.promotionType.Equals("url_promotion"))
					{
						(promotionScreen as URLPromotionScreen).onPress = (string url) => 
						{
							Tools.openUrl(url);
						};
					}
					else if(data.promotionType.Equals("fb_connection_promotion"))
					{
						(promotionScreen as FacebookPromotionScreen).onFacebookConnectDone = (long coins, long premiumCoins) => 
						{
							onFacebookConnectFBPromotionScreen(coins, premiumCoins, "promotion");
						};
					}
					else if(data.promotionType.Equals("email_promotion"))
					{
						(promotionScreen as EmailPromotionScreen).onSubmittedEmail = onEmailPromotionScreen;
					}
                    else if (data.promotionType.Equals("machine_promotion"))
                    {
                        (promotionScreen as MachinePromoScreen).onWillChangeStage = onWillChangeStageFromMachinePromo;
                    }
					else if(data.promotionType.Equals("video_promotion"))
					{
						(promotionScreen as VideoPromoScreen).onClick = onVideoPromoAction;
					}
					else if(data.promotionType.Equals("inbox_promotion"))
					{
						(promotionScreen as InboxPromotionScreen).onInboxClicked = () => {
							OpenInbox(InboxServiceUser.INBOX_OPEN_CONTEXT.PROMOTION);
						};
					}
                   
				});

				// The flag clears only when the queued launcher closes, which lets the next
				// promotion in.
				promoLauncher.onScreenLauncherClose += () => {
					isDisplayingPromotion = false;
				};
			}
		}

		/// <summary>
		/// The reward is granted when the video ad completes; either outcome closes the promo
		/// screen. Coin and gem animations play only for rewards above zero.
		/// </summary>
		private void onVideoPromoAction(VideoPromoScreen screen, long coinsReward, int gemsReward)
		{
			AdManager.VideoAdRequest videoAdRequest = new AdManager.VideoAdRequest(coinsReward, gemsReward, (AdManager.VideoAdRequest request) =>
			{
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);

				player.addBalance(request.coinReward);
				player.addPremiumBalance(request.gemReward);
				machineGUI.setBalance(player.getBalance());
				machineGUI.setPremiumBalance(player.getPremiumBalance());

				if(coinsReward > 0)
				{
					machineGUI.shootCoinsAnimationFromPosition(screen.transform.position);
				}
				if(gemsReward > 0)
				{
					machineGUI.shootPremiumCoinsAnimationFromPosition(screen.transform.position);
				}

				screen.Close();
			},
			(AdManager.VideoAdRequest request) => {
				screen.Close();
			});
			AdManager.instance.showVideoAd(videoAdRequest);
		}

		/// <summary>
		/// Coins are added even when zero and the label counts up; premium coins only when above
		/// zero. The placement is reported with the reward.
		/// </summary>
		private void onFacebookConnectFBPromotionScreen(long coins, long premiumCoins, string placement = "machine")
		{
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);

			player.addBalance(coins);
			machineGUI.addToDisplayedBalance(coins);

			if (premiumCoins > 0)
			{
				player.addPremiumBalance(premiumCoins);
				machineGUI.addToDisplayedPremiumBalance(premiumCoins);
			}

			AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("FACEBOOK_CONNECT_REWARD_SUCCESS", new Dictionary<string, string> {
				{"coin_reward", coins.ToString()},
				{"premium_coins_reward", premiumCoins.ToString()},
				{"placement", placement}
			});
		}

		/// <summary>
		/// Syncs player preferences before granting. A zero reward, as for an already connected
		/// player, plays no sound and adds nothing but still reports the login and fetches Facebook
		/// details.
		/// </summary>
		private void onFacebookConnectFB(long coins, long premiumCoins)
		{
			AppEnvironment.instance.syncPlayerPrefs ();
			if (coins > 0 || premiumCoins > 0) {
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
			}
			if (coins > 0) {
				player.addBalance(coins);
				machineGUI.setBalance(player.getBalance());
			}

			if (premiumCoins > 0)
			{
				player.addPremiumBalance(premiumCoins);
				machineGUI.addToDisplayedPremiumBalance(premiumCoins);
			}

			FacebookManager.instance.reportFBLogin (player, "machine");
			FacebookManager.instance.getFacebookDetails (player);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_CONNECT_REWARD_SUCCESS", new Dictionary<string, string> {
				{"coin_reward", coins.ToString()},
				{"premium_coins_reward", premiumCoins.ToString()},
			});
		}

		/// <summary>
		/// Toggles the Facebook session: logs out when logged in, otherwise logs in asking for the
		/// email and user_friends permissions with empty callbacks.
		/// </summary>
		private void onFacebookConnectToggleClick()
		{
			if (FacebookManager.instance.isLoggedIn())
			{
				FacebookManager.instance.logout();
			}
			else 
			{
				List<string> permissions = new List<string>();
				permissions.Add("email");
				permissions.Add("user_friends");
                
                var facebook = FacebookManager.instance;

                facebook.login(player, permissions, () => { }, (IResult result) => { }, true);
			}
		}

        /// <summary>
        /// Adds the pack's coins and any diamonds to both the player and the displayed balances.
        /// </summary>
        private void onPurchase(CoinPackData pack)
        {

            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
            UniRate.Instance.LogEvent(true, eRateUsEvents.PURCHASE);

            player.addBalance(pack.totalCoins);
            machineGUI.addToDisplayedBalance(pack.totalCoins);

            long diamondsAmount = pack.totalDiamonds;
            if (diamondsAmount > 0)
            {
                player.addPremiumBalance(diamondsAmount);
                machineGUI.addToDisplayedPremiumBalance(diamondsAmount);
            }
        }

		/// <summary>
		/// Only purchases from the sliding offer get a fly-in animation; coins take precedence, so
		/// a pack with both coins and diamonds animates only the coins.
		/// </summary>
		private void onPurchasePromotionScreen(CoinPackData pack, string reciept, string placement, IPromotionScreen sourceScreen)
		{
            onPurchase(pack);
            
			if (sourceScreen.GetType() == typeof(SlidingOffer))
			{
				Vector3 from = (sourceScreen as SlidingOffer).transform.position + new Vector3(0, 0, -1);
	            if (0 < pack.totalCoins && sourceScreen != null)
	            {
	                Vector3 to = new Vector3(machineGUI.getBalanceLabelPosition().x, machineGUI.getBalanceLabelPosition().y, from.z);
	                Tools.ShootCoinsAt(from, to, 1.0f, 7, this);
	            }
	            else if (0 < pack.totalDiamonds && sourceScreen != null)
	            {
	                Vector3 to = new Vector3(machineGUI.getPremiumBalanceLabelPosition().x, machineGUI.getPremiumBalanceLabelPosition().y, from.z);
	                Tools.ShootPremiumCoinsAt(from, to, 1.0f, 7, this);
	            }
			}
		}

		/// <summary>
		/// Same reward flow as the Facebook promotion except the coin label is set, not counted up.
		/// </summary>
		private void onEmailPromotionScreen(long coins, long premiumCoins)
		{
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);

			player.addBalance(coins);
			machineGUI.setBalance(player.getBalance());

			if (premiumCoins > 0)
			{
				player.addPremiumBalance(premiumCoins);
				machineGUI.addToDisplayedPremiumBalance(premiumCoins);
			}
		}

		/// <summary>
		/// Shown only while the coin store is closed; buying from it opens the store and closes the
		/// sale promo when the store closes.
		/// </summary>
		private void onSalePromoDisplay(Texture2D texture)
		{
			LogManager.sharedManager.Log("on Sale Promo Display Machine");

			if (!CoinStoreManager.instance.isCoinStoreOpen)
			{
				addPauseLauncher("SalePromoScreen", (Screen screen)=> {
					AnalyticsManager.sharedManager().reportEvent("Opened Sale Promo", null);
					SalePromoScreen salePromo = screen.GetComponentInParent<SalePromoScreen>();
					salePromo.loadImage(texture);
					salePromo.onSalePromoBuy = delegate(SalePromoScreen salePromoScreen)
					{
						if (CoinStoreManager.instance.isCoinStoreOpen)
						{
							LogManager.sharedManager.LogError("Trying to open coin store from promo: coin store already open");
						}
						else
						{
							AnalyticsManager.sharedManager().reportEvent("Opened Coin Store from Sale Promo", null);
							tryOpenCoinStore(StoreCurrencyType.COINS, (ICoinStoreScreen coinStore)=>
							{
								coinStore.onCoinStoreClosed += () => { salePromo.onClose(); };
							});
						}
					};
					salePromo.onSalePromoClosed = () =>
					{
					};
				});
			}
		}

		/// <summary>
		/// The gift is granted either way: after the player confirms the gift screen when its
		/// texture loads, or at once when the texture fails to load.
		/// </summary>
		private void onSpecialGift (SpecialGift specialGift)
		{
			GameObject specialGiftScreen = ResourceManager.sharedManager.LoadPrefab ("SpecialGiftScreen");
			specialGift.loadPromotionTexture (() => 
			{
					GameObject newScreenObject = GameObject.Instantiate (specialGiftScreen);
					SpecialGiftScreen messageScreen = newScreenObject.GetComponent<SpecialGiftScreen> ();
					messageScreen.Show (
						specialGift, 
						() => {
							player.addBalance (specialGift.Coins);
							player.addLevel (specialGift.Levels);
							player.addPremiumBalance (specialGift.PremiumCoins);	
							machineGUI.setLevel (player.getLevel ());
							machineGUI.setBalance (player.getBalance ());
							machineGUI.setPremiumBalance (player.getPremiumBalance ());
							AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("ADMIN_GIFT", new Dictionary<string, string> () {
								{ "gift_coins", specialGift.Coins.ToString () },
								{ "gift_premium", specialGift.PremiumCoins.ToString() }
							});
						}
					);
				}, 
				() => {
					player.addBalance (specialGift.Coins);
					player.addLevel (specialGift.Levels);
					player.addPremiumBalance (specialGift.PremiumCoins);

					machineGUI.setLevel (player.getLevel ());
					machineGUI.setBalance (player.getBalance ());
					machineGUI.setPremiumBalance (player.getPremiumBalance ());
                    

					AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("ADMIN_GIFT", new Dictionary<string, string> () {
						{ "gift_coins", specialGift.Coins.ToString () },
						{ "gift_premium", specialGift.PremiumCoins.ToString() }
					});
				}
			);

		}
		
		/// <summary>
		/// Queues a screen to show with the view paused. Outside a spin, the first queued screen
		/// launches immediately; otherwise it waits for the view's pause spot or for the screen
		/// ahead of it to close. Returns the launcher so callers can watch it close.
		/// </summary>
		private ScreenLauncher addPauseLauncher(string prefabName, Action<Screen> launchAction)
		{
			ScreenLauncher pauseScreenLauncher = new ScreenLauncher(prefabName, machineSettings.MACHINE_TAG, launchAction);
			pauseScreenLaunchers.Enqueue(pauseScreenLauncher);
			
			if (!isDuringSpin && pauseScreenLaunchers.Count == 1)
			{
				onPauseSpot();
			}

			return pauseScreenLauncher;
		}

		/// <summary>
		/// Same as addPauseLauncher but for a prefab object instead of a prefab name.
		/// </summary>
		private void addPauseLauncherWithPrefab(GameObject prefab, Action<Screen> launchAction)
		{
			ScreenLauncher pauseScreenLauncher = new ScreenLauncher(prefab, launchAction);
			pauseScreenLaunchers.Enqueue(pauseScreenLauncher);

			if (!isDuringSpin && pauseScreenLaunchers.Count == 1)
			{
				onPauseSpot();
			}
		}

		/// <summary>
		/// The view's pause-spot event ignores position and view and simply tries the queue.
		/// </summary>
		private void onPauseSpot(ePauseSpotPosition position, IMachineView view)
		{
			onPauseSpot();
		}

		/// <summary>
		/// Launches the head of the queue if it has not been launched, pausing the view first; its
		/// close removes it and recurses to the next. With the queue empty a paused view is
		/// continued, which also ends the pause held during the last screen.
		/// </summary>
		private void onPauseSpot()
		{
			if(0 < pauseScreenLaunchers.Count)
			{
				ScreenLauncher currentPauseScreenLauncher = pauseScreenLaunchers.Peek();
				if(!currentPauseScreenLauncher.wasLaunched)
				{
					machineView.Pause();
					currentPauseScreenLauncher.Launch(()=> 
					{
						pauseScreenLaunchers.Dequeue();
						this.onPauseSpot();
					});
				}
			}
			else 
			{
				if(machineView.isPaused())
				{
					machineView.Continue();
				}
			}
		}

		/// <summary>
		/// Rebuilds the localized rate-us texts when the language changes.
		/// </summary>
		void onLanguageChange (object sender, EventArgs e)
		{
			setupUnirateMessages();
		}

        /// <summary>
        /// Writes each progressive tier's configured initial value to the player for this machine
        /// and shows it.
        /// </summary>
        private void setProgressiveJackpots()
		{
			foreach (ProgressiveJackpotParams jackpotParam in machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots)
			{
				switch (jackpotParam.jackpotType)
				{
					case eJackpotType.BRONZE:
						player.setBronzeProgressiveJackpot(machineSettings.MACHINE_TAG, jackpotParam.initialJackpot);
						machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getBronzeJackpot(machineSettings.MACHINE_TAG));
						break;
					case eJackpotType.SILVER:
						player.setSilverProgressiveJackpot(machineSettings.MACHINE_TAG, jackpotParam.initialJackpot);
						machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getSilverJackpot(machineSettings.MACHINE_TAG));
						break;
					case eJackpotType.GOLD:
						player.setGoldProgressiveJackpot(machineSettings.MACHINE_TAG, jackpotParam.initialJackpot);
						machineGUI.setProgressiveJackpotAmount(jackpotParam.jackpotType, player.getGoldJackpot(machineSettings.MACHINE_TAG));
						break;
				}
			}
		}

		/// <summary>
		/// The rating prompt's buttons and texts are localized, and the app name is inserted into
		/// the {0} placeholders.
		/// </summary>
		void setupUnirateMessages ()
		{
			UniRate.Instance.cancelButtonLabel = LocalizationManager.sharedManager.GetTextValue("No, Thanks");
			UniRate.Instance.remindButtonLabel = LocalizationManager.sharedManager.GetTextValue("Remind me later");
			UniRate.Instance.rateButtonLabel = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate {0}"), GameConfig.data.APP_NAME);
			UniRate.Instance.messageTitle = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate {0}"), GameConfig.data.APP_NAME);
			UniRate.Instance.message = string.Format(LocalizationManager.sharedManager.GetTextValue("Rate Message"), GameConfig.data.APP_NAME);
		}

		/// <summary>
		/// The rating prompt is routed through ShowRateWindow so it is queued like the other
		/// popups.
		/// </summary>
		void SetupUnirate ()
		{
			UniRate.Instance.OnPromptedForRating += new UniRate.OnPromptedForRatingDelegate(ShowRateWindow);
			setupUnirateMessages();
		}
		
		/// <summary>
		/// The rate window's contact button opens contact-us with the rate-us context.
		/// </summary>
		void ShowRateWindow ()
		{
			addPauseLauncher ("RateWindow", (Screen screen) => 
			{
				IRateUsWindow rateScreen = screen.gameObject.GetComponent(typeof(IRateUsWindow)) as IRateUsWindow;
				if (rateScreen != null) {
					rateScreen.init (player, machineSettings.MACHINE_TAG);
					rateScreen.onContactUs += () => {openContactUs(eContactUsContext.RATE_US_SCREEN);};
				}
				AnalyticsManager.sharedManager().reportEvent("rate was prompted", null);
			});
		}
		
		void collectChange (string newCollectString, bool canCollect)
		{
			machineGUI.setCollectState(canCollect, newCollectString);
		}
		
		/// <summary>
		/// The open coin store's collect component, if any, follows the availability change as well
		/// as the GUI.
		/// </summary>
		void onCoinStoreCollectChange (string newCollectString, bool canCollect)
		{
			machineGUI.setCoinStoreCollectState(canCollect, newCollectString, player.hasTakenCoinStoreBonus);
			if (coinStoreCollectComponentObject != null)
			{
				CoinStoreCollectComponent coinstoreCollectComponent = coinStoreCollectComponentObject.GetComponent<CoinStoreCollectComponent>();
				if (coinstoreCollectComponent != null) {
					coinstoreCollectComponent.onStateChange(canCollect);
				}
			}
		}
		
		/// <summary>
		/// Collects the free bonus only when available; the balance label counts up over two
		/// seconds while coins fly from the collect button.
		/// </summary>
		void collectPressed ()
		{
			if(AppEnvironment.instance.canCollect())
			{
				AppEnvironment.instance.Collect();
				SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("collect_sound", machineSettings.MACHINE_TAG), null);
				machineGUI.setBalance(player.getBalance(), 2.0f);
				
				Tools.ShootCoinsAt(machineGUI.collectButton.transform.position, machineGUI.getBalanceLabelPosition(), 2.0f, 20, this);
				updateBetColor();
			}
		}
		
		/// <summary>
		/// The spin service learns of pause and resume; on resume the no-more-coins offers are
		/// polled again unless they are already ready.
		/// </summary>
		void OnApplicationPause(bool isApplicationPaused)
		{
			if(spinService != null) {
				spinService.onApplicationPause(isApplicationPaused);
			}
			if(!isApplicationPaused)
			{
                if (dynamicNoMoreCoins != null)
                {
				    if(!dynamicNoMoreCoins.isReadyToDisplay)
				    {
					    dynamicNoMoreCoins.pollServer(player);
				    }
                }
                else
                {
                    LogManager.sharedManager.LogError("Tried to poll null dynamic no more coins!");
                }
			}
		}
		
		/// <summary>
		/// Removes the subscriptions made in Start; ad-manager and rate-prompt handlers are removed
		/// only while those singletons still exist, and inbox handlers only while the inbox service
		/// is alive.
		/// </summary>
		void OnDisable()
		{			
			AppEnvironment.instance.onCollectChange -= collectChange;
			AppEnvironment.instance.onCoinStoreCollectChange -= onCoinStoreCollectChange;
			AppEnvironment.instance.onSpecialGift -= onSpecialGift;
			AppEnvironment.instance.onSyncedFromServer -= OnSyncFromServer;
			if(!AdManager.wasDestroyed) {
				AdManager.instance.onShowNetworkInterstital -= onShowInterstital;
				AdManager.instance.onSalePromoDisplay -= onSalePromoDisplay;
				AdManager.instance.onShowPromotion -= onShowPromotion;
			}
			if(!UniRate.wasDestroyed) {
				UniRate.Instance.OnPromptedForRating -= ShowRateWindow;
			}
			ResourceManager.sharedManager.onLanguageChange -= onLanguageChange;
			machineView.onDisplayResult -= onSpinResultDisplay;
			machineView.onWin -= onWin;
			machineView.onSpinEnd -= spinEnded;
			machineView.onSpinStart -= spinStarted;
			machineView.onNextSpinRequest -= onNextSpinRequest;
			machineView.onStopSpinAvailable -= onStopSpinAvailableToPerform;
			machineView.onSpinAnimationEnd -= spinAnimationEnded;
			machineView.onPauseSpot -= onPauseSpot;
			machineGUI.onBetDownPressed -= betDownPressed;
			machineGUI.onBetUpPressed -= betUpPressed;
			machineGUI.onMaxBetPressed -= maxBetPressed;
			machineGUI.onSpinPressed -= spinPressed;
			machineGUI.onSpinSpeedChanged -= onSpinspeedChanged;
			machineGUI.onCollectPressed -= collectPressed;
			machineGUI.onMoreGamesPressed -= moreGamesPressed;
			machineGUI.onOpenStorePressed -= pressCoinStore;
			machineGUI.onSettingsPressed -= openSettings;
			machineGUI.onAutoSpin -= onAutoSpin;
			machineGUI.onAutoSpinStopped -= StopAutoSpin;
			machineGUI.onMoreCoinsPressed -= openNoMoreCoins;
			if (GameConfig.data.HAS_INBOX_SERVICE && InboxService.IsAlive)
			{
				inboxService.onBalanceAdd -= InboxService_onBalanceAdd;
				inboxService.onMessageCountChange -= InboxService_onMessageCountChange;
				inboxService.OnOpenStore -= InboxService_OnOpenStore;
				inboxService.onSendGift -= InboxService_OnSendGift;
				inboxService.onFreeSpinsGiftAdd -= InboxService_onFreeSpinsGiftAdd;
				inboxService.onPurchase -= InboxService_onPurchase;
			}

			MinimizedScreenManager.SharedManager.OnMachineDisable();
		}
		
		/// <summary>
		/// The tier component's handler is removed on destroy.
		/// </summary>
		void OnDestroy()
		{
			if(balanceTierComponent != null)
			{
				balanceTierComponent.onTierChange -= onBalanceTierChange;
			}
		}


		/// <summary>
		/// Handles a new tier with its bet index range. A tier up is noted only against a known
		/// stored tier. The first call stores the tier and refreshes the GUI. The bet clamp is
		/// stored as an action and run now unless a spin or gamble is in progress, in which case it
		/// waits for the spin or gamble to end.
		/// </summary>
		private void onBalanceTierChange(int tier, int minBetIndex, int maxBetIndex, bool shouldShowTierUp)
		{
			// A tier up is recorded only when none is already pending, the change asks for it and
			// the stored tier is known, not -1.
			if (didTierUp == false && shouldShowTierUp && player.getBalanceTier() != -1)
			{
				didTierUp = tier > player.getBalanceTier();
			}

			if(wasTierSystemInitialized == false)
			{
				player.setBalanceTier(tier);
				wasTierSystemInitialized = true;

				updateTierBetsGUI();
				updateTierButtonState();
			}

			// High-roller machines keep their own minimum when the tier minimum is lower.
			if(isHighRoller && minBetIndex < LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine))
			{
				minBetIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
			}
			// Clamps the bet into the tier range when run: with tier indexes 4..8 an index of 2
			// becomes 4, and 10 becomes 8 unless the machine is a high roller. If the index
			// changed, auto spin stops.
			tierBetChangeDelayedAction = () =>
			{
				player.setBalanceTier(tier);

				int indexBeforeTierChange = currentBetIndex;
				if(currentBetIndex < minBetIndex)
				{
					currentBetIndex = minBetIndex;
				}
				else if(currentBetIndex > maxBetIndex && !isHighRoller)
				{
					currentBetIndex = maxBetIndex;
				}

				if (indexBeforeTierChange != currentBetIndex && isAutoSpinOn)
				{
					StopAutoSpin();
				}
			};

			// When calculation is allowed, coin machines apply the clamp at once and refresh the
			// bet; other currencies only store the tier.
			if(canCalculateTierSystem)
			{
				if (machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
				{
					if (tierBetChangeDelayedAction != null)
					{
						tierBetChangeDelayedAction();
						tierBetChangeDelayedAction = null;
					}
					handleBetChange(true);
				}
				else
				{
					player.setBalanceTier(tier);
				}

				// The tier-up screen is shown here only when this change allows it; the coins are
				// added when its animation finishes.
				if (shouldShowTierUp && didTierUp)
				{
					didTierUp = false;
					GameObject tierUpScreenPrefab = ResourceManager.sharedManager.LoadPrefab("TierUpScreen");
					GameObject tierUpScreenObject = GameObject.Instantiate(tierUpScreenPrefab);
					BalanceTierUpScreen tierUpScreen = tierUpScreenObject.GetComponent<BalanceTierUpScreen>();
					updateTierButtonState();

					tierUpScreen.onCoinsCount += (coinsValue) =>
					{
						machineGUI.addToDisplayedBalance(coinsValue, 1.0f);
					};

					tierUpScreen.startAnimation(balanceTierComponent.getCurrentTier(), machineGUI.balanceTierComponentUI.popupButton.transform.position, (coinsToAddToPlayer) =>
					{
						player.addBalance(coinsToAddToPlayer);
						updateTierBetsGUI(true);
					});
				}
				else
				{
					updateTierBetsGUI();
					updateTierButtonState();
				}
			}
			else
			{
				// Postponed: spinEnded or onGambleEnd applies the stored action through
				// runTierSystemUpdateOnSpinEnd.
				shouldUpdateOnBalanceTierChange = true;
			}
		}

		/// <summary>
		/// Shows the tier tooltip with the lowest and highest bet amounts for the tier, on coin
		/// machines only; high rollers use the machine minimum when it is above the tier minimum.
		/// </summary>
		private void updateTierBetsGUI(bool forcePopUp = false)
		{
			int tierMinBetIndex = balanceTierComponent.getTierMinBetIndex();
			if(isHighRoller && tierMinBetIndex < LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine))
			{
				tierMinBetIndex = LevelComponent.getMinimumIndexbyAmount(minimumBetForMachine);
			}

			int lowBetInTier = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[tierMinBetIndex];
			int highBetInTier = getPossibleBetsForMachine(player.getLevel(), minimumBetForMachine)[getMaximalBetIndex()];
			if(machineSettings.CURRENCY_TYPE == CurrencyType.COINS)
			{
				machineGUI.popOutTierTooltip(balanceTierComponent.getCurrentTier(), lowBetInTier, highBetInTier, forcePopUp);
			}
			
		}

		/// <summary>
		/// Shows the current tier, whether it is the top tier, and progress toward the next tier
		/// from the current balance.
		/// </summary>
		private void updateTierButtonState()
		{
			machineGUI.setTierChange(balanceTierComponent.getCurrentTier(), balanceTierComponent.isMaxTier(), balanceTierComponent.getCurrentProgress(player.getBalance()));	
		}

		/// <summary>
		/// Gems accumulate as a fraction per spin; the animation runs only when the fractional part
		/// crosses a whole gem. Example: accumulated 2.7 and a gain of 0.5 give 0.7 + 0.5 = 1.2, so
		/// one gem is animated and 3.2 is stored.
		/// </summary>
		private void onSpinServiceBalanceTierChange(float gemPercentage)
		{
			float currentAmount = player.getTierPremiumCurrencyAccumulated();
			float currentAmountDecimalValue = currentAmount % 1;

			if(currentAmountDecimalValue+gemPercentage >= 1)
			{
				long differenceToAdd = (long)(currentAmountDecimalValue + gemPercentage);
				machineGUI.shootTierPremiumCurrencyAnimation(()=>
				{
					machineGUI.addTierSystemAccumulated(differenceToAdd);
				});
			}

			player.setTierPremiumCurrencyAccumulated(player.getTierPremiumCurrencyAccumulated() + gemPercentage);
		}

		/// <summary>
		/// Opens the tier popup with a copy of the clicked element.
		/// </summary>
		private void onBalanceTierClick(GameObject UIelement)
		{
			GameObject balanceTierPopupPrefab = ResourceManager.sharedManager.LoadPrefab("TierSystemPopupScreen");
			GameObject balanceTierUIObject = GameObject.Instantiate(balanceTierPopupPrefab);
			BalanceTierSystemPopup balanceTierSystemPopup = balanceTierUIObject.GetComponent<BalanceTierSystemPopup>();

			// Claiming moves only the whole gems to the premium balance and keeps the fraction:
			// 3.4 accumulated pays 3 and leaves 0.4.
			balanceTierSystemPopup.onClaimAction += ()=>
			{
				long totalGems = (long)player.getTierPremiumCurrencyAccumulated();
				player.addPremiumBalance(totalGems);
				machineGUI.setPremiumBalance(player.getPremiumBalance(), 1.5f);
				player.setTierPremiumCurrencyAccumulated(player.getTierPremiumCurrencyAccumulated() - totalGems);
				machineGUI.setTierSystemCollectedPremiumAmount((long)player.getTierPremiumCurrencyAccumulated());
			};

			balanceTierSystemPopup.setupScreen(GameObject.Instantiate(UIelement), balanceTierComponent.getCurrentTier(), player.getTierPremiumCurrencyAccumulated(), machineGUI.premiumBalanceLabelObject.transform.position);
		}
	}
}
