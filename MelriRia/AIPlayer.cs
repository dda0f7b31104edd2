/*
 * Plays the game unattended: it enters a random machine from the lobby, spins it a fixed number of
 * times, returns to the lobby and repeats. Start launches InteractAccordingToStage plus a set of
 * independent coroutines that poll every frame for popups and click their close or collect
 * buttons. InteractAccordingToStage inspects the stage object and starts the lobby or machine
 * routine. Both routines end by starting InteractAccordingToStage again, directly or through
 * ExitMachineRoutine, which forms the loop. Each finished spin raises spinEnded and starts the
 * next spin through OnSpinEnd.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AIPlayer : MonoBehaviour
	{

		/// <summary>
		/// Signature of spinEnded, raised once per completed spin with no arguments.
		/// </summary>
		public delegate void onSpinEnded ();

		private MachineGUI _machineGUI;
		/// <summary>
		/// OnSpinEnd compares currentSpins against this, so the player leaves a machine after 20
		/// spins.
		/// </summary>
		private const int SpinsPerMachine = 20;
		private int currentSpins;
		public event onSpinEnded spinEnded;

		private void Start ()
		{
			// spin faster!
			Time.timeScale = 3.0f;

			// Each of these runs independently for the life of this component; all except
			// ClosePromoScreenCoroutine loop forever.
			StartCoroutine (ClosePromoScreenCoroutine ());
			StartCoroutine (CloseLevelUpScreenCoroutine ());
			StartCoroutine (CloseWinScatterScreenCoroutine ());
			StartCoroutine (CloseWinBigScreenCoroutine ());
			StartCoroutine (CloseRateWindowCoroutine ());
			StartCoroutine (CloseJackpotWinScreenCoroutine ());
			StartCoroutine (CloseWinBonusScreenCoroutine ());
			StartCoroutine (CloseCoinStoreScreenCoroutine ());
			StartCoroutine (CloseBonusScreenCoroutine ());
			StartCoroutine (CloseInterstitialScreenCoroutine ());
			StartCoroutine (CloseStageUnlockPopupCoroutine ());
			StartCoroutine (CloseSideExperienceScreens ());
            StartCoroutine (InteractAccordingToStage());
		}

		private System.Collections.IEnumerator InteractAccordingToStage()
		{
			// Gives the stage time to load before it is looked up.
			yield return new WaitForSeconds (5.0f);
			// The stage is looked up by name, first as placed in the scene and then as an
			// instantiated clone.
			GameObject stage = GameObject.Find ("stage");
			if (stage == null) {
				stage = GameObject.Find ("stage(Clone)");
			}
			if (stage == null) {
				Debug.LogError ("Could not find stage, cannot operate without one");
				yield break;
			}

			// Lobby and Machine are checked separately, so a stage carrying both would start both
			// routines.
			Lobby lobby = stage.GetComponent<Lobby> ();
			if (lobby != null) {
				StartCoroutine (this.LobbyInteractionRoutine ());
			}

			Machine machine = stage.GetComponent<Machine> ();
			if (machine != null) {
				this.StartCoroutine (this.MachineInteractionCoroutine ());
			}
		}

		private System.Collections.IEnumerator CloseSideExperienceScreens ()
		{
			// The checks run in order. After handling one of the first six screens the loop
			// restarts from the top, so only one of those is handled per pass, with a 3 second
			// wait before and after its click.
			while (true) {
				RespinEndScreen respinEndScreen = GameObject.FindObjectOfType<RespinEndScreen> ();
				if (respinEndScreen != null) {
					yield return new WaitForSeconds (3.0f);
					respinEndScreen.m_CloseButton.SimulateClick ();
					yield return new WaitForSeconds (3.0f);
					continue;
				} 
				RaceEndedPopupScript raceEndPopup = GameObject.FindObjectOfType<RaceEndedPopupScript> ();
				if (raceEndPopup != null) {
					yield return new WaitForSeconds (3.0f);
					raceEndPopup.m_CloseButton.SimulateClick();
					yield return new WaitForSeconds (3.0f);
					continue;
				} 
				
				RaceStartedPopupScript raceStartedPopupScript = GameObject.FindObjectOfType<RaceStartedPopupScript> ();
				if(raceStartedPopupScript != null) {
					yield return new WaitForSeconds(3.0f);
					raceStartedPopupScript.m_CloseButton.SimulateClick();
					yield return new WaitForSeconds(3.0f);
					continue;
				}

				SymbolSideBarInstructionScreen sideBarInstructionScreen = GameObject.FindObjectOfType<SymbolSideBarInstructionScreen>();
				if (sideBarInstructionScreen != null) {
					yield return new WaitForSeconds(3.0f);
					sideBarInstructionScreen.closeButton.SimulateClick();
					yield return new WaitForSeconds(3.0f);
					continue;
				}

				SymbolSideBarWinScreen sideBarWinScreen = GameObject.FindObjectOfType<SymbolSideBarWinScreen>();
				if (sideBarWinScreen != null) {
					yield return new WaitForSeconds(3.0f);
					sideBarWinScreen.button.SimulateClick();
					yield return new WaitForSeconds(3.0f);
					continue;
				}

				ProgressiveJackpotScreen progressiveJackpotScreen = GameObject.FindObjectOfType<ProgressiveJackpotScreen>();
				if(progressiveJackpotScreen != null) {
					yield return new WaitForSeconds(3.0f);
					progressiveJackpotScreen.m_BronzeButton.SimulateClick();
					yield return new WaitForSeconds(3.0f);
					continue;
				}

				// Unlike the checks above, the pack and free-spins checks fall through to the next
				// check instead of restarting the loop.
				SinglePackScreen singlePackScreen = GameObject.FindObjectOfType<SinglePackScreen>();
				if (singlePackScreen != null) {
					yield return new WaitForSeconds(3.0f);
					singlePackScreen.Close();
					yield return new WaitForSeconds(3.0f);
				}
                
                FreeSpinsSummaryScreen summaryScreen = GameObject.FindObjectOfType<FreeSpinsSummaryScreen>();
                if (summaryScreen != null)
                {
                    yield return new WaitForSeconds(3.0f);
                    summaryScreen.closeButtonObject.GetComponent<tk2dUIItem>().SimulateClick();
                    yield return new WaitForSeconds(3.0f);
                }

				// Waits one frame between polls.
				yield return null;
			}
		}

		private System.Collections.IEnumerator LobbyInteractionRoutine ()
		{
			PandaSlotsLobbyGUI lobbyGui = GameObject.FindObjectOfType<PandaSlotsLobbyGUI>();
			Object[] pandaMachineButtons = FindObjectsOfType(typeof(PandaSlotsLobbyMachineButton));
			// With no machine buttons yet, it retries after a second by starting a fresh copy of
			// itself and ending this one.
			if (pandaMachineButtons.Length == 0) {
				yield return new WaitForSeconds (1.0f);
				StartCoroutine (LobbyInteractionRoutine ());
				yield break;
			}
			// Random.Range with int arguments excludes the upper bound, so with 4 buttons the
			// index is 0 to 3.
			Object machineButton = pandaMachineButtons[Random.Range(0, pandaMachineButtons.Length)];
			PandaSlotsLobbyMachineButton pandaMachineButton = machineButton as PandaSlotsLobbyMachineButton;
			pandaMachineButton.button.SimulateClick ();
			yield return new WaitForSeconds (0.1f);
			// The same button is clicked twice: once, and again after its download layer stops
			// being active and enabled.
			while (pandaMachineButton.stageDownloadLayer.isActiveAndEnabled) {
				yield return new WaitForSeconds(0.1f);
			}
			pandaMachineButton.button.SimulateClick ();
			yield return new WaitForSeconds (0.5f);

			PandaPreviewScreen previewScreen = GameObject.FindObjectOfType<PandaPreviewScreen> ();
			yield return new WaitForSeconds (0.5f);
			
			PandaPreviewScreenButton[] previewScreenButtons = previewScreen.gameObject.GetComponentsInChildren<PandaPreviewScreenButton>();
			Debug.LogError (previewScreenButtons.Length);
			// One of the preview screen's child buttons is chosen at random, the same way the
			// machine was.
			PandaPreviewScreenButton randomPreviewScreenButton = previewScreenButtons[Random.Range(0, previewScreenButtons.Length)];
			randomPreviewScreenButton.m_UiItem.SimulateClick ();
			yield return new WaitForSeconds (0.5f);

			// Returns to InteractAccordingToStage, which after its 5 second wait finds the machine
			// stage.
			StartCoroutine (InteractAccordingToStage ());
		}

		private System.Collections.IEnumerator MachineInteractionCoroutine ()
		{
			MachineView _machineView = GameObject.FindObjectOfType<MachineView> ();
			// This subscription routes each finished spin to OnSpinEnd and so keeps the spin loop
			// going.
			_machineView.onSpinEnd += OnSpinEnd;
			_machineGUI = GameObject.FindObjectOfType<MachineGUI>();
			PuzzleBag puzzleBag = GameObject.FindObjectOfType<PuzzleBag>();
			// A puzzle bag screen, if present, is dismissed before spinning starts.
			if (puzzleBag != null) {
				yield return new WaitForSeconds (0.5f);
				puzzleBag.screenButton.GetComponent<tk2dUIItem>().SimulateClick();
			}
			// Reset so the 20-spin count starts fresh for each machine.
			currentSpins = 0;
			// Only the first spin starts here; later ones come from OnSpinEnd.
			PerformSpin ();
			yield return null;
		}
		
		private System.Collections.IEnumerator WaitForStageToBeReadyCoroutine ()
		{
			while (GameObject.FindObjectOfType<MachineView> () == null) {
				yield return null;
			}
		}

		private System.Collections.IEnumerator ClosePromoScreenCoroutine ()
		{
			while (true) {
				SalePromoScreen salePromoScreen = GameObject.FindObjectOfType<SalePromoScreen> ();
				if (salePromoScreen != null) {
					yield return new WaitForSeconds (2.0f);
					salePromoScreen.closeButton.SimulateClick ();
					// Ends the coroutine after one click, so later sale promo screens are not
					// handled by it.
					break;
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseLevelUpScreenCoroutine ()
		{
			while (true) {
				LevelUpScreen levelUpScreen = GameObject.FindObjectOfType<LevelUpScreen>();
				if (levelUpScreen != null) {
					yield return new WaitForSeconds (1.0f);
					levelUpScreen.closeButton.SimulateClick();
					yield return new WaitForSeconds (1.0f);
					// The close button is clicked twice, a second apart.
					levelUpScreen.closeButton.SimulateClick();
					yield return null;
				} else {
					PandaLevelUpScreen pandaLevelUp = GameObject.FindObjectOfType<PandaLevelUpScreen>();
					if (pandaLevelUp != null) {
						// The panda level-up screen gets close, collect and screen-button clicks
						// in that order, 3 seconds apart.
						pandaLevelUp.closeButton.SimulateClick();
						yield return new WaitForSeconds (3.0f);
						pandaLevelUp.collectButton.SimulateClick();
						yield return new WaitForSeconds (3.0f);
						pandaLevelUp.screenButton.SimulateClick ();
						yield return new WaitForSeconds (3.0f);
					} else {
						yield return null;
					}
				}
			}
		}

		private System.Collections.IEnumerator CloseWinScatterScreenCoroutine ()
		{
			while (true) {
				WinScatterScreen winScatterScreen = GameObject.FindObjectOfType<WinScatterScreen>();
				if (winScatterScreen != null) {
					yield return new WaitForSeconds (1.0f);
					winScatterScreen.m_CloseButton.SimulateClick ();
				}
				// After a click the loop yields a frame and checks again, so a screen still
				// present gets another click a second later.
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseWinBigScreenCoroutine ()
		{
			while (true) {
				WinBigScreen winBigScreen = GameObject.FindObjectOfType<WinBigScreen>();
				if (winBigScreen != null) {
					yield return new WaitForSeconds (1.0f);
					winBigScreen.m_CloseButton.SimulateClick ();
					yield return new WaitForSeconds (1.0f);
					winBigScreen.m_CloseButton.SimulateClick();
				} else {
					// Checked only when no WinBigScreen exists; the mega, big and ultra panda
					// screens are tried in that order.
					PandaMegaWinScreen megaWinScreen = GameObject.FindObjectOfType<PandaMegaWinScreen>();
					if (megaWinScreen != null) {
						yield return new WaitForSeconds (3.0f);
						megaWinScreen._collectButton.SimulateClick();
						yield return new WaitForSeconds (3.0f);
						continue;
					} 
					PandaBigWinScreen bigWinScreen = GameObject.FindObjectOfType<PandaBigWinScreen>();
					if (bigWinScreen != null) {
						yield return new WaitForSeconds (3.0f);
						bigWinScreen._collectButton.SimulateClick();
						yield return new WaitForSeconds (3.0f);
						continue;
					}

					PandaUltraWinScreen ultraWinScreen = GameObject.FindObjectOfType<PandaUltraWinScreen>();
					if (ultraWinScreen != null) {
						// Waits 10 seconds, about 3.3 real seconds at the 3x time scale, before
						// collecting.
						yield return new WaitForSeconds (10.0f);
						ultraWinScreen._collectButton.SimulateClick();
						yield return new WaitForSeconds (3.0f);
					}

					else {
						yield return null;
					}
				}
			}
		}

		private System.Collections.IEnumerator CloseRateWindowCoroutine ()
		{
			while (true) {
				RateWindow rateWindow = GameObject.FindObjectOfType<RateWindow>();
				if (rateWindow != null) {
					yield return new WaitForSeconds (1.0f);
					rateWindow.closeBtn.SimulateClick ();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseJackpotWinScreenCoroutine ()
		{
			while (true) {
				JackpotWinScreen jackpotWinScreen = GameObject.FindObjectOfType<JackpotWinScreen>();
				if (jackpotWinScreen != null) {
					yield return new WaitForSeconds (2.0f);
					jackpotWinScreen.m_CloseButton.SimulateClick ();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseWinBonusScreenCoroutine ()
		{
			while (true) {
				WinBonusScreen winBonusScreen = GameObject.FindObjectOfType<WinBonusScreen>();
				if (winBonusScreen != null) {
					yield return new WaitForSeconds (2.0f);
					winBonusScreen.m_CloseButton.SimulateClick ();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseBonusScreenCoroutine ()
		{
			while (true) {
				AbstractBonus bonusScreen = GameObject.FindObjectOfType<AbstractBonus>();
				if (bonusScreen != null) {
					yield return new WaitForSeconds (3.0f);
					// Closes the bonus through its Screen component when it has one, then asks the
					// Machine to close the bonus screen as well.
					Screen screen = (bonusScreen as AbstractBonus).GetComponent<Screen>();
					if (screen != null) {
						screen.Close();
					}
					yield return new WaitForSeconds (3.0f);
					Machine machine = FindObjectOfType<Machine>();
					machine.closeBonusScreen();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseStageUnlockPopupCoroutine ()
		{
			while (true) {
				PandaStageUnlockScreen stageUnlockScreen = GameObject.FindObjectOfType<PandaStageUnlockScreen>();
				if (stageUnlockScreen != null) {
					yield return new WaitForSeconds (2.0f);
					stageUnlockScreen.closeButton.GetComponent<tk2dUIItem>().SimulateClick();
					yield return new WaitForSeconds (2.0f);
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseInterstitialScreenCoroutine ()
		{
			while (true) {
				InterstitialScreen interstitialScreen = GameObject.FindObjectOfType<InterstitialScreen>();
				if (interstitialScreen != null) {
					yield return new WaitForSeconds (2.0f);
					interstitialScreen.closeButton.SimulateClick();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator CloseCoinStoreScreenCoroutine ()
		{
			while (true) {
				CoinStoreScreen coinStoreScreen = GameObject.FindObjectOfType<CoinStoreScreen>();
				if (coinStoreScreen != null) {
					yield return new WaitForSeconds (2.0f);
					coinStoreScreen.closeButton.SimulateClick();
				}
				yield return null;
			}
		}

		private System.Collections.IEnumerator ExitMachineRoutine ()
		{
			// Leaves the machine through the more-games button, then waits before looking at the
			// stage again.
			_machineGUI.moreGamesButton.SimulateClick();
			yield return new WaitForSeconds (5.0f);
			StartCoroutine(InteractAccordingToStage());
		}

		private void OnSpinEnd (IMachineView view)
		{
			// Listeners are told first, so a test counting spins sees this spin before the exit
			// decision.
			if (this.spinEnded != null) {
				this.spinEnded();
			}
			this.currentSpins++;
			// With SpinsPerMachine at 20, spins 1 to 19 start another spin, and the 20th starts
			// the exit and resets the counter to 0.
			if (this.currentSpins == SpinsPerMachine) {
				this.StartCoroutine(this.ExitMachineRoutine());
				this.currentSpins = 0;
			} else {
				PerformSpin ();
			}
		}

		private void PerformSpin ()
		{
			StartCoroutine (PerformSpinCoroutine ());
		}

		private System.Collections.IEnumerator PerformSpinCoroutine ()
		{
			// A one second wait, a third of a second in real time, between spin end and the next
			// click.
			yield return new WaitForSeconds (1.0f);
			this._machineGUI.spinButton.UIButton.SimulateClick ();
		}
	}
}
