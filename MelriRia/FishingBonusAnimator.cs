/*
 * Drives the visuals of the fishing pick bonus. init collects the pick buttons and sets the board
 * to five fish. Each animateAction hides the buttons, plays the pull sounds and starts the pole's
 * catch animation. Once the caught-fish screen finishes, it calls the caller's onComplete, resets
 * the pole, tweens the win text to the running total and shows the buttons again while fish
 * remain. playGameOverAnimation moves and enlarges the win board, then reports completion after a
 * short wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class FishingBonusAnimator : MonoBehaviour, IItemSelectionAnimationComponent
	{
		private int numberOfFish = 5;
		private List<GameObject> pickButtons = new List<GameObject>();
		public CaughtFishScreen caughtFishScreen;
		public FishLeftBoard fishLeftBoard;

		public GameObject winTextObject;
		public GameObject winTextBoard;
		/// <summary>
		/// Found on winTextObject in init. displayedWinProp writes through it, so init must run
		/// before any score tween.
		/// </summary>
		private ITextComponent winText;
		
		private float currentWin;
		public GameObject screenCenter;

		public AudioClip chooseAudioClip;
		public AudioClip fishingPolePullClip;
		public AudioClip endGameClip;

		public GameObject instuctionsPrefab;

		public float displayedWinProp
		{
			get
			{
				return currentWin;
			}
			
			set
			{
				currentWin = value;
				winText.text = Tools.getNumericFormatString(currentWin);
			}
		}

		public void init()
		{
			winText = (ITextComponent)winTextObject.GetComponent( typeof(ITextComponent) );
			// The true argument includes inactive items, which are switched on here so every
			// button takes part.
			foreach(ItemSelectionBonusItem itemSelectionBonusItem in GetComponentsInChildren<ItemSelectionBonusItem>(true))
			{
				itemSelectionBonusItem.gameObject.SetActive(true);
				pickButtons.Add(itemSelectionBonusItem.button.gameObject);
			}

			fishLeftBoard.SetFishLeft(numberOfFish);

			GameObject instuctionsObject = (GameObject)Instantiate(instuctionsPrefab);
			instuctionsObject.transform.parent = this.transform;

		}

		public void PlayGameStartAnimation(Action onComplete)
		{
		
		}

		private void RunScoreUp(float winAmount, Action onScoreUpFinish)
        {
			float scoreUpDuration = 0.3f;   

            GoTweenConfig scoreTweenConfig = new GoTweenConfig();
            scoreTweenConfig.setEaseType(GoEaseType.Linear);
            FloatTweenProperty prop = new FloatTweenProperty("displayedWinProp", winAmount);
            scoreTweenConfig.addTweenProperty(prop);
            GoTween scoreTween = new GoTween(this, scoreUpDuration, scoreTweenConfig, tween => 
            {
            	onScoreUpFinish();
            });
            
            Go.addTween(scoreTween);

        }

		public void animateAction(BonusResultEntry result, ItemSelectionBonusItem item, Action onComplete)
		{
			// Decremented before anything else, so the board and the button check below see the
			// count after this pick. Example: on the fifth pick it reaches 0 and the buttons stay
			// hidden.
			numberOfFish--;
			RunPickButtonsHideAnimation();
			SoundManager.sharedManager().playEffect(chooseAudioClip);
			StartCoroutine(waitRoutine(0.7f,()=>{
				SoundManager.sharedManager().playEffect(fishingPolePullClip);
			}));

			// The total is updated at once, but only the later tween through displayedWinProp
			// rewrites the text. The int cast drops any fraction of the entry.
			currentWin += (int)result.EntryValue;
			fishLeftBoard.SetFishLeft(numberOfFish);
			int resultValue = (int)result.EntryValue;
			FishingPoleAnimator fishingPoleAnimator = item.GetComponentInChildren<FishingPoleAnimator>();

			fishingPoleAnimator.AnimateCaughtFish(delegate()
				{
					// Runs only after the pole reports the catch through OnCaughtFish.
					caughtFishScreen.Display(resultValue,()=>{
						onComplete();
						fishingPoleAnimator.Reset();
						RunScoreUp(currentWin ,()=>{
							
						});
						if(0 < numberOfFish)
						{
							RunPickButtonsShowAnimation();
						}
					});
				}
			);
							
		}

		private IEnumerator waitRoutine(float waitDuration, Action onWaitEnded)
		{
			yield return new WaitForSeconds(waitDuration);
			onWaitEnded();
		}

		private void RunPickButtonsShowAnimation()
		{
			foreach(GameObject button in pickButtons)
			{
				GoTween tween = button.transform.scaleTo(0.3f, 1f);
				tween.easeType = GoEaseType.BackOut;
				Go.addTween(tween);
			}
		}

		private void RunPickButtonsHideAnimation()
		{
			foreach(GameObject button in pickButtons)
			{
				GoTween tween = button.transform.scaleTo(0.3f, 0f);
				tween.easeType = GoEaseType.BackOut;
				Go.addTween(tween);
			}
		}

		public void playGameOverAnimation(Action onComplete)
		{
			SoundManager.sharedManager().playEffect(endGameClip);
			GoTweenFlow gameOverFlow = new GoTweenFlow();

			// Both tweens start at time 0 and run together: the move takes 0.5 seconds and the
			// scale to 1.5 takes 2 seconds.
			gameOverFlow.insert(0, winTextBoard.transform.positionTo(0.5f, screenCenter.transform.position));
			gameOverFlow.insert(0, winTextBoard.transform.scaleTo(2, 1.5f));

			gameOverFlow.setOnCompleteHandler( (tween) =>
            {
				StartCoroutine(WaitBeforeExit(onComplete));
            });

            gameOverFlow.play();
		}

		private IEnumerator WaitBeforeExit(Action onComplete)
		{
			yield return new WaitForSeconds(0.2f);
			onComplete();
		}
		
	}
}
